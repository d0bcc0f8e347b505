/*
 * A bed that pauses the game and offers the interacting player a sleep, save or cancel dialogue.
 * Each choice first restores the time scale, input maps and cursor state captured when the
 * dialogue opened. Sleeping is refused underwater, when co-op players stand apart, within four
 * hours of the last sleep, or outside the night window. Otherwise a coroutine fades out, advances
 * game time to a random morning hour and fades back in. The static last-sleep time is saved and
 * loaded with the bed's drag and pickup flags.
 */
using System;
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using MEC;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class ConstructionObject_BED : ConstructionObject
	{
		private const float SLEEP_TIME = 9f;

		private const float MINIMUM_HOURS_BETWEEN_SLEEP = 4f;

		/// <summary>
		/// Shared by every bed instance; each bed's Start overwrites it and Load restores it from
		/// save data.
		/// </summary>
		private static DateTime _LastTimeSlept;

		private ICheckBounds _boundsChecker;

		private CursorLockMode _cursorLockMode;

		private bool _cursorVisible;

		/// <summary>
		/// True while Sleep_Sequence runs; it blocks new interactions and hides the interaction
		/// prompt.
		/// </summary>
		private bool _isSleeping;

		public override string GetInteractionDescription(int playerId, IBase obj)
		{
			if (_isSleeping)
			{
				return String.Empty;
			}
			// Uses the same height threshold as DoSleep's underwater check, so the prompt only
			// shows where the bed is not treated as underwater.
			if (transform.position.y > -0.5f)
			{
				return "ITEM_INTERACTION_DESCRIPTION_SLEEP_SAVE";
			}
			return string.Empty;
		}

		protected override void Start()
		{
			base.Start();
			ICheckBounds boundsChecker = Singleton<StrandedWorld>.Instance;
			_boundsChecker = boundsChecker ?? NullObject<NullCheckBounds>.Instance;
			// Backdates the last sleep by exactly the four-hour minimum, so GetHoursSince yields
			// 4, which passes the < 4 check and allows sleeping at once.
			_LastTimeSlept = GameTime.Now.RemoveHours(4f);
			// Beds that can be picked up start at LOD 1, and Hold switches them to LOD 0 while
			// carried.
			if (CanPickUp && LodGroup != null)
			{
				SetLOD(1);
			}
		}

		public override void Hold(bool holding)
		{
			base.Hold(holding);
			SetLOD(holding ? 0 : 1);
		}

		public override bool Interact(IPlayer player)
		{
			if (_isSleeping)
			{
				return false;
			}
			ShowDialogue(player);
			return true;
		}

		private void ShowDialogue(IPlayer player)
		{
			// Time scale 0 pauses the game under the dialogue; the cursor state is cached here so
			// HideDialogue can put it back.
			Time.timeScale = 0.0f;
			_cursorVisible = UnityEngine.Cursor.visible;
			_cursorLockMode = UnityEngine.Cursor.lockState;
			// Other players' maps are disabled and this player's default maps are swapped for
			// dialogue maps, so only the dialogue receives input until HideDialogue reverses both.
			RewiredUtilities.DisableMaps(RewiredUtilities.GetOtherPlayers(player.Input));
			RewiredUtilities.SetAndCacheMapsEnabled(player.Input, false, RewiredMapCategory.Default);
			RewiredUtilities.SetAndCacheMapsEnabled(player.Input, true, RewiredMapCategory.Dialogue);
			UnityEngine.Cursor.visible = true;
			UnityEngine.Cursor.lockState = CursorLockMode.Confined;
			var dialog = UI.DialogueBox.Show(player.Input, "BED_DB_SLEEP_TITLE", "BED_DB_SLEEP_SAVE_DESC", "BED_DB_BUTTON_SLEEP", "BED_DB_BUTTON_SAVE", "BED_DB_BUTTON_CANCEL", UI.DialogueIcon.None);
			// Accept sleeps, Decline saves and Cancel only closes; each handler calls HideDialogue
			// first.
			dialog.Accept += () => DoSleep(player);
			dialog.Decline += () => DoSave(player);
			dialog.Cancel += () => HideDialogue(player);
		}

		private void HideDialogue(IPlayer player)
		{
			Time.timeScale = 1f;
			RewiredUtilities.RestoreMapsEnabled(RewiredUtilities.GetOtherPlayers(player.Input));
			RewiredUtilities.SetAndCacheMapsEnabled(player.Input, false, RewiredMapCategory.Dialogue);
			RewiredUtilities.SetAndCacheMapsEnabled(player.Input, true, RewiredMapCategory.Default);
			UnityEngine.Cursor.visible = _cursorVisible;
			UnityEngine.Cursor.lockState = _cursorLockMode;
		}

		private void DoSave(IPlayer player)
		{
			HideDialogue(player);
			// Saving happens only inside the world bounds; Start falls back to a null-object
			// checker when no world singleton exists.
			if (_boundsChecker.InBounds(transform.position))
			{
				SaveManager.Save(Game.Mode);
				return;
			}
			var notification = new UI.LocalizedNotification(new UI.Notification());
			notification.Priority = UI.NotificationPriority.Immediate;
			notification.Duration = 4f;
			notification.PlayerId = player.Id;
			notification.MessageText.SetTerm("BED_NTF_CANT_SAVE_DESC");
			notification.Raise();
		}

		private void DoSleep(IPlayer player)
		{
			HideDialogue(player);
			// Below -0.5 on the y axis the bed counts as underwater, and only the underwater
			// notice is shown.
			if (transform.position.y > -0.5f)
			{
				if (!_isSleeping)
				{
					var notification = new UI.LocalizedNotification(new UI.Notification());
					notification.Priority = UI.NotificationPriority.Low;
					notification.Duration = 4f;
					notification.PlayerId = player.Id;
					if (Game.Mode == GameMode.Coop)
					{
						// In co-op every player must be within 3 units of the sleeper.
						foreach (IPlayer key in PlayerRegistry.AllPlayers)
						{
							float magnitude = (player.transform.position - key.transform.position).magnitude;
							if (magnitude > 3f)
							{
								notification.MessageText.SetTerm("BED_NTF_CANT_SLEEP_APART_DESC");
								notification.Raise();
								return;
							}
						}
					}
					// Checks run in order: the four-hour cooldown, then the night window of 18 and
					// above or 4 and below. For example, 21.5 or 3.0 starts sleeping, while 12.0
					// gets the night notice.
					if (GameTime.GetHoursSince(_LastTimeSlept) < 4f)
					{
						notification.MessageText.SetTerm("BED_NTF_CANT_SLEEP_DESC");
						notification.Raise();
					}
					else if (Singleton<GameTime>.Instance.MilitaryTime >= 18f || Singleton<GameTime>.Instance.MilitaryTime <= 4f)
					{
						// Runs after HideDialogue has set the time scale back to 1, which the
						// deltaTime-based fades in Sleep_Sequence depend on.
						Timing.RunCoroutine(Sleep_Sequence(player));
					}
					else
					{
						notification.MessageText.SetTerm("BED_NTF_CANT_SLEEP_NIGHT");
						notification.Raise();
					}
				}
			}
			else
			{
				var notification2 = new UI.LocalizedNotification(new UI.Notification());
				notification2.Priority = UI.NotificationPriority.Low;
				notification2.Duration = 4f;
				notification2.PlayerId = player.Id;
				notification2.MessageText.SetTerm("BED_NTF_CANT_SLEEP_UNDERWATER_DESC");
				notification2.Raise();
			}
		}

		private IEnumerator<float> Sleep_Sequence(IPlayer player)
		{
			RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, false, RewiredMapCategory.Default);
			_isSleeping = true;
			// Incremented here and decremented at the end of the sequence, which keeps the busy
			// counter balanced for this player.
			++player.Movement.IsBusy;
			Singleton<Prinelix.UI.Fader>.Instance.FadeOut(3f);
			float timer = 0f;
			while (timer < 3f)
			{
				timer += Time.deltaTime;
				// Volume drops by a third per second, reaching about 0 after 3 seconds; the
				// assignment after the loop sets it to exactly 0.
				AudioListener.volume -= 0.33333334f * Time.deltaTime;
				yield return 0f;
			}
			AudioListener.volume = 0f;
			// Before midnight, time is pushed up to 24; for example, 21.0 gets 3.0 added. At
			// exactly 18.0 this step is skipped, because this comparison is strict while DoSleep
			// accepts 18 with >=.
			if (Singleton<GameTime>.Instance.MilitaryTime > 18f)
			{
				float remainderDay = 24f - Singleton<GameTime>.Instance.MilitaryTime;
				CheckShelter(player);
				Singleton<GameTime>.Instance.MilitaryTime += remainderDay;
				yield return Timing.WaitForSeconds(0.5f);
			}
			// The wake hour is random between 4 and 7. For example, at 2.0 with a wake hour of
			// 5.5, 3.5 hours are added. If the time is already past the wake hour, nothing is
			// added.
			float _wakeUpTime = UnityEngine.Random.Range(4f, 7f);
			if (Singleton<GameTime>.Instance.MilitaryTime < _wakeUpTime)
			{
				float timeRemainder = _wakeUpTime - Singleton<GameTime>.Instance.MilitaryTime;
				CheckShelter(player);
				Singleton<GameTime>.Instance.MilitaryTime += timeRemainder;
			}
			yield return Timing.WaitForSeconds(1.5f);
			// Recorded after the time jump, so the four-hour cooldown counts from the wake-up
			// time.
			_LastTimeSlept = GameTime.Now;
			Singleton<Prinelix.UI.Fader>.Instance.FadeIn(3f);
			timer = 0f;
			while (timer < 3f)
			{
				timer += Time.deltaTime;
				AudioListener.volume += 0.33333334f * Time.deltaTime;
				yield return 0f;
			}
			AudioListener.volume = 1f;
			_isSleeping = false;
			--player.Movement.IsBusy;
			RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, true, RewiredMapCategory.Default);
		}

		/// <summary>
		/// Marks an existing sunburn effect as protected, but only when this bed's crafting type is
		/// the shelter bed.
		/// </summary>
		private void CheckShelter(IPlayer player)
		{
			Sunburn playerEffect = player.Statistics.GetPlayerEffect<Sunburn>();
			if (playerEffect != null && (CraftingType.InteractiveType == InteractiveType.CRAFTING_BED_SHELTER))
			{
				playerEffect.Protected = true;
			}
		}

		public override JObject Save()
		{
			JObject jObject = base.Save();
			// canDrag and canPickup are read back optionally in Load, so data without them keeps
			// the current flags.
			jObject.AddField("LastTimeSlept", JSerializer.Serialize(_LastTimeSlept));
			jObject.AddField("canDrag", JSerializer.Serialize(CanDrag));
			jObject.AddField("canPickup", JSerializer.Serialize(CanPickUp));
			return jObject;
		}

		public override void Load(JObject data)
		{
			base.Load(data);
			JObject field = data.GetField("LastTimeSlept");
			// Unlike the two flags below, LastTimeSlept is read without a null check.
			_LastTimeSlept = JSerializer.Deserialize<DateTime>(field);
			JObject field2 = data.GetField("canDrag");
			if (field2 != null)
			{
				CanDrag = field2.GetValue<bool>();
			}
			JObject field3 = data.GetField("canPickup");
			if (field3 != null)
			{
				CanPickUp = field3.GetValue<bool>();
			}
		}
	}
}
