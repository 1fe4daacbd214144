/*
 * Reveals textToFillWith a character at a time on every assigned QUALARAText, driven by a
 * countdown in Update. OnEnable clears the texts and resets the cursor, so re-enabling restarts
 * the effect. The mode setting chooses whether it stops at the end, loops, or shrinks back and
 * forth.
 */
using UnityEngine;

[AddComponentMenu("")]
public class QUALARATextFiller : MonoBehaviour
{
	public float delayPerCharacter = 0.1f;

	public float delayOnBounce = 1f;

	[Multiline]
	public string textToFillWith = "Default Text To Fill With!";

	public WrapMode mode = WrapMode.Once;

	public QUALARAText[] qualaraTexts;

	private float timer;

	private bool forward = true;

	private string currentText = string.Empty;

	private int index;

	private bool stopped;

	private void OnEnable()
	{
		if (this.qualaraTexts == null || this.qualaraTexts.Length == 0)
		{
			return;
		}
		this.currentText = string.Empty;
		foreach (QUALARAText type in this.qualaraTexts)
		{
			type.text = this.currentText;
		}
		this.timer = this.delayPerCharacter;
		this.forward = true;
		this.index = 0;
		this.stopped = false;
	}

	private void Update()
	{
		if (this.stopped)
		{
			return;
		}
		if (this.qualaraTexts == null || this.qualaraTexts.Length == 0)
		{
			return;
		}
		this.timer -= Time.deltaTime;
		if (this.timer <= 0f)
		{
			this.timer = this.delayPerCharacter;
			if (this.forward)
			{
				// The cursor moves before any text is drawn, so the first tick shows index+1,
				// which is two characters. For "abc" in Once mode it shows "ab", then "abc", then
				// stops.
				this.index++;
			}
			else
			{
				this.index--;
			}
			switch (this.mode)
			{
			case WrapMode.PingPong:
				// A bounce pins the index to one end, showing either one character or the full
				// text, and waits delayOnBounce instead of delayPerCharacter.
				if (this.index <= 0)
				{
					this.forward = true;
					this.index = 0;
					this.timer = this.delayOnBounce;
				}
				else if (this.index >= this.textToFillWith.Length)
				{
					this.forward = false;
					this.index = Mathf.Max(0, this.textToFillWith.Length - 1);
					this.timer = this.delayOnBounce;
				}
				break;
			case WrapMode.Once:
				this.forward = true;
				if (this.index >= this.textToFillWith.Length)
				{
					this.stopped = true;
					return;
				}
				break;
			// ClampForever behaves the same as Once here.
			case WrapMode.ClampForever:
				this.forward = true;
				if (this.index >= this.textToFillWith.Length)
				{
					this.stopped = true;
					return;
				}
				break;
			case WrapMode.Loop:
				this.forward = true;
				if (this.index >= this.textToFillWith.Length)
				{
					// Loop restarts from the first character without a bounce delay.
					this.index = 0;
				}
				break;
			}
			this.currentText = this.textToFillWith.Substring(0, this.index + 1);
			foreach (QUALARAText type in this.qualaraTexts)
			{
				type.text = this.currentText;
			}
		}
	}
}
