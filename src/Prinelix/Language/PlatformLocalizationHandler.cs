using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Language
{
	public class PlatformLocalizationHandler : IPlatformLocalizationHandler
	{
		private const string PLATFORM_TAG = "[PLATFORM]";
		private const string PLATFORM_COLOR_TAG_PARAMETER = "orange";

		[SerializeField]
		private ControllerGlyphs _glyphsAsset;
 
		/// <summary>
		/// Shared between calls; ToString copies the result out before the next call clears it.
		/// </summary>
		private System.Text.StringBuilder _builder = new System.Text.StringBuilder(); // To build the parsed string

		public PlatformLocalizationHandler(ControllerGlyphs glyphsAsset)
		{
			_glyphsAsset = glyphsAsset;
		}
 
		public string SubstituteControllerGlyphs(string text, int playerId, params int[] actions)
		{
			// A leading -1 means no action, so nothing is replaced. Each action fills the next
			// [PLATFORM] tag in order, e.g. actions {3, 7} fill the first and second tags.
			if(actions != null && actions.Length > 0 && actions[0] != -1)
			{
				for(int i = 0; i < actions.Length; i++)
				{
					// Stops once no tag is left, so any extra actions are ignored.
					if(!text.Contains(PLATFORM_TAG))
					{
						break;
					}

					int rewiredActionId = actions[i];

					string lostString = GetGlyph_RichText(playerId, rewiredActionId);
					// An action with no glyph leaves its tag in place, so the next action fills
					// that same tag.
					if(!string.IsNullOrEmpty(lostString))
					{
						text = text.ReplaceFirst(PLATFORM_TAG, lostString);
					}
				}
			}

			return text;
		}

		private string GetGlyph_RichText(int playerId, int rewiredActionId)
		{
			if(rewiredActionId < 0)
			{
				return string.Empty;
			}

			Rewired.InputAction action = Rewired.ReInput.mapping.GetAction(rewiredActionId);

			if(action == null)
			{
				Debug.LogError(string.Format("No action exists for id [{0}]", rewiredActionId));
				return string.Empty;
			}

			Rewired.Player player = Rewired.ReInput.players.GetPlayer(playerId);

			// First clear builder so that it's good to go
			_builder.Clear();

			// Check if player has a joystick, and if they do, attempt to give them joystick glyph ACTION
			Rewired.ActionElementMap actionMap = null;
			// Joystick bindings come first; keyboard, then mouse, are tried only when none is
			// found.
			if(player.HasJoystick())
			{
				actionMap = player.controllers.maps.GetFirstElementMapWithAction(Rewired.ControllerType.Joystick, rewiredActionId, false);
			}
			
			// If there is no joystick map, use keyboard/mouse ACTION map too
			if(actionMap == null)
			{
				actionMap = player.controllers.maps.GetFirstElementMapWithAction(Rewired.ControllerType.Keyboard, rewiredActionId, false);
				// A keyboard map whose element is named "None" counts as no binding.
				if(actionMap == null || actionMap.elementIdentifierName.Equals("None")) // Check mouse
				{
					actionMap = player.controllers.maps.GetFirstElementMapWithAction(Rewired.ControllerType.Mouse, rewiredActionId, false);
				}
			}

			int putCount = 0;

			// See if we can find a map AXIS/BUTTON glyph to display
			if(actionMap != null)
			{
				string glyphRichText = null;

				// Keyboard and mouse skip the glyph lookup and fall through to the bold element
				// name.
				if(actionMap.controllerMap.controller.deviceInstanceGuid != Rewired.ReInput.controllers.Keyboard.deviceInstanceGuid &&
					actionMap.controllerMap.controller.deviceInstanceGuid != Rewired.ReInput.controllers.Mouse.deviceInstanceGuid)
				{
					string glyphText_RichText = _glyphsAsset.GetGlyph_RichText(actionMap.controllerMap.hardwareGuid, actionMap.elementIdentifierId);
					if(!string.IsNullOrEmpty(glyphText_RichText))
					{
						glyphRichText = glyphText_RichText;
					}
				}

				// Otherwise give them the plain ol' bold text
				if(string.IsNullOrWhiteSpace(glyphRichText))
				{
					glyphRichText = string.Format("<b>{0}</b>", actionMap.elementIdentifierName);
				}

				_builder.Append(glyphRichText);
				if(putCount++ > 0)
				{
					_builder.Append(" "); // Add space separator
				}
			}

			if(putCount == 0)
			{
				Debug.LogError(string.Format("No <b><i>enabled</i></b> action->element maps for [{0}/{1}]", action.id, action.name));
				return string.Empty;
			}

			return _builder.ToString();
		}
	}
}
