/*
 * Lantern whose light, particles and renderer emission follow day and night through the Atmosphere
 * sunset event, and which the player can toggle by interacting with it or using it. It can also be
 * attached: Attach turns physics off, Detach turns it back on and fires Detached, and storing the
 * lantern detaches it first.
 */
using Prinelix.UI;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class InteractiveObject_LANTERN : InteractiveObject, IAttachable
	{
		[SerializeField]
		private Light _light;
		[SerializeField]
		private GameObject _particles;
		private MaterialPropertyBlock _propertyBlock;

		[Header("ATTACHING")]
		[SerializeField]
		private bool _canAttach;

		public bool CanAttach
		{
			get
			{
				return _canAttach;
			}

			set
			{
				_canAttach = value;
			}
		}

		[SerializeField]
		private Prinelix.StaticAttachingAnchor _attachingAnchor;
		public bool IsAttached { get; protected set; }

		public Prinelix.IAttachingAnchor AttachingAnchor
		{
			get
			{
				return _attachingAnchor;
			}
		}

		public override string GetInteractionDescription(int playerId, IBase obj)
		{
			return _light.enabled ? "ITEM_INTERACTION_DESCRIPTION_TURN_OFF" : "ITEM_INTERACTION_DESCRIPTION_TURN_ON";
		}

		protected virtual void OnDetached(Prinelix.IAttachable sender)
		{
			// Handlers are cleared after invoking, so each subscription fires at most once.
			Detached?.Invoke(sender);
			Detached = null;
		}

		public event Prinelix.AttachableEventHandler<Prinelix.IAttachable> Detached;

		protected override void Start()
		{
			base.Start();

			_light.enabled = !Singleton<Atmosphere>.Instance.DayTime;
			_particles.SetActive(!Singleton<Atmosphere>.Instance.DayTime);
			SetEmission();
			// The parameterless overload is subscribed, so sunset resets the lantern to the
			// day/night default and drops any manual toggle.
			Singleton<Atmosphere>.Instance.SunsetEvent += TriggerLight;

		}

		public override void OnDestroy()
		{
			// The Atmosphere singleton may already be gone during teardown, so it is checked
			// before unsubscribing.
			if (Singleton<Atmosphere>.Instance)
			{
				Singleton<Atmosphere>.Instance.SunsetEvent -= TriggerLight;
			}

			Detached = null;

			base.OnDestroy();
		}

		public override bool Store()
		{
			Detach();
			return base.Store();
		}

		public void Attach(IAttachingAnchor anchor)
		{
			// A repeated Attach does nothing while the lantern is already attached.
			if (!IsAttached)
			{
				IsAttached = true;

				DisablePhysics();
			}
		}

		public void Detach()
		{
			if (IsAttached)
			{
				IsAttached = false;
				EnablePhysics();
				OnDetached(this);
			}
		}

		public override bool Interact(IPlayer player)
		{
			TriggerLight(true);

			return base.Interact(player);
		}

		public override void Use()
		{
			base.Use();
			TriggerLight(true);
		}

		private void TriggerLight()
		{
			TriggerLight(false);
		}

		private void TriggerLight(bool manual)
		{
			if (manual)
			{
				_light.enabled = !_light.enabled;
				// Particles come on only at night and only if they were off: at night a toggle
				// flips them, and in daytime they are always switched off.
				_particles.SetActive(!Singleton<Atmosphere>.Instance.DayTime && !_particles.activeSelf);
			}
			else
			{
				_light.enabled = !Singleton<Atmosphere>.Instance.DayTime;
				_particles.SetActive(!Singleton<Atmosphere>.Instance.DayTime);
			}

			SetEmission();
		}

		private void SetEmission()
		{
			// The property block is created once and reused for every renderer and every call.
			if (_propertyBlock == null)
			{
				_propertyBlock = new MaterialPropertyBlock();
			}

			for (int i = 0; i < renderers.Length; ++i)
			{
				// Reading the renderer's current block first keeps its other properties when
				// _Multiplier is written.
				renderers[i].GetPropertyBlock(_propertyBlock);
				// Emission multiplier is 20 while lit and 0 while dark.
				_propertyBlock.SetFloat("_Multiplier", _light.enabled ? 20f : 0f);
				renderers[i].SetPropertyBlock(_propertyBlock);
			}
		}
	}
}
