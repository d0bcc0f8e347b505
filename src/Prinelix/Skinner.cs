/*
 * Offers a skinning action on skinnable objects and runs the timed skinning sequence. When the
 * Interacter asks for actions, the action is added only if the player holds or carries a refined
 * knife and the aimed object can be skinned. Skinning_GameAction checks that the hand storage has
 * room for the reward. It then starts a coroutine that locks input and camera, plays sound and
 * animation, and shows proxies. After that, Skin pushes rawhide and then meat into the player's
 * hand storage. _skinning keeps the action from being offered again while a sequence runs.
 */
using System.Collections.Generic;
using Prinelix.UI;
using Prinelix.Utilities;
using MEC;
using Rewired;
using UnityEngine;

namespace Prinelix
{
	public class Skinner : MonoBehaviour, Crafting.IGameInputHandler, INeedPlayerComponent
	{
		[SerializeField]
		private GameObject _bloodPrefab;
		[SerializeField]
		private Transform _bloodParent;
		[SerializeField]
		private InteractiveObject _rawhidePrefab;
		[SerializeField]
		private InteractiveObject _smallMeatPrefab;
		[SerializeField]
		private InteractiveObject _mediumMeatPrefab;
		[SerializeField]
		private InteractiveObject _largeMeatPrefab;

		[SerializeField]
		private AudioClip[] _skinLeatherAudioClips;
		[SerializeField]
		private AudioClip[] _skinCrabAudioClips;
		[SerializeField]
		private AudioClip[] _skinMeatAudioClips;
		[SerializeField]
		private AudioClip[] _successAudioClips;
		[SerializeField]
		private AudioClip[] _successAudioClipsFemale;
		[SerializeField]
		private AudioClip[] _failureAudioClips;

		[SerializeField]
		private Crafting.SceneGameAction _action;

		private IPlayer _player;
		private Crafting.IGameInputController _controller;

		private bool _skinning;
		/// <summary>
		/// Set to the current time in Initialize, so no success voice plays within the first 30
		/// seconds.
		/// </summary>
		private float _successAudioTimer;

		/// <summary>
		/// The tool is matched by crafting type equality, so both the attribute and the interactive
		/// type must match.
		/// </summary>
		private Crafting.CraftingType _toolRequired   =   new Crafting.CraftingType(AttributeType.Refined,
		                                                                            InteractiveType.TOOLS_KNIFE);

		IPlayer INeedPlayerComponent.Player { get { return _player; } }

		public void Initialize(Crafting.IGameInputController controller)
		{
			_controller                         =   controller;
			_controller.Interacter.RequestGameActions	+=  this.Interacter_RequestGameActions;

			_successAudioTimer                  =   Time.time;
		}
		public void SetPlayer(IPlayer player)
		{
			_player                             =   player;
		}
		void OnDestroy()
		{
			_controller.Interacter.RequestGameActions	-=  this.Interacter_RequestGameActions;
		}

		private void Interacter_RequestGameActions(Crafting.Interacter sender, IBase obj)
		{
			if (obj.IsNullOrDestroyed())
				return;

			if (_skinning)
				return;

			// A knife in the hand or in the inventory slot storage is enough.
			bool toolReq                        =   !_player.Holder.CurrentObject.IsNullOrDestroyed() &&
													_player.Holder.CurrentObject.CraftingType.Equals(_toolRequired);
			toolReq                             |=  ((IStorage<IPickupable>)_player.Inventory.GetSlotStorage()).Get<IPickupable>(_toolRequired) != null;
			if (toolReq)
			{
				// Looks up BaseObject on the hit GameObject; the cast gives null for objects that
				// cannot be skinned.
				ISkinnable skinnableObj         =   obj.gameObject.GetComponent<BaseObject>() as ISkinnable;
				if (!skinnableObj.IsNullOrDestroyed() &&
					skinnableObj.CanSkin)
				{
                    sender.AddGameAction(_action);
				}
			}
		}

		public void CheckInput() { }

		public void Skinning_GameAction(IBase obj)
		{
			ISkinnable skinnableObj             =   obj.gameObject.GetComponent<BaseObject>() as ISkinnable;
			if (!skinnableObj.IsNullOrDestroyed())
			{
				// Rawhide is the reward while leather remains, and the animal's meat size after
				// that. For example, with LeatherQuantity 2, Skinned 1 gives rawhide and Skinned 2
				// gives meat.
				var rewardType                  =   IsRawhideAvailable(skinnableObj) ? SkinningRewardType.Rawhide : skinnableObj.MeatType;
				// GetRewardPrefab returns null for an unlisted reward type.
				IPickupable rewardPrefab        =   (IPickupable) GetRewardPrefab(rewardType);

				// Room is checked before anything starts; if there is none, a four-second notice
				// naming the reward goes to this player.
				if (!_player.Holder.Storage.CanPush(rewardPrefab))
				{
					LocalizedNotification notification  =   new LocalizedNotification(new Notification());
					notification.Priority               =   NotificationPriority.Normal;
					notification.Duration               =   4.0f;
					notification.PlayerId               =   _player.Id;
					notification.MessageText.SetTerm("SKINNER_NTF_NO_ROOM_FOR_REWARD");
					notification.MessageText.SetArgs(rewardPrefab.DisplayName);
					notification.Raise();
					return;
				}

				Timing.RunCoroutine(Skinning_Sequence(skinnableObj));
			}
		}

		private IEnumerator<float> Skinning_Sequence(ISkinnable skinnable)
		{
			_skinning                           =   true;
			// Making this the current handler and turning off the input maps keeps other handlers
			// from acting during the sequence.
			_controller.CurrentHandler          =   this;
			_player.Input.SetAndCacheMapsEnabled(false);
			_player.PlayerCamera.Freeze(true);
			_player.PlayerUI.Refresh(RefreshUIMode.Clear);
			_player.Character.HideCurrentItem();

            Cursor.visible = false;

            // The knife proxy is shown wherever the real knife is, in hand or in inventory.
            GameObject knifeProxy               =
                _player.Holder.Proxies.GetProxy(new Crafting.CraftingType(AttributeType.Refined, InteractiveType.TOOLS_KNIFE));
            knifeProxy.SetActive(true);

            bool rawhideAvailable               =   IsRawhideAvailable(skinnable);

            AudioClip[] skinAudioClip;

            if (rawhideAvailable)
            {
                skinAudioClip = _skinLeatherAudioClips;
            }
            else// Meat
            {
                skinAudioClip = _skinMeatAudioClips;
            }
            // Crab sounds replace both the leather and the meat choice.
            if (skinnable.CraftingType.InteractiveType == InteractiveType.ANIMALS_CRAB)
            {
                skinAudioClip = _skinCrabAudioClips;
            }

            AudioManager.GetAudioPlayer().Play3D(skinAudioClip,
                                                                skinnable.transform.position,
                                                                AudioMixerChannel.FX,
                                                                AudioRollOffDistance.Far,
                                                                AudioPlayMode.Single);

			_player.Character.CrossFade("SKINNING_PRIMARY", 0.1f, 3, 0);
			_player.Character.CrossFade("SKINNING_PRIMARY", 0.1f, 7, 0);
			// Timeline: blood at 0.33 s, knife hidden at 3.0 s, and the reward proxy shown until
			// 4.2 s, when the reward is granted.
			yield return Timing.WaitForSeconds(0.33f);
			GameObject blood                    =   (GameObject)GameObject.Instantiate(_bloodPrefab);
			blood.transform.SetParent(_bloodParent, false);
			blood.transform.localPosition       =   Vector3.zero;

			yield return Timing.WaitForSeconds(2.67f);
			knifeProxy.SetActive(false);

            // The hand proxy only ever shows rawhide or the first meat proxy, whatever the actual
            // meat size is.
            InteractiveType rewardType          =   rawhideAvailable ? 
                                                        InteractiveType.CRAFTING_RAWHIDE:
                                                        InteractiveType.FOOD_MEAT;
			GameObject rewardProxy              =   _player.Holder.Proxies.GetProxy(new Crafting.CraftingType(AttributeType.None, rewardType));
			rewardProxy.SetActive(true);

			yield return Timing.WaitForSeconds(1.2f);
			rewardProxy.SetActive(false);
			// This sequence always passes true, so the failure branch of Skin is never taken from
			// here.
			Skin(skinnable, true);

			_player.Input.SetAndCacheMapsEnabled(true);
			_player.PlayerCamera.Freeze(false);
			_player.Character.ShowCurrentItem();

			_controller.CurrentHandler          =   null;
			// Reset raises LeaveObject and clears the current object, so listeners drop their
			// state and the object is entered again on the next hit.
			_controller.Raycaster.Reset();

			_skinning                           =   false;
		}

		/// <summary>
		/// Each success counts up Skinned. For example, with LeatherQuantity 1 and Quantity 2, the
		/// calls give leather, then meat, then meat, and the third sets Skinned to 3 and calls
		/// skinnable.Skin().
		/// </summary>
		private void Skin(ISkinnable skinnable, bool succeeded)
		{
			if (succeeded)
			{
				if (skinnable.Skinned < skinnable.LeatherQuantity)
				{
					CreateLeather(skinnable);
				}
				else
				{
					CreateMeat(skinnable);
				}
				skinnable.Skinned++;

				// Kill animal if succeeded all attempts at skinning.
				if (skinnable.Skinned >= skinnable.Quantity + skinnable.LeatherQuantity)
				{
                    skinnable.Skin();
				}
			}
			else
			{
				skinnable.FailedAttempts++;
				// The third failed attempt ends the animal even though it yields no reward.
				if (skinnable.FailedAttempts >= 3)
				{
					// Kill animal if failed all attempts.
					CreateScraps();
					skinnable.Skin();
				}
			}

            PlayAudio(succeeded);

		}

		private void PlayAudio(bool succeeded)
		{
            if (succeeded)
            {
                // Play an audible success "clink" sound.
                if (Time.time - _successAudioTimer > 30.0f) // Don't play too often.
                {
                    // A Gender of 0 selects the first clip set; any other value selects the female
                    // set.
                    AudioManager.GetAudioPlayer().Play3D(_player.Gender == 0 ? _successAudioClips : _successAudioClipsFemale,
                                                                        _player.transform.position,
                                                                        AudioMixerChannel.Voice,
                                                                        AudioRollOffDistance.Far,
                                                                        AudioPlayMode.Single);
                    _successAudioTimer = Time.time;
                }
            }
            else
            {
                // Play an audible failure "clunk" sound.
                AudioManager.GetAudioPlayer().Play3D(_failureAudioClips,
                                                                    _player.transform.position,
                                                                    AudioMixerChannel.Voice,
                                                                    AudioRollOffDistance.Far,
                                                                    AudioPlayMode.Single);
            }
		}

		private void CreateScraps()
		{
		}

		/// <summary>
		/// Always rawhide, whatever the animal.
		/// </summary>
		private void CreateLeather(ISkinnable skinnable)
		{
			InteractiveObject prefab    =	_rawhidePrefab;
			InteractiveObject intrObj   =	GameObject.Instantiate<InteractiveObject>(prefab);
			_player.Holder.Storage.Push(intrObj);
		}

		private void CreateMeat(ISkinnable skinnable)
		{
			// The prefab follows the meat size; provenance is set only when the instance is a food
			// object.
			InteractiveObject prefab    =   GetRewardPrefab(skinnable.MeatType);
			InteractiveObject intrObj   =   GameObject.Instantiate(prefab);
			MeatProvenance provenance   =   GetProvenance(skinnable.CraftingType.InteractiveType);

			InteractiveObject_FOOD food =   intrObj as InteractiveObject_FOOD;
            if (food != null)
			    food.Provenance             =   provenance;

			_player.Holder.Storage.Push(intrObj);
		}

		/// <summary>
		/// True while skins taken are fewer than the leather quantity. For example, with
		/// LeatherQuantity 2, it holds for Skinned 0 and 1.
		/// </summary>
		private bool IsRawhideAvailable(ISkinnable skinnable)
		{
			return (skinnable.LeatherQuantity > 0) && (skinnable.Skinned < skinnable.LeatherQuantity);
		}

		/// <summary>
		/// Unlisted reward types give null.
		/// </summary>
		private InteractiveObject GetRewardPrefab(SkinningRewardType rewardType)
		{
            switch (rewardType)
            {
                case SkinningRewardType.Small:
                    return _smallMeatPrefab;
                case SkinningRewardType.Medium:
                    return _mediumMeatPrefab;
                case SkinningRewardType.Large:
                    return _largeMeatPrefab;
                case SkinningRewardType.Rawhide:
                    return _rawhidePrefab;
                default:
                    return null;
            }
		}

		/// <summary>
		/// Fish, shark and stingray all map to Fish; any unlisted type maps to Other.
		/// </summary>
		private MeatProvenance GetProvenance(InteractiveType type)
		{
			switch (type)
			{
				case InteractiveType.ANIMALS_CRAB:
					return MeatProvenance.Crab;
				case InteractiveType.ANIMALS_BOAR:
					return MeatProvenance.Boar;
				case InteractiveType.ANIMALS_SNAKE:
					return MeatProvenance.Snake;
				case InteractiveType.ANIMALS_BAT:
					return MeatProvenance.Bat;
				case InteractiveType.ANIMALS_SEAGULL:
					return MeatProvenance.Seagull;
				case InteractiveType.ANIMALS_FISH:
				case InteractiveType.ANIMALS_SHARK:
				case InteractiveType.ANIMALS_STINGRAY:
					return MeatProvenance.Fish;
				default:
					return MeatProvenance.Other;
			}
		}
	}
}
