/*
 * Shows one console error as a pooled, JSON-filled element: the title and one chosen line of the
 * description, plus a button that opens a dialog with the full text and a copy option. The click
 * handler is added on spawn and removed on despawn, so a reused instance holds it only once.
 */
using UnityEngine;


[JsonDataClass(true, true, true)]
[AddComponentMenu("")]
public class ElementConsoleError : PoolJson
{
	/* json data */
	[JsonDataField]
	public string title;
	[JsonDataField]
	public string description;
	/* xml data */
	[RequiredField]
	public QUALARAText		titleText;
	[RequiredField]
	public QUALARAText		descText;
    public QUALARAButton selectButton;


    // ======================================================================
    public override void OnJsonSpawn()
    {
		titleText.SetUnlocalizedText(title);

		var descSplit = description.Split('\n');

		string errorLine;

		// A one-line description is shown whole. Otherwise line two is shown, or line three when
		// line two mentions GeneratedPlugin and a third line exists; for example, lines Err /
		// GeneratedPlugin.Log / Game.Run show Game.Run.
		if(descSplit.Length < 2)
		{
			errorLine = description;
		}

		// Check for GeneratedPlugin.  If that's there, we'd like to grab the line after that
		else if (descSplit[1].Contains("GeneratedPlugin") && descSplit.Length > 2)
		{
			errorLine = descSplit[2];
		}
		else
		{
			errorLine = descSplit[1];
		}

		descText.SetUnlocalizedText(errorLine);
		selectButton.clickCallback += buttonClicked;
    }

    // ======================================================================
    public override void OnDespawn()
    {
        selectButton.clickCallback -= buttonClicked;
        base.OnDespawn();
    }

    // ======================================================================
    public void buttonClicked()
    {
        DebugDialog.DoDialog(description, title, "OK", null, "Copy To Clipboard", CopyToClipboard);
    }
    // ======================================================================
    private void CopyToClipboard()
    {
        if (description != string.Empty)
        {
            TextEditor te = new TextEditor();
            te.content = new GUIContent(title + "\n" + description);
            te.SelectAll();
            te.Copy();
        }
    }

}
