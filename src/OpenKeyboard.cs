/*
 * Edits a tk2dTextMesh through the shared TouchScreenKeyboard. OpenKeyboardToText saves any
 * previous target, clears the label if it still shows the placeholder text, and opens the keyboard
 * on the current value. It then runs KeyboardPolling, which each frame filters the keyboard text
 * by type and length and mirrors it on the label, as asterisks when secure, with a blinking
 * cursor. When the keyboard goes inactive, or ForceClose is called, SaveText writes the final
 * value, restores the placeholder when empty and releases the target.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenKeyboard : MonoBehaviour
{
	tk2dTextMesh textToEdit;
	string originalText;
	TypeText typeText;
	public string placeholder;
	public bool secure;
	public string insertedText;

	bool opened;
	public int maxLenght;

	public Color colorInsert;

	public Color colorEmpty;

	public bool hiddenTextDuringDigit;

	private List<char> alphaChars = "qwertyuiopasdfghjklzxcvbnm àèéìòù!?_-,.:;+()[]$£$%&/=".ToCharArray().ToList();

	private List<char> numericChars = new List<char> {
		'0',
		'1',
		'2',
		'3',
		'4',
		'5',
		'6',
		'7',
		'8',
		'9'
	};

	public float timeCursorBlink = 0.5f;
	private float timeCursor;
	private bool isCursorActive = false;
	public string cursor = ".";
	/// <summary>
	/// Static, so all instances share one keyboard and ForceClose on any of them deactivates it.
	/// </summary>
	public static TouchScreenKeyboard keyboard = null;

	internal delegate void KeyboardAction (string text);

	internal event KeyboardAction TextChangeEvent;

	internal event KeyboardAction KeyboardClosedEvent;

	internal static event KeyboardAction KeyboardOpenedStaticEvent;

	internal static event KeyboardAction KeyboardClosedStaticEvent;

	public bool polling = false;

	public void ResetText (tk2dTextMesh t)
	{
		t.text = string.Empty;
		t.Commit ();
		insertedText = string.Empty;
	}

	void Start ()
	{
		TouchScreenKeyboard.hideInput = false;
	}

	public IEnumerator OpenKeyboardToText (tk2dTextMesh textToEdit, TypeText typeText, string textIfEmpty, int maxLenght, bool secure, string insertedTextArg = "")
	{
		polling = true;
		opened = false;

		// Stops any polling still running for an earlier target, which is then saved so it keeps
		// its last value.
		StopAllCoroutines ();
		if (this.textToEdit != null) {
			SaveText ();
		}

		this.secure = secure;
		this.typeText = typeText;
		this.textToEdit = textToEdit;
		this.maxLenght = maxLenght;

		// The extra character leaves room for a one-character cursor appended after the value.
		textToEdit.maxChars = maxLenght + 1;
		textToEdit.Commit ();
		this.originalText = textIfEmpty;

		// opened was just reset, so the label is cleared whenever it still shows textIfEmpty;
		// without an insertedTextArg the starting value is then empty.
		if (!opened && textToEdit.text == this.originalText) {
			textToEdit.text = string.Empty;
			textToEdit.Commit ();
			opened = true;
		}

		if (string.IsNullOrEmpty (insertedTextArg)) {
			this.insertedText = textToEdit.text;
		} else {
			this.insertedText = insertedTextArg;
		}

		// The keyboard starts from the value itself, not from the label (a secure label shows only '*').
		if (this.typeText == TypeText.NUMERIC) {
			keyboard = TouchScreenKeyboard.Open (this.insertedText, TouchScreenKeyboardType.NumberPad, false, false, secure, false, placeholder);
		} else {
			keyboard = TouchScreenKeyboard.Open (this.insertedText, TouchScreenKeyboardType.Default, false, false, secure, false, placeholder);
		}

		timeCursor = 0f;

		yield return StartCoroutine (KeyboardPolling ());
	}

	public void AddCursor ()
	{
		timeCursor += Time.deltaTime;

		// With the default 0.5 s blink and 0.2 s frames, the cursor toggles on the third frame,
		// when the total reaches 0.6.
		if (timeCursor > timeCursorBlink) {
			timeCursor = 0;

			isCursorActive = !isCursorActive;
		}

		if (isCursorActive) {
			textToEdit.text += cursor;
		}
	}

	private bool CharIsValid (char c)
	{
		if (typeText == TypeText.EVERYTHING)
			return true;

		if (typeText == TypeText.ALPHANUMERIC) {
			// Letters are lower-cased first, so upper-case input passes too; any other typeText
			// value rejects every character.
			return alphaChars.Contains (Char.ToLower (c)) || numericChars.Contains (c);
		}

		if (typeText == TypeText.NUMERIC) {
			return numericChars.Contains (c);
		}

		return false;
	}

	public IEnumerator KeyboardPolling ()
	{
		if (KeyboardOpenedStaticEvent != null)
			KeyboardOpenedStaticEvent (string.Empty);

		if (hiddenTextDuringDigit) {
			textToEdit.color = new Color (0f, 0f, 0f, 0f);
		} else {
			textToEdit.color = colorInsert;
		}
		textToEdit.Commit ();

		do {
			string previousText = insertedText;
			insertedText = string.Empty;
			string keyboardText = keyboard.text;
			// The value is rebuilt from scratch each frame; with NUMERIC and maxLenght 3, keyboard
			// text "1a234" becomes "123".
			foreach (char c in keyboardText) {
				if (CharIsValid (c) && insertedText.Length < maxLenght)
					insertedText += c;
			}
					
			if (textToEdit.text != insertedText) {

				// Only a real change of the value is reported, not the '*' or the cursor of the label.
				if (TextChangeEvent != null && insertedText != previousText)
					TextChangeEvent (insertedText);

				// Writing the filtered value back makes the keyboard drop rejected characters as
				// well.
				if (keyboard.text != insertedText.Replace ("|", string.Empty)) {
					keyboard.text = insertedText.Replace ("|", string.Empty);
				}
			}

			if (secure) {
				textToEdit.text = string.Empty;
				for (int a = 0; a < insertedText.Length; a++) {
					textToEdit.text += '*';
				}
			} else {
				textToEdit.text = insertedText;
			}

			// The cursor is appended after the text is set, so it is redrawn every frame and never
			// stored in insertedText.
			AddCursor ();
			textToEdit.Commit ();
			
			yield return null;
		} while (keyboard.active);

		// Kept because SaveText clears textToEdit; the static event gets the label text, which is
		// the placeholder when nothing was entered and asterisks when secure.
		tk2dTextMesh editedText = textToEdit;
		SaveText ();

		if (KeyboardClosedStaticEvent != null)
			KeyboardClosedStaticEvent (editedText.text);
		polling = false;
	}

	public void SaveText ()
	{
		if (secure) {
			textToEdit.text = string.Empty;
			for (int a = 0; a < insertedText.Length; a++) {
				textToEdit.text += '*';
			}
		} else {
			textToEdit.text = insertedText;
		}
		// An empty value brings back the placeholder, with maxChars fitted to its length and
		// committed first.
		if (insertedText.Equals (string.Empty)) {
			textToEdit.maxChars = originalText.Length;

			textToEdit.Commit ();
			textToEdit.text = originalText;
			textToEdit.color = colorEmpty;
		} else {
			textToEdit.color = colorInsert;

		}

		textToEdit.Commit ();

		if (KeyboardClosedEvent != null)
			KeyboardClosedEvent (insertedText);

		// Clearing the target marks it as saved; OpenKeyboardToText and ForceClose call SaveText
		// only while it is set.
		textToEdit = null;
	}

	public string GetText ()
	{
		return insertedText;
	}

	public void ForceClose ()
	{
		if (keyboard != null) {
			keyboard.active = false;
		}

		// Stopping the coroutine means its own SaveText and static closed event do not run, so
		// they are raised here instead.
		StopAllCoroutines ();
		polling = false;
		
		if (textToEdit != null) {
			SaveText ();
		}

		if (KeyboardClosedStaticEvent != null)
			KeyboardClosedStaticEvent (string.Empty);
	}
}
