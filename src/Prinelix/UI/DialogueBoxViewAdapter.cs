/*
 * Runs a dialogue box: callers set its input player, type, icon and buttons. Each button raises
 * Accept, Decline or Cancel, and Awake makes all three also call Destroy. Start announces the
 * dialogue as opened and registers with ControllerFocus. OnDestroy reverses both, removes the
 * back-button delegates and drops every subscriber. SetInput must come before Start, because Start
 * reads the player's id.
 */
using System;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Events;
using Prinelix.Language;
using Prinelix.UI;
using Prinelix.Utilities;
using Prinelix.Utilities.UGUI;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	using Player = Rewired.Player;
	public class DialogueBoxViewAdapter : ViewAdapterBase, IMenuPanel
	{
		public event EmptyEventHandler Accept;

		public event EmptyEventHandler Decline;

		public event EmptyEventHandler Cancel;

		[SerializeField]
		private TMPLabelButtonViewAdapter _dialogueButtonPrefab;

		[SerializeField]
		private GameObject _dialogueButtonContainer;

		public TMPLabelViewAdapter Title;

		public UImageViewAdapter TitleHeaderImage;

		public TMPLabelViewAdapter Message;

		public TMPInputFieldViewAdapter InputField;

		/// <summary>
		/// Buttons are kept in creation order: index 0 gets first focus, and indices 1 and 2 are
		/// what the back action clicks.
		/// </summary>
		private List<TMPLabelButtonViewAdapter> _buttons = new List<TMPLabelButtonViewAdapter>();

		/// <summary>
		/// Custom labels: Action1 raises Accept, Action2 raises Decline and Action3 raises Cancel.
		/// A null or empty label creates no button.
		/// </summary>
		public string Action1;

		public string Action2;

		public string Action3;

		private DialogueType _dialogueType;

		private DialogueButton _dialogueButtons;

		private Player _input;

		protected virtual void OnAccept(object sender)
		{
			if (this.Accept != null)
			{
				this.Accept();
			}
		}

		protected virtual void OnDecline(object sender)
		{
			if (this.Decline != null)
			{
				this.Decline();
			}
		}

		protected virtual void OnCancel(object sender)
		{
			if (this.Cancel != null)
			{
				this.Cancel();
			}
		}

		bool IMenuPanel.Active
		{
			get
			{
				return !base.gameObject.IsNullOrDestroyed();
			}
		}

		public void SelectFirstButton()
		{
			// With no joysticks and the input field shown, focus goes to the field. Otherwise it
			// goes to the first button, and with no buttons nothing is selected.
			if (!RewiredUtilities.HasJoysticks() && ((Component)(object)InputField).gameObject.activeSelf)
			{
				InputField.Select();
			}
			else if (this._buttons.Count > 0)
			{
				TMPLabelButtonViewAdapter firstButton = this._buttons[0];
				firstButton.Select();
			}
		}

		private void Awake()
		{
			// Added in Awake, so Destroy comes before any handler subscribed later in each event's
			// invocation list.
			Accept += Destroy;
			Decline += Destroy;
			Cancel += Destroy;
		}

		private void Start()
		{
			EventManager.RaiseEvent(new DialogueOpenedEvent(this._input.id, true));
			ControllerFocus instance = ControllerFocus.Instance;
			if ((object)instance != null)
			{
				instance.Subscribe(this);
			}
			this.SelectFirstButton();
		}

		private void OnDestroy()
		{
			EventManager.RaiseEvent(new DialogueOpenedEvent(this._input.id, false));
			ControllerFocus instance = ControllerFocus.Instance;
			if ((object)instance != null)
			{
				instance.Unsubscribe(this);
			}
			// The delegates are removed only if SetInput ever ran; after that the player and all
			// event subscribers are cleared.
			if (this._input != null)
			{
				this._input.RemoveInputEventDelegate(Rewired_BackButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, RewiredAction.UI_Cancel);
			}
			if (this._input != null)
			{
				this._input.RemoveInputEventDelegate(Rewired_BackButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, RewiredAction.UI_Escape);
			}
			this._input = null;
			this.Accept = null;
			this.Decline = null;
			this.Cancel = null;
		}

		public void Destroy()
		{
			BravaNia.Destroy<GameObject>(base.gameObject);
		}

		public void SetInput(Player input)
		{
			_input = input;
			_input.AddInputEventDelegate(Rewired_BackButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, RewiredAction.UI_Cancel);
			_input.AddInputEventDelegate(Rewired_BackButtonPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased, RewiredAction.UI_Escape);
		}

		public void SetType(DialogueType type)
		{
			this._dialogueType = type;
			// Only DialogueType.Input shows the field. Reselecting afterwards lets focus land on a
			// field that just appeared.
			bool flag = this._dialogueType == DialogueType.Input;
			((Component)(object)this.InputField).gameObject.SetActive(flag);
			this.SelectFirstButton();
		}

		public void SetIcon(DialogueIcon icon)
		{
			// Only Warning changes anything, turning the title and header image red; other icons
			// keep their colors.
			if (icon == DialogueIcon.Warning)
			{
				this.Title.Color = UGUIColor.TEXT_RED;
				this.TitleHeaderImage.Color = UGUIColor.TEXT_RED;
			}
		}

		public void SetButtons(DialogueButton buttons)
		{
			// Old buttons are removed first, so repeated calls replace the buttons rather than add
			// more. None returns before SetNavigation and leaves no buttons.
			this.DestroyButtons();
			this._dialogueButtons = buttons;
			switch (this._dialogueButtons)
			{
			case DialogueButton.Ok:
			{
				ILabelButtonViewAdapter okButton = this.CreateButton();
				okButton.Click += OnAccept;
				okButton.Text = "BUTTON_OK";
				break;
			}
			case DialogueButton.OkCancel:
			{
				ILabelButtonViewAdapter okButton = this.CreateButton();
				okButton.Click += OnAccept;
				okButton.Text = "BUTTON_OK";
				ILabelButtonViewAdapter cancelButton = this.CreateButton();
				cancelButton.Click += OnDecline;
				cancelButton.Text = "BUTTON_CANCEL";
				break;
			}
			case DialogueButton.YesNo:
			{
				ILabelButtonViewAdapter yesButton = this.CreateButton();
				yesButton.Click += OnAccept;
				yesButton.Text = "BUTTON_YES";
				ILabelButtonViewAdapter noButton = this.CreateButton();
				noButton.Click += OnDecline;
				noButton.Text = "BUTTON_NO";
				break;
			}
			case DialogueButton.YesNoCancel:
			{
				ILabelButtonViewAdapter yesButton = this.CreateButton();
				yesButton.Click += OnAccept;
				yesButton.Text = "BUTTON_YES";
				ILabelButtonViewAdapter noButton = this.CreateButton();
				noButton.Click += OnDecline;
				noButton.Text = "BUTTON_NO";
				ILabelButtonViewAdapter cancelButton = this.CreateButton();
				cancelButton.Click += OnCancel;
				cancelButton.Text = "BUTTON_CANCEL";
				break;
			}
			case DialogueButton.Custom:
			{
				// Buttons are created in Action1-to-Action3 order, so with Action1 empty,
				// Action2's button takes index 0.
				if (!string.IsNullOrEmpty(this.Action1))
				{
					ILabelButtonViewAdapter action1Button = this.CreateButton();
					action1Button.Click += OnAccept;
					action1Button.Text = this.Action1;
				}
				if (!string.IsNullOrEmpty(this.Action2))
				{
					ILabelButtonViewAdapter action2Button = this.CreateButton();
					action2Button.Click += OnDecline;
					action2Button.Text = this.Action2;
				}
				if (!string.IsNullOrEmpty(this.Action3))
				{
					ILabelButtonViewAdapter action3Button = this.CreateButton();
					action3Button.Click += OnCancel;
					action3Button.Text = this.Action3;
				}
				break;
			}
			case DialogueButton.None:
				return;
			}
			SetNavigation();
		}

		private void SetNavigation()
		{
			// Buttons are read from the container's hierarchy, not from _buttons. With the field
			// visible, the field's Down goes to the first button and each button's Up goes to the
			// field. Left and Right then link neighbours without wrapping: of three buttons, the
			// first has only Right and the last only Left.
			TMPLabelButtonViewAdapter[] buttonAdapters = ((Component)this._dialogueButtonContainer.transform).GetComponentsInChildren<TMPLabelButtonViewAdapter>();
			if (((Component)InputField).gameObject.activeSelf)
			{
				for (int i = 0; i < buttonAdapters.Length; i++)
				{
					TMPLabelButtonViewAdapter button = buttonAdapters[i];
					if (i == 0)
					{
						((Component)InputField).transform.SetNavigation(NavigationDirection.Down, ((Component)button).transform);
					}
					((Component)button).transform.SetNavigation(NavigationDirection.Up, ((Component)InputField).transform);
				}
			}
			int num = 0;
			while (num < buttonAdapters.Length)
			{
				TMPLabelButtonViewAdapter current = buttonAdapters[num];
				if (num - 1 >= 0)
				{
					TMPLabelButtonViewAdapter previous = buttonAdapters[num - 1];
					current.SetNavigation(NavigationDirection.Left, previous);
				}
				if (num + 1 < buttonAdapters.Length)
				{
					TMPLabelButtonViewAdapter next = buttonAdapters[num + 1];
					current.SetNavigation(NavigationDirection.Right, next);
				}
				num++;
			}
		}

		private ILabelButtonViewAdapter CreateButton()
		{
			// Passing false keeps the prefab's local transform under the container instead of its
			// world position.
			TMPLabelButtonViewAdapter button = UnityEngine.Object.Instantiate<TMPLabelButtonViewAdapter>(this._dialogueButtonPrefab);
			((Component)(object)button).transform.SetParent(this._dialogueButtonContainer.transform, false);
			_buttons.Add(button);
			return button;
		}

		private void DestroyButtons()
		{
			for (int i = 0; i < this._buttons.Count; i++)
			{
				TMPLabelButtonViewAdapter button = this._buttons[i];
				BravaNia.Destroy<GameObject>(((Component)button).gameObject);
			}
			// After each button's game object is passed to BravaNia.Destroy, the list is emptied
			// so the next layout starts again at index 0.
			this._buttons.Clear();
		}

		private void Rewired_BackButtonPressed(InputActionEventData data)
		{
			// OkCancel and YesNo click index 1, raising Decline. YesNoCancel and Custom click
			// index 2, raising Cancel, but only when a third button exists. Ok and None ignore the
			// back action.
			switch (this._dialogueButtons)
			{
			case DialogueButton.OkCancel:
			case DialogueButton.YesNo:
				this._buttons[1].PerformClick();
				break;
			case DialogueButton.YesNoCancel:
			case DialogueButton.Custom:
				if (this._buttons.Count > 2)
				{
					this._buttons[2].PerformClick();
				}
				break;
			}
		}
	}
}
