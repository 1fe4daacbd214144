/*
 * Provides a single-line text entry control on top of a QUALARAText. It keeps the real string, a
 * cursor index and a selection range, and each Update slides a window of visible characters so the
 * cursor stays in view within the text's maxWidth, then pushes only that substring to the text
 * component. One field at a time holds keyboard focus through static fields. Focus opens a
 * TouchScreenKeyboard whose text is polled into the field every frame and copied back when focus
 * is released. Typed characters, Backspace and Delete build a candidate string that MatchPattern
 * filters by regex and length before UpdateText stores it and marks the display dirty. The cursor
 * and selection highlight are child images created on first use and placed by RefreshImages from
 * character anchor positions.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// RequireComponent makes Unity add the text and bounds components alongside this one, and the
/// empty AddComponentMenu path keeps this class out of the Add Component menu.
/// </summary>
[RequireComponent(typeof(QUALARAText))]
[RequireComponent(typeof(QUALARATextBounds))]
[AddComponentMenu("")]
public class QUALARATextInputField : QUALARAInputBase
{
	/// <summary>
	/// Shows only the visible window of the text, not the whole string; if left unassigned,
	/// Initialize looks it up on the same GameObject.
	/// </summary>
	public QUALARAText textfield;
	/// <summary>
	/// Receives a Click event when Return is processed, before focus moves on.
	/// </summary>
	public QUALARAButtonBase okButton;
	/// <summary>
	/// Applies only when Return is processed and nextFieldForTab is null.
	/// </summary>
	public bool defocusOnEnter;

	private QUALARAImage _selectedBG;
	private QUALARAImage _cursor;

	/// <summary>
	/// MatchPattern treats 0 as no limit, but ParseInputString inserts a character only while the
	/// text is shorter than this value. Initialize raises it to the starting text length so preset
	/// text is never cut.
	/// </summary>
	public int maxLength = 20;
	/// <summary>
	/// Used by MatchPattern unless emailField is set: the empty string, or a letter followed by
	/// letters, digits, hyphens and spaces. It has no end anchor, so only the valid leading run of
	/// a candidate matches.
	/// </summary>
	public string pattern = @"^$|^[a-zA-Z]+[a-zA-Z0-9\-\ ]*";
	/// <summary>
	/// Same shape as pattern, but underscore, at sign and dot are also allowed after the first
	/// letter.
	/// </summary>
	public string emailPattern = @"^$|^[a-zA-Z]+[a-zA-Z0-9\-\_\ \@\.]*";

	/// <summary>
	/// Drawn before the text but never stored in it; the visible-index conversions shift by its
	/// length.
	/// </summary>
	public string prefix;

	/// <summary>
	/// Links followed by Tab, Shift+Tab and Return; TabPastEnd walks them to wrap past the last or
	/// first field.
	/// </summary>
	public QUALARATextInputField nextFieldForTab;
	public QUALARATextInputField previousFieldForTab;

	[RequireType(typeof(QUALARAColor))]
	public AssetManagerRef cursorColor		= (AssetManagerRef) "Color_Grey50";
	[RequireType(typeof(QUALARAColor))]
	public AssetManagerRef selectedColor	= (AssetManagerRef) "Color_Grey50";

	/// <summary>
	/// Passed to TouchScreenKeyboard.Open along with the flags below; secure also masks the
	/// displayed text with asterisks in Update.
	/// </summary>
	internal TouchScreenKeyboardType keyboardType;
	public bool autocorrection;
	public bool multiline;
	public bool secure;
	public bool alert;

	public bool emailField = false;

	public string placeholder = string.Empty;

	/// <summary>
	/// Static, so all fields share one keyboard and one focus owner; Focus sets both and Defocus
	/// clears both once the keyboard has closed.
	/// </summary>
	private static TouchScreenKeyboard touchScreenKeyboard;
	private static QUALARATextInputField keyboardFocus;

	/// <summary>
	/// Invoked after this field takes focus and after Defocus fully releases it.
	/// </summary>
	private QUALARACallback focusCallback;
	private QUALARACallback defocusCallback;

	/// <summary>
	/// Lets TabPastEnd follow either the next or the previous link with the same walking code.
	/// </summary>
	private delegate QUALARATextInputField NextTextFieldGenerator(QUALARATextInputField field);

	/// <summary>
	/// Built on first access, so simply reading this property creates the child object; Initialize
	/// does that early to copy the text's anchor onto it.
	/// </summary>
	private QUALARAImage selectedBG
	{
		get
		{
			if (_selectedBG == null) 
			{
				_selectedBG = CreateMUIIMage("SelectedBG");
				_selectedBG.SetColor(selectedColor.Get<QUALARAColor>().color);
			}
			return _selectedBG;
		}
	}
	/// <summary>
	/// Also built on first access as a 0.01-wide bar; Update reads it for unfocused fields, which
	/// creates it there too.
	/// </summary>
	private QUALARAImage cursor
	{
		get
		{
			if (_cursor == null) 
			{
				_cursor = CreateMUIIMage("Cursor");
				_cursor.SetColor(cursorColor.Get <QUALARAColor>().color);
				_cursor.SetWidth(0.01f);
			}
			return _cursor;
		}
	}

	/// <summary>
	/// The child keeps an identity local transform so it follows the field's placement, and the
	/// opaque white texture is what SetColor then colours.
	/// </summary>
	private QUALARAImage CreateMUIIMage(string nameIn)
	{
		GameObject billboardObject = new GameObject(nameIn);
		billboardObject.transform.parent		= transform;
		billboardObject.transform.localPosition = Vector3.zero;
		billboardObject.transform.localRotation = Quaternion.identity;
		billboardObject.transform.localScale	= Vector3.one;
		QUALARAImage retval = billboardObject.AddComponent<QUALARAImage>();
		retval.SetImageTexture(AssetManager.GetAsset<QUALARATextureAsset>("UI_White_Opaque", true));
		return retval;
	}

	/// <summary>
	/// The unmasked contents without the prefix; never null, because UpdateText turns null into an
	/// empty string.
	/// </summary>
	private string text = string.Empty;

	/// <summary>
	/// The window, in prefix-plus-text characters, that Update fits into textfield.maxWidth and
	/// then displays.
	/// </summary>
	private int visibleCharsStart = 0;
	private int numVisibleChars = 0;

	/// <summary>
	/// Both setters clamp to 0..text.Length, so assigning -1 here yields 0; only DeselectAll writes
	/// -1, the no-selection state, straight to the backing fields.
	/// </summary>
	private int selectionStartIndex
	{
		get { return _selectionStartIndex; }
		set { _selectionStartIndex = Mathf.Clamp(value, 0, text.Length); }
	}

	private int selectionEndIndex
	{
		get { return _selectionEndIndex; }
		set { _selectionEndIndex = Mathf.Clamp(value, 0, text.Length); }
	}

	private int _selectionStartIndex = -1;
	private int _selectionEndIndex = -1;

	/// <summary>
	/// Counts end minus start while playing and reports 1 in edit mode; callers rely on the start
	/// index being the lower one.
	/// </summary>
	private int selectedCount
	{
		get 
		{
			if (hasSelection == false) 
			{
				return 0;
			}
			if (Application.isPlaying) 
			{
				return selectionEndIndex - selectionStartIndex;
			}
			return 1;
		}
	}

	/// <summary>
	/// False after DeselectAll (both -1), when the two ends are equal, or when either end lies
	/// outside 0..text.Length.
	/// </summary>
	private bool hasSelection
	{
		get 
		{
			int length = Mathf.Max(0, text.Length);
			return selectionStartIndex != selectionEndIndex && selectionStartIndex >= 0 && selectionEndIndex >= 0 && selectionStartIndex <= length && selectionEndIndex <= length; 
		}
	}

	/// <summary>
	/// Reads as 0 outside play mode; the setter clamps to 0..text.Length.
	/// </summary>
	private int _cursorIndex = 0;
	private int cursorIndex
	{
		get 
		{
			return Application.isPlaying ? _cursorIndex : 0; 
		}
		set
		{
			_cursorIndex = Mathf.Clamp(value, 0, text.Length);
		}
	}

	/// <summary>
	/// Set only at the end of a successful play-mode Initialize, so OnEnable retries after an
	/// edit-mode call or a missing textfield.
	/// </summary>
	bool initialized = false;

	void Awake()
	{
		Initialize();
		// -1 never equals a real cursor index, so the next RefreshImages repositions the cursor.
		lastCursorIndex = -1;
	}

	public void Initialize()
	{
		if (!Application.isPlaying)
		{
			return;
		}

		if (initialized)
		{
			return;
		}
		// Adds horizontal dragging to the input flags so DragBegin and DragEnd reach DoEvent.
		inputFlags = inputFlags | QUALARAInputFlags.DraggableHorizontal;

		if (textfield == null) 
		{
			textfield = GetComponent<QUALARAText>();
			if (textfield == null) 
			{
				GeneratedPlugin.DebugLogError("No QUALARAText for QUALARATextField.");
				return;
			}
		} 

		text = textfield.text;
		if (maxLength < text.Length) 
		{
			maxLength = text.Length;
		}
		// The field draws its own cursor image, so the text component's cursor is switched off.
		textfield.cursorEnabled = false;
		anchorFrom = textfield.anchorFrom;

		selectedBG.anchorFrom = textfield.anchorFrom;

		UpdateText(text);
		// This only sets a flag; Update moves the cursor on its next run, after the text has been
		// applied.
		MoveCursorToEnd();
		DeselectAll();
		textfield.initialized = false;
		textfield.Initialize();

		RefreshImages();

		initialized = true;
	}

	/// <summary>
	/// Replaces the text directly without the pattern check; the cursor goes to the end on the next
	/// Update.
	/// </summary>
	public void SetText(string s)
	{
		UpdateText(s);
		MoveCursorToEnd();
	}

	public string GetText()
	{
		return text;
	}

	private void OnEnable()
	{
		if (!initialized) 
		{
			Initialize();
		}
		// Turns off the OnGUI layout pass for this behaviour.
		useGUILayout = false;

		ActivateCursor(keyboardFocus == this || !Application.isPlaying);

		UpdateText(text);
		MoveCursorToEnd();
		dragging = false;
	}

	private void OnDisable()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		ActivateCursor(false);
		UpdateText(text);
		Defocus();
	}

	/// <summary>
	/// In edit mode it returns false without reaching the base class; otherwise each event is
	/// handled here and then always passed to base.DoEvent.
	/// </summary>
	public override bool DoEvent(QUALARAEvent ev)
	{
		if (!Application.isPlaying)
		{
			return false;
		}

		switch (ev) 
		{
		case QUALARAEvent.Click:
			if (enabled) 
			{
				// A click on the already focused field clears the selection and moves the cursor
				// to the clicked character; the first click only takes focus.
				if (keyboardFocus == this) 
				{
					DeselectAll();
					MoveCursorToMousePosition();
				}
				Focus();
			}
			break;
		case QUALARAEvent.DoubleClick:
			if (enabled) 
			{
				// Focus runs first, and when this field already has focus its Defocus call clears
				// the selection, so selectedCount is usually 0 at the test below.
				Focus();
				if (selectedCount < text.Length) 
				{
					SelectAll();
				}
				else 
				{
					DeselectAll();
					MoveCursorToMousePosition();
				}
			}
			break;
		case QUALARAEvent.DragBegin:
			if (enabled) 
			{
				Focus();
				if (!dragging) 
				{
					// Dragging starts only when a character index was found; dragStart keeps the
					// visible index, while the cursor gets the text index.
					int mouseOverCharacterPosition = MouseOverCharacterPosition();
					if (mouseOverCharacterPosition >= 0) 
					{
						DeselectAll();
						dragStart = mouseOverCharacterPosition;
						cursorIndex = GetTextIndexFromVisibleIndex(dragStart);
						dragging = true;
					}
				}
			}
			break;
		case QUALARAEvent.DragEnd:
			dragging = false;
			break;
		case QUALARAEvent.FocusLost:
			Defocus();
			break;
		}

		return base.DoEvent(ev);
	}

	/// <summary>
	/// A result of -1 (no textfield) leaves the cursor where it is.
	/// </summary>
	private void MoveCursorToMousePosition() 
	{
		int mouseOverCharacterPosition = MouseOverCharacterPosition();
		if (mouseOverCharacterPosition < 0) 
		{
			return;
		}
		cursorIndex = GetTextIndexFromVisibleIndex(mouseOverCharacterPosition);
	}

	/// <summary>
	/// Removes the prefix and adds the window start. Example: prefix length 2, visibleCharsStart 3,
	/// visible index 5 gives 5 - 2 + 3 = 6, capped at text length plus prefix length.
	/// </summary>
	private int GetTextIndexFromVisibleIndex(int index) 
	{
		int pre = prefix != null ? prefix.Length : 0;
		index -= pre;
		int total = text.Length + pre;
		return Mathf.Min(total, visibleCharsStart + index);
	}

	/// <summary>
	/// Inverse of the above: text index 6 with prefix length 2 and visibleCharsStart 3 gives 6 + 2
	/// - 3 = 5, never below 0.
	/// </summary>
	private int GetVisibleIndexFromTextIndex(int index) 
	{
		int pre = prefix != null ? prefix.Length : 0;
		index += pre;
		return Mathf.Max(0, index - visibleCharsStart);
	}

	private int MouseOverCharacterPosition() 
	{
		if (textfield == null) 
		{
			return -1;
		}
		// Converts the mouse through the system camera into world space so it can be compared with
		// the text's character positions.
		Vector3 mousePosition = QUALARASystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
		Vector2 position;
		int index = textfield.GetCharacterIndexAtPos(mousePosition, out position);
		if (index != -1) 
		{
			// When the mouse x lies beyond the position returned for the character, the index
			// moves one past it, so the cursor lands after that character.
			if (mousePosition.x > position.x) 
			{
				index++;
			}
			return index;
		}

		// No character under the mouse gives 0, the first visible slot; -1 comes only from a
		// missing textfield.
		return 0;
	}

	/// <summary>
	/// Phases of the fitting loop in Update: Initialize picks a direction, the other four grow or
	/// shrink one end of the window, and Quit allows one last measuring pass.
	/// </summary>
	private enum VisibleUpdateState
	{
		Initialize,
		IncreasingStart,
		DecreasingStart,
		IncreasingEnd,
		DecreasingEnd,
		Quit
	}

	/// <summary>
	/// Order matters: poll the keyboard, apply a delayed move to the end, widen the window to
	/// include the cursor, refit the text if dirty, then place the images.
	/// </summary>
	void Update()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		if (keyboardFocus == this) 
		{
			CheckInputs();
		}

		if (delayedCursorMoveToEnd) 
		{
			cursorIndex = text.Length;
			delayedCursorMoveToEnd = false;
		}
		// The cursor sits left of the window, so the window now starts at the cursor.
		if (cursorIndex < visibleCharsStart) 
		{
			visibleCharsStart = cursorIndex;
			textNeedsUpdate = true;
		}
		// The cursor sits right of the window, so the window is stretched to reach it.
		if (cursorIndex > visibleCharsStart + numVisibleChars) 
		{
			numVisibleChars = cursorIndex - visibleCharsStart;
			textNeedsUpdate = true;
		}

		// Keeps at least the last character in view; for "abc" a start of 3 becomes 2.
		if (visibleCharsStart == text.Length && text.Length > 0) 
		{
			visibleCharsStart = text.Length - 1;
			textNeedsUpdate = true;
		}

		if (textNeedsUpdate) 
		{
			string passwordMaskedText = text;
			if (secure) 
			{
				passwordMaskedText = new string('*', text.Length);
			}

			string textString = passwordMaskedText;
			if (prefix != null) 
			{
				textString = prefix + textString;
			}

			// After clamping the start, the window is reset to the whole tail of the string, and
			// the loop then trims or grows it from there.
			visibleCharsStart = Mathf.Min(textString.Length, visibleCharsStart);
			numVisibleChars = textString.Length - visibleCharsStart;
			string substring = textString;
			VisibleUpdateState state = VisibleUpdateState.Initialize;
			while (true)
			{
				substring = textString.Remove(0, visibleCharsStart);
				int diff = substring.Length - numVisibleChars;
				if (diff > 0) 
				{
					substring = substring.Remove(substring.Length - diff);
				}
				// Each pass measures the current substring; an exact width match ends the search
				// at once.
				Rect calculatedBounds = textfield.CalculateTextBounds(substring, true);
				float maxWidth = textfield.maxWidth;
				if (calculatedBounds.width == maxWidth) 
				{
					break;
				}
				if (state == VisibleUpdateState.Quit)
				{
					break;
				}

				if (state == VisibleUpdateState.Initialize)
				{
					// Too wide: trim the end if the cursor lies before it, otherwise drop
					// characters from the start. Fits: grow the end if the cursor lies before it,
					// otherwise grow the start backwards.
					if (calculatedBounds.width > maxWidth) 
					{
						if (cursorIndex < visibleCharsStart + numVisibleChars)
						{
							state = VisibleUpdateState.DecreasingEnd;
						}
						else
						{
							state = VisibleUpdateState.IncreasingStart;
						}
					} 
					else
					{
						if (cursorIndex < visibleCharsStart + numVisibleChars)
						{
							state = VisibleUpdateState.IncreasingEnd;
						}
						else
						{
							state = VisibleUpdateState.DecreasingStart;
						}
					}
				}

				if (state == VisibleUpdateState.IncreasingStart || state == VisibleUpdateState.DecreasingEnd)
				{
					// Shrinking stops at the first substring that fits.
					if (calculatedBounds.width < maxWidth)
					{
						break;
					}

					if (state == VisibleUpdateState.IncreasingStart)
					{
						// Stops with a single visible character, and never drops the character at
						// the cursor: at the cursor it switches to trimming the end instead.
						if (visibleCharsStart >= textString.Length - 1 || numVisibleChars <= 1)
						{
							break;
						}
						if (visibleCharsStart == cursorIndex)
						{
							state = VisibleUpdateState.DecreasingEnd;
							continue;
						}

						visibleCharsStart++;
						numVisibleChars--;
					}
					else
					{
						if (numVisibleChars <= 1)
						{
							break;
						}
						// Trimming the end stops at the cursor and switches to dropping characters
						// from the start.
						if (visibleCharsStart + numVisibleChars == cursorIndex)
						{
							state = VisibleUpdateState.IncreasingStart;
							continue;
						}

						numVisibleChars--;
					}
				}
				else if (state == VisibleUpdateState.DecreasingStart || state == VisibleUpdateState.IncreasingEnd)
				{
					// Growing went one step too far, so that step is undone and Quit lets the loop
					// rebuild the substring once more before leaving.
					if (calculatedBounds.width > maxWidth)
					{
						if (state == VisibleUpdateState.DecreasingStart)
						{
							visibleCharsStart++;
						}
						else
						{
							numVisibleChars--;
						}
						state = VisibleUpdateState.Quit;
						continue;
					}
					
					// The whole string already fits, so there is nothing left to grow.
					if (visibleCharsStart <= 0 && (visibleCharsStart+numVisibleChars) >= textString.Length)
					{
						break;
					}

					if (state == VisibleUpdateState.DecreasingStart)
					{
						// Once the start reaches 0 growth continues at the end, and once the end
						// reaches the string's length it continues at the start; the whole-string
						// check above ends this back and forth.
						if (visibleCharsStart <= 0)
						{
							state = VisibleUpdateState.IncreasingEnd;
							continue;
						}

						visibleCharsStart--;
						numVisibleChars++;
					}
					else
					{
						if (numVisibleChars + visibleCharsStart >= textString.Length)
						{
							state = VisibleUpdateState.DecreasingStart;
							continue;
						}

						numVisibleChars++;
					}
				}
			}
			if (textfield != null) 
			{
				textfield.SetUnlocalizedText(substring, false);
			}
			// Forces the cursor to be placed again, and RefreshImages waits until the text
			// component reports this same string before moving it.
			lastCursorIndex = -1;
			lastDisplayedString = substring;

			textNeedsUpdate = false;
		}

		// Only the focused field places its images each frame.
		if (keyboardFocus == this) 
		{
			if (textfield == null) 
			{
				return;
			}
			RefreshImages();
		} 
		else if (cursor.gameObject.activeSelf) 
		{
			ActivateCursor(false);
		}
	}

	void CheckInputs()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		if (keyboardFocus == this)
		{
			// When the touch keyboard has closed or is done, focus passes to the next field (whose
			// Focus first defocuses this one and copies back its text), or is simply dropped;
			// while it is open its text is copied in every frame.
			if (touchScreenKeyboard.active == false || touchScreenKeyboard.done) 
			{
				if (nextFieldForTab != null) 
				{
					nextFieldForTab.Focus();
				}
				else
				{
					Defocus();
				}
			} 
			else if (touchScreenKeyboard.active) 
			{
				UpdateText(touchScreenKeyboard.text);
			}
		}
	}

	/// <summary>
	/// Handles each character in turn. Code 8 is Backspace: it deletes the selection or the
	/// character before the cursor, then the cursor is set whether or not MatchPattern accepted the
	/// result.
	/// </summary>
	void ParseInputString(string inputString)
	{
		for (int i = 0; i < inputString.Length; i++)
		{
			int cursorTextIndex = Mathf.Clamp(cursorIndex, 0, text.Length);
			char c = inputString[i];

			// Backspace
			if (c == 8)
			{
				if (text.Length > 0)
				{
					if (cursorTextIndex > 0 || hasSelection)
					{
						int newCursorTextPos = cursorIndex;
						string candidate;
						if (hasSelection)
						{
							candidate = text.Remove(selectionStartIndex, selectedCount);
							newCursorTextPos = selectionStartIndex;
							DeselectAll();
						}
						else
						{
							candidate = text.Remove(cursorTextIndex - 1, 1);
							newCursorTextPos--;
						}
						MatchPattern(candidate, null);
						cursorIndex = newCursorTextPos;
						ActivateCursor(true);
					}
				}
			}
			// Return Key
			else if ((c == '\n' || c == '\r') && tabFrame < Time.frameCount)
			{
				if (okButton != null)
				{
					okButton.DoEvent(QUALARAEvent.Click);
				}
				if (nextFieldForTab != null)
				{
					nextFieldForTab.Focus();
				}
				else if (defocusOnEnter)
				{
					Defocus();
				}
				tabFrame = Time.frameCount;
			}
			// Add Regular Character
			else
			{
				// A typed character replaces any selection. At maxLength the character is dropped,
				// but the text without the selection is still submitted, and the cursor moves only
				// when MatchPattern keeps the candidate whole.
				string newText = text;
				if (hasSelection)
				{
					newText = newText.Remove(selectionStartIndex, selectedCount);
					cursorTextIndex = selectionStartIndex;
					DeselectAll();
				}

				if (newText.Length < maxLength)
				{
					if (cursorTextIndex == newText.Length)
					{
						newText += new string(c, 1);
					}
					else
					{
						newText = newText.Insert(cursorTextIndex, new string(c, 1));
					}
					cursorTextIndex++;
				}
				MatchPattern(newText, delegate()
				             {
					cursorIndex = cursorTextIndex;
				});
			}
		}
	}

	//Used to change cursor indexes at certain time intervals
	IEnumerator ChangeCursorIndexWithRepeat(SucessfulPatternMatchCallback changeCursor, KeyCode key)
	{
		changeCursor();
		yield return new WaitForSeconds(0.25f);
		while(true)
		{
			if (InputEx.GetKey(key) && !InputEx.GetKeyDown(key) && !InputEx.GetKeyUp(key))
			{
				changeCursor();
				yield return new WaitForSeconds(0.05f);
			}
			else
			{
				break;
			}
		}
		yield break;
	}

	//This is a method used to determine the buttons that need to be listened in the update method
	bool CheckForSpecialKeys(ref string inputString)
	{
		bool specialKey = InputEx.GetKey(KeyCode.LeftShift) || InputEx.GetKey(KeyCode.RightShift);
		//Decrease index
		if(InputEx.GetKeyDown(KeyCode.LeftArrow))
		{
			StopCoroutine("ChangeCursorIndexWithRepeat");//This is used to stop the other coroutine that is watching for another key
			StartCoroutine(ChangeCursorIndexWithRepeat( DecreaseCursorIndex, KeyCode.LeftArrow));
			return true;
		}
		//Increase index
		if(InputEx.GetKeyDown(KeyCode.RightArrow))
		{
			StopCoroutine("ChangeCursorIndexWithRepeat");//This is used to stop the other coroutine that is watching for another key
			StartCoroutine(ChangeCursorIndexWithRepeat( IncreaseCursorIndex, KeyCode.RightArrow));
			return true;
		}
		//Select stuff that starts with left
		if(InputEx.GetKeyDown(KeyCode.UpArrow) || InputEx.GetKeyDown(KeyCode.PageUp) || InputEx.GetKeyDown(KeyCode.Home))
		{
			if(specialKey)
			{
				if (!hasSelection)
				{
					selectionEndIndex = cursorIndex;
				}
				selectionStartIndex = 0;
				cursorIndex = selectionStartIndex;
				textNeedsUpdate = true;
			}
			else
			{
				DeselectAll();
				cursorIndex = 0;
				ActivateCursor(true);
				textNeedsUpdate = true;
			}
			return true;
		}
		//Select stuff that starts with right
		if(InputEx.GetKeyDown(KeyCode.DownArrow) || InputEx.GetKeyDown(KeyCode.PageDown) || InputEx.GetKeyDown(KeyCode.End))
		{
			if(specialKey)
			{
				if (!hasSelection)
				{
					selectionStartIndex = cursorIndex;
				}
				selectionEndIndex = text.Length;
				cursorIndex = selectionEndIndex;
				textNeedsUpdate = true;
			}
			else
			{
				DeselectAll();
				cursorIndex = text.Length;
				ActivateCursor(true);
				textNeedsUpdate = true;
			}
			return true;
		}
		//Select all
		if(InputEx.GetKey(KeyCode.LeftControl) || InputEx.GetKey(KeyCode.RightControl))
		{
			if(InputEx.GetKeyDown(KeyCode.A))
			{
				SelectAll();
				return true;
			}
		}
		//Delete key
		if(InputEx.GetKeyDown(KeyCode.Delete))
		{
			// This local copy hides the property, so the later this.cursorIndex refers to the
			// property.
			int cursorIndex = this.cursorIndex;
			if (text.Length > 0)
			{
				if (cursorIndex < text.Length || hasSelection)
				{
					int newCursorTextPos = this.cursorIndex;
					string candidate;
					if (hasSelection)
					{
						candidate = text.Remove(selectionStartIndex, selectedCount);
						newCursorTextPos = selectionStartIndex;
						DeselectAll();
					}
					else
					{
						// Delete removes the character after the cursor, and the cursor keeps its
						// index through the callback.
						candidate = text.Remove(cursorIndex, 1);
					}
					MatchPattern(candidate, delegate()
					             {
						this.cursorIndex = newCursorTextPos;
					});
					ActivateCursor(true);
				}
			}
			return true;
		}

		// Tab key
		if(InputEx.GetKeyDown(KeyCode.Tab))
		{
			// Handled once per frame, like Return. Shift+Tab without a previous link wraps by
			// walking next links to the end of the chain, and Tab without a next link walks
			// previous links back to the first field.
			if (tabFrame < Time.frameCount)
			{
				if (specialKey)
				{
					if (previousFieldForTab != null)
					{
						previousFieldForTab.Focus();
					}
					else
					{
						TabPastEnd(delegate(QUALARATextInputField field) {
							return field.nextFieldForTab;
						});
					}
				}
				else if (nextFieldForTab != null)
				{
					nextFieldForTab.Focus();
				}
				else
				{
					TabPastEnd(delegate(QUALARATextInputField field) {
						return field.previousFieldForTab;
					});
				}
				tabFrame = Time.frameCount;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Follows the generator's links from this field until one is null or repeats, then focuses the
	/// last field reached; the visited set stops cycles. If the first link is null, nothing
	/// happens.
	/// </summary>
	private void TabPastEnd(NextTextFieldGenerator generator)
	{
		HashSet<QUALARATextInputField> alreadyVisited = new HashSet<QUALARATextInputField>();
		QUALARATextInputField walker = generator(this);
		alreadyVisited.Add(this);
		alreadyVisited.Add(walker);
		if (walker != null)
		{
			while (true)
			{
				QUALARATextInputField newWalker = generator(walker);
				if (newWalker != null && !alreadyVisited.Contains(newWalker))
				{
					walker = newWalker;
					alreadyVisited.Add(walker);
				}
				else
				{
					break;
				}
			}
			walker.Focus();
		}
	}

	static int tabFrame = -1;
	public delegate void SucessfulPatternMatchCallback();

	/// <summary>
	/// With no pattern, the text is kept if within maxLength. Otherwise the matched parts are
	/// joined: "ab!" keeps "ab" but skips the callback because the length changed from 3 to 2,
	/// while "1ab" has no match and is rejected entirely.
	/// </summary>
	void MatchPattern(string newText, SucessfulPatternMatchCallback SuccessCallback)
	{
		string currentPattern = emailField ? emailPattern : pattern;
		if (string.IsNullOrEmpty(currentPattern))
		{
			if (maxLength == 0 || newText.Length <= maxLength)
			{
				UpdateText(newText);
				if (SuccessCallback != null)
				{
					SuccessCallback();
				}
			}
		}
		else
		{
			int testTextLength = newText.Length;
			MatchCollection matches = Regex.Matches(newText, currentPattern);
			if (matches.Count > 0)
			{
				newText = string.Empty;
				for (int j = 0; j < matches.Count; ++j)
				{
					newText += matches[j].Groups[0].Value;
				}
				if (maxLength == 0 || newText.Length <= maxLength)
				{
					UpdateText(newText);
					if (testTextLength == newText.Length)
					{
						if (SuccessCallback != null)
						{
							SuccessCallback();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The display is marked dirty only when the value actually changes.
	/// </summary>
	void UpdateText(string s)
	{
		if (s == null)
		{
			s = string.Empty;
		}
		if (text != s)
		{
			text = s;
			textNeedsUpdate = true;
		}
	}

	bool delayedCursorMoveToEnd = false;

	void MoveCursorToEnd()
	{
		delayedCursorMoveToEnd = true;
	}

	/// <summary>
	/// With Shift, a selection starts at the cursor and the end where the cursor sits moves; from
	/// cursor 3 with no selection this gives a selection of 2..3 and cursor 2. Without Shift, a
	/// selection collapses to its start and the cursor then steps one further left.
	/// </summary>
	void DecreaseCursorIndex()
	{
		bool specialKey = InputEx.GetKey(KeyCode.LeftShift) || InputEx.GetKey(KeyCode.RightShift);
		if (specialKey)
		{
			if (!hasSelection)
			{
				selectionStartIndex = cursorIndex;
				selectionEndIndex = selectionStartIndex;
			}

			if (selectionStartIndex == cursorIndex)
			{
				selectionStartIndex = Mathf.Clamp(selectionStartIndex - 1, 0, text.Length);
				cursorIndex = selectionStartIndex;
			}
			else
			{
				selectionEndIndex = Mathf.Clamp(selectionEndIndex - 1, 0, text.Length);
				cursorIndex = selectionEndIndex;
			}
		}
		else
		{
			if (hasSelection)
			{
				cursorIndex = selectionStartIndex;
				DeselectAll();
			}

			cursorIndex = Mathf.Clamp(cursorIndex - 1, 0, text.Length);
		}
		ActivateCursor(true);
	}

	/// <summary>
	/// Mirror of DecreaseCursorIndex: with Shift the end at the cursor grows rightward; without
	/// Shift a selection collapses to its end and the cursor steps one further right.
	/// </summary>
	void IncreaseCursorIndex()
	{
		bool specialKey = InputEx.GetKey(KeyCode.LeftShift) || InputEx.GetKey(KeyCode.RightShift);
		if (specialKey)
		{
			if (!hasSelection)
			{
				selectionStartIndex = cursorIndex;
				selectionEndIndex = selectionStartIndex;
			}
			
			if (selectionEndIndex == cursorIndex)
			{
				selectionEndIndex = Mathf.Clamp(selectionEndIndex + 1, 0, text.Length);
				cursorIndex = selectionEndIndex;
			}
			else
			{
				selectionStartIndex = Mathf.Clamp(selectionStartIndex + 1, 0, text.Length);
				cursorIndex = selectionStartIndex;
			}
		}
		else
		{
			if (hasSelection)
			{
				cursorIndex = selectionEndIndex;
				DeselectAll();
			}
			
			cursorIndex = Mathf.Clamp(cursorIndex + 1, 0, text.Length);
		}
		ActivateCursor(true);
	}

	void ActivateCursor(bool on)
	{
		if (!Application.isPlaying)
		{
			return;
		}
	}
	
	bool textNeedsUpdate = false;

	public static QUALARATextInputField GetKeyboardFocus()
	{
		return keyboardFocus;
	}

	/// <summary>
	/// Asks the current owner to let go first. If that owner's keyboard is still open and not done,
	/// its Defocus keeps focus, and this call then changes nothing.
	/// </summary>
	public void Focus()
	{
		if (keyboardFocus != null)
		{
			keyboardFocus.Defocus();
		}
		if (keyboardFocus == null)
		{
			keyboardFocus = this;
			touchScreenKeyboard = TouchScreenKeyboard.Open(text, keyboardType, autocorrection, multiline, secure, alert, placeholder);
			if (focusCallback != null)
			{
				focusCallback();
			}
		}
	}

	/// <summary>
	/// Only the focused field acts. Focus is released, and the keyboard text copied in unless it
	/// was canceled, only once the keyboard has closed or is done; the selection is cleared in
	/// every case.
	/// </summary>
	public void Defocus()
	{
		if (keyboardFocus != this)
		{
			return;
		}

		if (touchScreenKeyboard.active == false || touchScreenKeyboard.done) 
		{
			if (!touchScreenKeyboard.wasCanceled)
			{
				SetText(touchScreenKeyboard.text);
			}
			keyboardFocus = null;
			touchScreenKeyboard = null;
			if (gameObject != null && defocusCallback != null)
			{
				defocusCallback();
			}
		}

		DeselectAll();
		dragging = false;
	}
	
	public void SelectAll()
	{
		selectionStartIndex = 0;
		selectionEndIndex = text.Length;
		cursorIndex = selectionEndIndex;
	}

	/// <summary>
	/// Writes the backing fields because the property setters would clamp -1 up to 0.
	/// </summary>
	public void DeselectAll()
	{
		_selectionStartIndex = _selectionEndIndex = -1;
	}
	
	int dragStart;
	bool dragging = false;
	
	string lastDisplayedString = string.Empty;
	int lastCursorIndex = -1;

	/// <summary>
	/// Sizes the selection bar between the anchor positions of the selection ends, held to the
	/// visible window, and moves the cursor only when its index has changed and the text component
	/// shows the last pushed substring.
	/// </summary>
	public void RefreshImages()
	{
		if (textfield == null)
		{
			return;
		}
		Vector2 offset = textfield.GetAnchorFromOffset();
		float selectedYPos = transform.position.y + offset.y;
		
		if (selectedBG != null)
		{
			selectedBG.SetHeight(textfield.GetFontHeight());
			// A count beyond the text length, for example after the text got shorter, is replaced
			// by selecting all of it.
			if (selectedCount > text.Length)
			{
				SelectAll();
			}

			if (hasSelection == false)
			{
				if (Application.isPlaying) 
				{
					selectedBG.gameObject.SetActive(false);
				}
			}
			else
			{
				selectedBG.gameObject.SetActive(true);
				Vector2 minPos = Vector2.zero;
				// A start at or before the window uses the left edge of the first visible
				// character, one past the window uses the right edge of the last visible
				// character, and otherwise the right edge of the character just before it.
				if (selectionStartIndex <= visibleCharsStart)
				{
					minPos = textfield.GetAnchorPositionOfCharacterAtIndex(0, SwapAnchorToLeft(anchorFrom));
				}
				else if (selectionStartIndex >= visibleCharsStart + numVisibleChars)
				{
					minPos = textfield.GetAnchorPositionOfCharacterAtIndex(numVisibleChars - 1, SwapAnchorToRight(anchorFrom));
				}
				else
				{
					int indexToUse = GetVisibleIndexFromTextIndex(selectionStartIndex - 1);
					minPos = textfield.GetAnchorPositionOfCharacterAtIndex(indexToUse, SwapAnchorToRight(anchorFrom));
				}
				Vector2 maxPos = Vector2.zero;
				if (selectionEndIndex <= visibleCharsStart)
				{
					maxPos = textfield.GetAnchorPositionOfCharacterAtIndex(0, SwapAnchorToLeft(anchorFrom));
				}
				else if (selectionEndIndex >= visibleCharsStart + numVisibleChars)
				{
					maxPos = textfield.GetAnchorPositionOfCharacterAtIndex(numVisibleChars - 1, SwapAnchorToRight(anchorFrom));
				}
				else
				{
					int indexToUse = Mathf.Min(numVisibleChars - 1, GetVisibleIndexFromTextIndex(selectionEndIndex - 1));
					maxPos = textfield.GetAnchorPositionOfCharacterAtIndex(indexToUse, SwapAnchorToRight(anchorFrom));
				}
				float width = maxPos.x - minPos.x;
				// The bar and the cursor are offset from the field in z by +0.005 and -0.005, so
				// the two images sit at different depths.
				selectedBG.transform.position = new Vector3(minPos.x, selectedBG.transform.position.y, transform.position.z + 0.005f);
				selectedBG.SetWidth(width);
			}
		}

		if (cursor != null && lastCursorIndex != cursorIndex && lastDisplayedString == textfield.GetTextDataCurrentString())
		{
			cursor.SetHeight(textfield.GetFontHeight());
			
			//child of a text field: use the textfield's alignment and start of text
			TextAnchor anchor = cursor.anchorFrom;
			Vector3 position = Vector3.zero;

			int visibleCharacterIndex = cursorIndex;
			// At the window start the cursor uses the left edge of the first visible character;
			// anywhere else, the right edge of the character before it.
			if (cursorIndex == visibleCharsStart)
			{
				anchor = SwapAnchorToLeft(cursor.anchorFrom);
			}
			else
			{
				visibleCharacterIndex = cursorIndex - 1;
				anchor = SwapAnchorToRight(cursor.anchorFrom);
			}

			int visibleIndex = GetVisibleIndexFromTextIndex(visibleCharacterIndex);
			position = textfield.GetAnchorPositionOfCharacterAtIndex(visibleIndex, anchor);

			// The height comes from the field's position plus the text's anchor offset, not from
			// the character, so every cursor position shares one line.
			position.y = selectedYPos;
			position.z = transform.position.z - 0.005f;
			
			cursor.transform.position = position;
			Debug.DrawRay(position, Vector3.up, Color.blue, 10);
			lastCursorIndex = cursorIndex;

			ActivateCursor(true);
		}
	}
	public void SetFocusCallback(QUALARACallback callback)
	{
		focusCallback = callback;
	}
	public void SetDefocusCallback(QUALARACallback callback)
	{
		defocusCallback = callback;
	}
	/// <summary>
	/// Maps right and center anchors to the left anchor of the same row; left anchors come back
	/// unchanged.
	/// </summary>
	public TextAnchor SwapAnchorToLeft(TextAnchor anchor)
	{
		switch(anchor)
		{
		case TextAnchor.UpperRight:
			anchor = TextAnchor.UpperLeft;
			break;
		case TextAnchor.MiddleRight:
			anchor = TextAnchor.MiddleLeft;
			break;
		case TextAnchor.LowerRight:
			anchor = TextAnchor.LowerLeft;
			break;
		case TextAnchor.UpperCenter:
			anchor = TextAnchor.UpperLeft;
			break;
		case TextAnchor.MiddleCenter:
			anchor = TextAnchor.MiddleLeft;
			break;
		case TextAnchor.LowerCenter:
			anchor = TextAnchor.LowerLeft;
			break;
		}
		return anchor;
	}
	/// <summary>
	/// Maps left and center anchors to the right anchor of the same row; right anchors come back
	/// unchanged.
	/// </summary>
	public TextAnchor SwapAnchorToRight(TextAnchor anchor)
	{
		switch(anchor)
		{
		case TextAnchor.UpperLeft:
			anchor = TextAnchor.UpperRight;
			break;
		case TextAnchor.MiddleLeft:
			anchor = TextAnchor.MiddleRight;
			break;
		case TextAnchor.LowerLeft:
			anchor = TextAnchor.LowerRight;
			break;
		case TextAnchor.UpperCenter:
			anchor = TextAnchor.UpperRight;
			break;
		case TextAnchor.MiddleCenter:
			anchor = TextAnchor.MiddleRight;
			break;
		case TextAnchor.LowerCenter:
			anchor = TextAnchor.LowerRight;
			break;
		}
		return anchor;
	}
}
