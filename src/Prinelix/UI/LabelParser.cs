/*
 * Rewrites a TextMeshPro label whenever its text changes. The text is copied into a
 * zero-terminated buffer and scanned into a second buffer. Recognised XML-like elements are
 * dropped there and replaced by the colored name of the input bound to a player action. Elements
 * with an unknown name or no closing '>' are kept as plain text. The buffers are reused between
 * changes and grown on demand.
 */
using System.Xml;
using UnityEngine;
using System;
using Prinelix.Utilities.UGUI;

namespace Prinelix.UI
{
	public class LabelParser : MonoBehaviour
	{
		/// <summary>
		/// Hashes and position data for one parsed tag; ParseXmlElements builds a fresh one for
		/// each tag.
		/// </summary>
		public struct XmlAttribute
		{
			public int NameHashCode;
			public int ValueHashCode;
			public int StartIndex;
			public int Length;
		}

		[SerializeField]
		TMPLabelViewAdapter _label;

		/// <summary>
		/// _chars holds the incoming text, _newChars the output, and _tagChars the characters of
		/// the tag being read.
		/// </summary>
		char[] _chars;
		char[] _newChars;
		char[] _tagChars;
		/// <summary>
		/// Count of characters written to _newChars so far; InsertStringIntoCharBuffer also appends
		/// at this position.
		/// </summary>
		int _newCharCount;

		void Awake()
		{
			if (_label != null)
				_label.TextChanged += Label_TextChanged;
		}

        private void OnDestroy()
        {
			if (_label != null)
				_label.TextChanged -= Label_TextChanged;
        }

        void Label_TextChanged(ILabelViewAdapter  sender, EventArgs args)
		{
			string text = sender.Text;
			if (string.IsNullOrEmpty(text))
				return;

			InitializeCharBuffers(text.Length);
			FillCharBuffer(text, ref _chars);

			// Iterate over the original text and remove all xml elements
			_newCharCount = 0;
			for (int i = 0; i < _chars.Length && _chars[i] != 0; i++)
			{
				char c = _chars[i];
				int endIndex;

				// On success endIndex is the position of '>', and the loop's i++ resumes just
				// after it. On failure the '<' is copied like any other character.
				if (c == '<' && ParseXmlElements(_chars, i + 1, out endIndex))
				{
					i = endIndex;
				}
				else
				{
					ResizeCharBuffer(_newCharCount, ref _newChars);
					_newChars[_newCharCount] = _chars[i];
					_newCharCount++;
				}
			}

			// Update the label's text.
			sender.Text = new string(_newChars);
		}

		private void InitializeCharBuffers(int length)
		{
			// Check for nulls first or if we have a new text block that is larger than the existing buffers
			if (_chars == null || length > _chars.Length)
			{
				CreateCharBuffer(length, out _chars);
				CreateCharBuffer(length, out _newChars);
			}
			else
			{
				// Zeroing matters because the scan stops at the first zero, so leftovers from a
				// longer earlier text must not be read.
				ClearCharBuffer(ref _chars);
				ClearCharBuffer(ref _newChars);
			}

			if (_tagChars == null)
				CreateCharBuffer(32, out _tagChars);
			else
				ClearCharBuffer(ref _tagChars);
		}

		private bool ParseXmlElements(char[] chars, int startIndex, out int endIndex)
		{
			bool hasCloseTag = false;
			int parseState = 0;
			int quoteState = 0;
			int tagCharCount = 0;

			// XML Attribute data.
			var attribute = new XmlAttribute();

			endIndex = startIndex;

			for (int i = startIndex; i < chars.Length && chars[i] != 0; i++)
			{
				char c = chars[i];
				ResizeCharBuffer(tagCharCount, ref this._tagChars);

				if (c == '>')
				{
					hasCloseTag = true;

					// Null terminate the string of buffered tag characters
					this._tagChars[tagCharCount] = '\0';
					endIndex = i;
					break;
				}

				// Buffer this tag characters
				this._tagChars[tagCharCount] = chars[i];
				tagCharCount++;

				// Parse when we are inside of an element.
				if (parseState == 1)
				{
					if (quoteState == 0)
					{
						if (chars[i] == '"')
						{
							quoteState = 1;
							attribute.StartIndex = tagCharCount;
						}
					}
					else
					{
						if (chars[i] != '"')
						{
							// + binds tighter than ^, so this is hash * 33 xor the character. Only
							// non-quote characters after the first quote are counted.
							attribute.ValueHashCode = (attribute.ValueHashCode << 5) + attribute.ValueHashCode ^ chars[i];
							attribute.Length += 1;
						}
					}
				}
				else
				{
					// hash * 7 plus the character, taken over every character up to and including
					// '='. For example, 'a=' gives 97 * 7 + 61 = 740.
					attribute.NameHashCode = (attribute.NameHashCode << 3) - attribute.NameHashCode + chars[i];
				}

				if (chars[i] == '=')
					parseState = 1;
			}

			if (!hasCloseTag)
				return false;

			// The name hash picks the element, and within it the value hash picks which action's
			// input name to insert.
			switch (attribute.NameHashCode)
			{
				case 42558:
				case 29790:
					// Stays empty when no value hash matches, but the element is still removed.
					string inputString = string.Empty;

					switch (attribute.ValueHashCode)
					{
						case -247528402: //Up
							inputString = RewiredUtilities.GetActionElementName(PlayerRegistry.LocalPlayer.Input, RewiredAction.Crafting_Menu);
							break;

                        case 105489225: //Right
                            inputString = RewiredUtilities.GetActionElementName(PlayerRegistry.LocalPlayer.Input, RewiredAction.Watch);
                            break;

						case -1174368926: //RT
							inputString = RewiredUtilities.GetActionElementName(PlayerRegistry.LocalPlayer.Input, RewiredAction.Watch_Cycle_Forward);
							break;

                        case -784466810:
                            inputString = RewiredUtilities.GetActionElementName(PlayerRegistry.LocalPlayer.Input, RewiredAction.Inventory_Menu);
                            break;

                        case 444442249:
                            inputString = RewiredUtilities.GetActionElementName(PlayerRegistry.LocalPlayer.Input, RewiredAction.Use_Item);
                            break;

                        case -1691680381:
                            inputString = RewiredUtilities.GetActionElementName(PlayerRegistry.LocalPlayer.Input, RewiredAction.Drop_Item);
                            break;

						case -363747654: //Start
							inputString = RewiredUtilities.GetActionElementName(PlayerRegistry.LocalPlayer.Input, RewiredAction.Drag_Item);
							break;
					}

					inputString = UGUITools.FormatColor(inputString, "FF9C00");

					InsertStringIntoCharBuffer(endIndex, inputString, ref _newChars);
					return true;
			}

			return false;
		}

		private void CreateCharBuffer(int length, out char[] buffer)
		{
			//buffer is going to be the next power of 2 from the length of the text
			int resizedLength = (length > 1024) ? length + 256 : Mathf.NextPowerOfTwo(length + 1);

			buffer = new char[resizedLength];
		}

		private void ResizeCharBuffer(int length, ref char[] buffer)
		{
			// Resize is buffer is too small for length.
			if (length >= buffer.Length)
			{
				char[] tempBuffer;
				CreateCharBuffer(length, out tempBuffer);

				for (int i = 0; i < buffer.Length; i++)
					tempBuffer[i] = buffer[i];

				buffer = tempBuffer;
			}
		}

		private void FillCharBuffer(string text, ref char[] buffer)
		{
			if (string.IsNullOrEmpty(text))
			{
				buffer[0] = '\0';
				return;
			}

			// The buffer is at least text.Length + 1 long, so the zero after the last copied
			// character ends the text.
			int bufferIndex = 0;

			for (int i = 0; i < text.Length; i++)
			{
				buffer[bufferIndex] = text[i];
				bufferIndex += 1;
			}
		}

		private void InsertStringIntoCharBuffer(int startIndex, string text, ref char[] buffer)
		{
			int totalLength = text.Length;

			ResizeCharBuffer(_newCharCount + totalLength, ref buffer);

			int textIndex = 0;
			// startIndex only sets the loop count; characters are written at the end of the
			// output, at _newCharCount.
			for (int i = startIndex; i < startIndex + totalLength; i++)
			{
				buffer[_newCharCount] = text[textIndex];

				_newCharCount++;
				textIndex++;
			}
		}

		private void ClearCharBuffer(ref char[] buffer)
		{
			for (int i = 0; i < buffer.Length; i++)
				buffer[i] = '\0';
		}
	}
}
