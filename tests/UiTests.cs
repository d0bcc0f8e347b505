/*
 * Drives dialogue boxes, the fader and localization on the common scene objects. It presses
 * buttons through onClick, presses input actions for Rewired player 0 through ReInput.StandIn, and
 * advances time with Engine.Frame and Engine.Run. Events and callbacks are recorded in local
 * flags, and the visible result is read from TMP text, the fader's value and its Image colour.
 * Localization is checked both on direct term lookups and on a label that swaps its controller
 * glyph when a pad is assigned.
 */
using Prinelix.Example;
using Prinelix.Language;
using Prinelix.UI;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// Dialogue boxes, the fader and localization, on the objects every scene of the start holds.
	/// </summary>
	public class UiTests : EngineTest
	{
		/// <summary>
		/// Input is configured before the common objects are built, and one frame is run so they
		/// have started before each test body.
		/// </summary>
		public UiTests()
		{
			Scenes.ConfigureInput();
			Scenes.BuildCommon();
			Engine.Frame();
		}

		/// <summary>
		/// Every dialogue here is shown for player 0, the same player whose buttons SetButton(0, …)
		/// presses.
		/// </summary>
		private static Rewired.Player Player0 { get { return ReInput.players.GetPlayer(0); } }

		private static Button[] Buttons(DialogueBoxViewAdapter dialogue)
		{
			return dialogue.GetComponentsInChildren<Button>();
		}

		[Fact]
		public void DialogueButtonsRaiseTheirEvents()
		{
			// The title and message are terms; the message is checked in its localized English
			// text after one frame has built the box.
			var ok = DialogueBox.Show(Player0, "MAIN_MENU_DB_ERROR_TITLE", "TEXT_QUIT_DESC");
			bool accepted = false;
			ok.Accept += () => accepted = true;
			Engine.Frame();
			Assert.Equal("Are you sure you want to quit?", ok.Message.GetComponent<TMPro.TMP_Text>().text);
			Buttons(ok)[0].onClick.Invoke();
			Engine.Frame();
			Assert.True(accepted);
			// Compared with == rather than Assert.Null because Unity's overloaded equality reports
			// a destroyed object as null: accepting closes and destroys the box within one frame.
			Assert.True(ok == null);

			// The buttons come in the order yes, no, cancel, so index 2 is cancel. It raises
			// Cancel at once, without a frame, and leaves Decline untouched.
			var custom = DialogueBox.Show(Player0, "TEXT_WARNING", "TEXT_QUIT_DESC", "BUTTON_YES", "BUTTON_NO", "BUTTON_CANCEL", DialogueIcon.Warning);
			bool cancelled = false, declined = false;
			custom.Cancel += () => cancelled = true;
			custom.Decline += () => declined = true;
			Engine.Frame();
			Buttons(custom)[2].onClick.Invoke();
			Assert.True(cancelled);
			Assert.False(declined);

			// The shared declined flag is still false here. UI_Cancel is held for one frame,
			// released, and given two more frames before the YesNo box must have declined.
			var yesNo = DialogueBox.Show(Player0, "TEXT_QUIT", "TEXT_QUIT_DESC", DialogueButton.YesNo);
			yesNo.Decline += () => declined = true;
			Engine.Frame();
			ReInput.StandIn.SetButton(0, RewiredAction.UI_Cancel, true);
			Engine.Frame();
			ReInput.StandIn.SetButton(0, RewiredAction.UI_Cancel, false);
			Engine.Run(2);
			Assert.True(declined);
		}

		/// <summary>
		/// A one-second fade is partway after 30 frames and complete after 40 more, when its
		/// callback has run and the cover image shows the chosen red.
		/// </summary>
		[Fact]
		public void FadeReachesItsColourAsFramesPass()
		{
			bool done = false;
			Fader.Instance.SetFadeColor(Color.red);
			Fader.Instance.FadeOut(1f, FadeMode.Solid, () => done = true);
			Engine.Run(30);
			Assert.InRange(Fader.Instance.CurrentValue, 0.01f, 0.99f);
			Assert.False(done);
			Engine.Run(40);
			Assert.Equal(1f, Fader.Instance.CurrentValue);
			Assert.True(done);
			Assert.Equal(Color.red, Object.FindObjectOfType<FaderView>().GetComponentInChildren<Image>().color);

			Fader.Instance.FadeIn(1f);
			Engine.Run(70);
			Assert.Equal(0f, Fader.Instance.CurrentValue);
		}

		/// <summary>
		/// A fade of zero length completes within the next frame, runs its callback and no longer
		/// reports fading.
		/// </summary>
		[Fact]
		public void FadesOfNoTimeEndAtOnce()
		{
			bool done = false;
			Fader.Instance.FadeOut(0f, FadeMode.Solid, () => done = true);
			Engine.Frame();
			Assert.True(done);
			Assert.Equal(1f, Fader.Instance.CurrentValue);
			Assert.False(Fader.Instance.IsFading);

			Fader.Instance.FadeIn(0f);
			Engine.Frame();
			Assert.Equal(0f, Fader.Instance.CurrentValue);
			Assert.False(Fader.Instance.IsFading);
			// Fully revealed, the cover is put away as after a timed fade-in.
			Assert.False(Fader.Instance.transform.Find("Cover").gameObject.activeSelf);
		}

		/// <summary>
		/// An unknown term comes back unchanged, and an argument fills the message's placeholder.
		/// </summary>
		[Fact]
		public void TermsBecomeTheirTextWithArgumentsAndGlyphs()
		{
			var handler = Localization.GetLanguageHandler();
			Assert.Equal("OK", handler.Localize("BUTTON_OK"));
			Assert.Equal("NO_SUCH_TERM", handler.Localize("NO_SUCH_TERM"));
			Assert.StartsWith("Steam could not be initialized", handler.Localize("MAIN_MENU_DB_ERROR_INITIALIZE_DRM_DESC", "Steam"));

			// A keyboard map assigning E to UI_Confirm for player 0 makes [PLATFORM] become the
			// bold key name.
			ReInput.StandIn.AddDefaultMap(0, ControllerType.Keyboard, RewiredMapCategory.Menu, 0, true,
				new ElementAssignment(ControllerType.Keyboard, ControllerElementType.Button, -1, AxisRange.Full, KeyCode.E, ModifierKeyFlags.None, RewiredAction.UI_Confirm, Pole.Positive, false));
			var text = PlatformLocalization.GetHandler().SubstituteControllerGlyphs("Press [PLATFORM] to go on", 0, RewiredAction.UI_Confirm);
			Assert.Equal("Press <b>E</b> to go on", text);

			// A label whose text is set at run time follows the controller: a pad assigned to
			// player 0 (as the input menu's Apply stores it) turns its glyph into the pad's button.
			var hint = SceneBuilder.Child(Scenes.BuildCommon(), "Hint", false);
			// The label's Localizer is given UI_Confirm before its object is activated, so it
			// knows which action's glyph to show.
			var label = SceneBuilder.Label(hint, "Label");
			SceneBuilder.Set(label.GetComponent<Localizer>(), "_rewiredAction", RewiredAction.UI_Confirm);
			hint.SetActive(true);
			label.Text = "Press [PLATFORM] to go on";
			ReInput.StandIn.AddDefaultMap(0, ControllerType.Joystick, RewiredMapCategory.Menu, 0, true,
				new ElementAssignment(ControllerType.Joystick, ControllerElementType.Button, 0, AxisRange.Full, KeyCode.None, ModifierKeyFlags.None, RewiredAction.UI_Confirm, Pole.Positive, false));
			var guid = System.Guid.NewGuid();
			// The glyph switch depends on ControllerFocus, so its instance must exist before the
			// pad connects.
			Assert.NotNull(ControllerFocus.Instance);
			ReInput.StandIn.ConnectJoystick("Pad", guid, new string[0], new[] { "A" });
			// Storing the pad's assignment for its guid and saving the options turns the label's
			// glyph into the pad's A button.
			Options.InputSettings.ControllerAssignments[guid.ToString()] = new ControllerAssignment { ControllerName = "Pad", ControllerGuid = guid.ToString() };
			Options.Save();
			Assert.Equal("Press <b>A</b> to go on", label.GetComponent<TMPro.TMP_Text>().text);
		}
	}
}
