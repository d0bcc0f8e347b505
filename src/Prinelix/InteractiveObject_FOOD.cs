/*
 * Models a food item that holds servings and nutrients, spoils as game time passes, can sit
 * attached to an anchor, and feeds its owner when used. Awake derives per-serving calories and
 * hydration and starts the spoil clock. Use works out a vomit chance from cooking, smoking, poison
 * and spoilage, passes nutrients to Owner.Statistics.Eat, and then spends one serving. Attached
 * food never spoils, and detaching restarts the clock. Destroy first lets a Splitting component
 * replace the item with pieces. Save and Load persist servings, attachment, spoil state and
 * provenance, along with the data of any Cooking and Smoking components.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

using Prinelix;
using Prinelix.Serialization.Json;
using Prinelix.Events;
using Prinelix.Utilities;
using Prinelix.Utilities.Reflection;

namespace Prinelix {

public class InteractiveObject_FOOD : InteractiveObject, ISmokable, IAttachable, ISplittable {

	/// <summary>
	/// Number of days since TimePicked after which CheckSpoiled spoils the item. The comparison is
	/// strict, so exactly one day does not spoil it.
	/// </summary>
	protected const float DAYS_TO_SPOIL = 1;
	/// <summary>
	/// On load, a spoiled item older than this many days is destroyed once loading finishes, unless
	/// it is picked up by then.
	/// </summary>
	protected const float DAYS_TO_DESTROY = 3;

	[SerializeField]
	private int _calories;

    [SerializeField]
	private int _fibres;

    [SerializeField]
	private int _fats;

    [SerializeField]
	private int _proteins;

    [SerializeField]
	private int _hydration;

    [SerializeField]
	private int _servings;

    /// <summary>
    /// Awake overwrites this when calories and servings are both positive; otherwise the serialized
    /// value is kept.
    /// </summary>
    [SerializeField]
	private int _caloriesPerServe;

    [SerializeField]
	private int _fibresPerServe;

    [SerializeField]
	private int _fatPerServe;

    [SerializeField]
	private int _proteinPerServe;

    [SerializeField]
	private int _hydrationPerServe;

    [SerializeField]
	private bool _startWithEmptyServings;

    [SerializeField]
	private bool _destroyOnEmptyServings = true;

    [SerializeField]
	private float _vomitChance;

    [SerializeField]
	private DiarrhoeaType _diarrhoeaType;

    [SerializeField]
	private bool _isPoisonous;

    [Header("ATTACHING")]
    [SerializeField]
	private bool _isAttached;

	[SerializeField]
	private bool _canAttach;

    [SerializeField]
	private StaticAttachingAnchor _attachingAnchor;

    [SerializeField, PREFAB_PROCESSOR_GetComponent]
	private Cooking _cooking;

    [SerializeField, PREFAB_PROCESSOR_GetComponent]
	private Smoking _smoking;

    [SerializeField, PREFAB_PROCESSOR_GetComponent]
	private Splitting _splitting;

    [HideInInspector]
    public BaseActionUnityEvent Severed;

    [SerializeField]
	private bool _spoiled;

    [SerializeField]
	private bool _spoilable;

    [SerializeField]
	private MeatProvenance _provenance = MeatProvenance.UNSET;

    [SerializeField]
	private UnityEvent _onStored;

	protected bool _formatted;

	#region PROPERTIES

	public int Calories {

		get { return _calories; }
		set { _calories = value; }
	}

	public int Fibres {

		get { return _fibres; }
	}

	public int Fats {

		get { return _fats; }
	}

	public int Proteins {

		get { return _proteins; }
	}

	public int Hydration {

		get { return _hydration; }
		set { _hydration = value; }
	}

    public int Servings {
        get => _servings;
        set => _servings = value;
    }

    public int HydrationPerServe => _hydrationPerServe;

    public bool IsAttached {
        get => _isAttached;
        protected set => _isAttached = value;
    }

	public bool CanAttach {

		get { return _canAttach; }
		set { _canAttach = value; }
	}

	public IAttachingAnchor AttachingAnchor {

		get { return _attachingAnchor; }
	}

	public Cooking Cooking {

		get { return _cooking; }
	}

	public Smoking Smoking {

		get { return _smoking; }
	}

	Splitting ISplittable.Splitting {

		get { return _splitting; }
	}

	public bool Spoiled {

		get { return _spoiled; }
	}

	public bool Spoilable {

		get { return _spoilable; }
		set { _spoilable = value; }
	}

	/// <summary>
	/// Captured in Awake from the serialized servings, before any emptying, and used as the
	/// denominator of the health display.
	/// </summary>
	public int OriginalServings { get; private set; }

	public DateTime TimePicked { get; set; }

	public MeatProvenance Provenance {

		get { return _provenance; }
		// Unless the value is UNSET, rebuilds the display name from three description texts joined
		// by single spaces. Trim only removes the outer spaces, so an empty first or last text
		// leaves no stray space at the edges.
		set {

			_provenance = value;

			if (_provenance == MeatProvenance.UNSET) {

				return;
			}

			string interactiveTypeText = CraftingType.AttributeType.GetAttribute<DescriptionAttribute>().Text;
			string provenanceText = Provenance.GetAttribute<DescriptionAttribute>().Text;
			string craftingTypeInteractiveTypeText = CraftingType.InteractiveType.GetAttribute<DescriptionAttribute>().Text;

			var result = string.Format("{0} {1} {2}", interactiveTypeText, provenanceText, craftingTypeInteractiveTypeText).Trim();
			SetNewDisplayName(result);
		}
	}

	public UnityEvent OnStored => _onStored;

	#endregion

	#region ATTACHABLE

	public event AttachableEventHandler<IAttachable> Detached;

	/// <summary>
	/// Every handler is cleared after it is invoked, so each subscriber is notified at most once
	/// and must subscribe again after a new attach.
	/// </summary>
	protected virtual void OnDetached(IAttachable sender) {

		if (Detached != null) {
			Detached(sender);
		}

		Detached = null;
	}

	#endregion

	// --------------------------------------------------

	#region INTERACTIVE

	/// <summary>
	/// Called when the object is loaded in the scene.
	/// </summary>
	protected override void Awake() {

		base.Awake();

		// Recorded before _startWithEmptyServings zeroes the count, so an item that starts empty
		// still shows its full serving count as its range.
		OriginalServings = _servings;

		if (_calories > 0 && _servings > 0) {

			// Integer division drops the remainder; for example, 250 calories over 3 servings
			// gives 83 per serve.
			_caloriesPerServe = _calories / _servings;
		}

		if (_hydration > 0 && _servings > 0) {

			_hydrationPerServe = _hydration / _servings;
		}

		if (_startWithEmptyServings) {

			_servings = 0;
		}

		// Starts the spoil clock at spawn.
		TimePicked = GameTime.Now;
	}

	private void Selecting_Selected() {

		CheckDisplayName();
	}

	/// <summary>
	/// Called to allow object to respond to player holding the object.
	/// </summary>
	/// <param name="holding">Holding.</param>
	public override void Hold(bool holding) {

		// Spoilage is checked only when the item is picked up, not when it is released.
		if (holding) {

			CheckSpoiled();
		}

		base.Hold(holding);
	}

	/// <summary>
	/// Called when the player interacts with the object.
	/// </summary>
	/// <param name="player">Player.</param>
	public override bool Interact(IPlayer player) {

		// Only attached food is picked up by interacting. The method returns false for loose food
		// or when Pickup fails.
		if (_isAttached && player.Holder.Pickup(this)) {

			return true;
		}

		return false;
	}

	/// <summary>
	/// The EMPTY prefix, at priority -2, is added only to items that survive emptying and are still
	/// usable. It is removed again once servings are above zero.
	/// </summary>
	private void CheckDisplayName() {

		CheckSpoiled();

		if (Servings > 0) {

			DisplayNamePrefixes.Remove("ITEM_DISPLAY_NAME_PREFIX_EMPTY");
		} else if (!_destroyOnEmptyServings && CanUse) {

			DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_EMPTY", -2);
		}
	}

	/// <summary>
	/// Spoiling is one-way and is skipped while the item is attached. Because Detach resets
	/// TimePicked, time spent attached never counts toward spoiling.
	/// </summary>
	protected void CheckSpoiled() {

		// detach - pause spoil counter
		if (_isAttached == false && _spoilable && _spoiled == false) {

			// check spoiled
			float daysSinceTimePicked = GameTime.GetDaysSince(TimePicked);

			if (daysSinceTimePicked > DAYS_TO_SPOIL) {

				Spoil();
			}
		}
	}

	/// <summary>
	/// The prefix, the cooking spoil and the particle happen only on the first call; later calls
	/// change nothing.
	/// </summary>
	public void Spoil() {

		if (_spoiled == false) {

			DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_SPOILED", 0);

			if (_cooking != null) {

				_cooking.SpoilManual();
			}

			ParticleManager.CreateParticle(Singleton<ParticleManager>.Instance.PARTICLE_FOOD_SPOIL, transform);
		}

		_spoiled = true;
	}

	/// <summary>
	/// Aloe ignores servings and is valid only while the owner has a Sunburn effect. Its exposure
	/// is reset here during validation, before the base check decides. Other food needs a serving
	/// left and an owner that can eat.
	/// </summary>
	public override bool ValidatePrimary(IBase obj) {

		if (CraftingType.InteractiveType == InteractiveType.MEDICAL_ALOE) {

			var sunburn = Owner.Statistics.GetPlayerEffect<Sunburn>();

			if (sunburn != null) {

				sunburn.ResetExposure();
				return base.ValidatePrimary(obj);
			}
		}
		else if (_servings > 0 && Owner.Statistics.CanEat) {

			return base.ValidatePrimary(obj);
		}

		return false;
	}

	/// <summary>
	/// The vomit chance is decided in order, each step overriding the one before: the serialized
	/// chance, then cooking progress if a Cooking component exists, then zero if smoked, then 100
	/// if poisonous or spoiled.
	/// </summary>
	public override void Use() {

		if (_servings > 0) {

			CheckSpoiled();

			float vomitChance = _vomitChance;

			if (_cooking != null) {

				vomitChance = Cooking.GetCookingProgress();
			}

			if (_smoking != null && _smoking.IsSmoked) {

				vomitChance = 0;
			}

			if (_isPoisonous || _spoiled) {

				vomitChance = 100;
			}

			if (_isPoisonous) {

				Owner.Statistics.ApplyStatusEffect(StatusEffect.POISON);
			}

			bool causeDiarrhoea = false;

			if (_diarrhoeaType != DiarrhoeaType.None) {

				// Only the Raw type causes diarrhoea, and only when there is no Cooking component
				// or the food is uncooked.
				causeDiarrhoea = _diarrhoeaType == DiarrhoeaType.Raw && (Cooking == null || Cooking.IsCooked == false);
			}

			// Calories and hydration are passed per serve, while fibres, fats and proteins are
			// passed as their full values on every serving. Negative values are clamped to zero.
			Owner.Statistics.Eat(CraftingType.InteractiveType,
				Provenance,
								 Mathf.Max(0, _caloriesPerServe),
								 Mathf.Max(0, _fibres),
								 Mathf.Max(0, _fats),
								 Mathf.Max(0, _proteins),
								 Mathf.Max(0, _hydrationPerServe),
								 vomitChance,
								 causeDiarrhoea);

			base.Use();

			// At zero servings, an item set to destroy is released and destroyed by its owner.
			// Otherwise it stays, and CheckDisplayName marks it empty.
			_servings--;

			if (_servings == 0 && _destroyOnEmptyServings) {

				Owner.Holder.ReleaseAndDestroy(this);
			}
		}
	}

	public virtual void Kill() {

		TimePicked = GameTime.Now;
	}

	/// <summary>
	/// Detaches first, which fires Detached and Severed if the item was attached, and then raises
	/// OnStored before the base store.
	/// </summary>
	public override bool Store() {

		Detach();

		OnStored?.Invoke();

		return base.Store();
	}

	#endregion

	#region ATTACHABLE

	/// <summary>
	/// Takes effect only when the item is not already attached. It turns off physics and dragging;
	/// the anchor argument is not read here.
	/// </summary>
	public virtual void Attach(IAttachingAnchor anchor) {

		if (_isAttached == false) {

			_isAttached = true;
			DisablePhysics();

			// so it can't be picked up
			CanDrag = false;
		}
	}

	/// <summary>
	/// Physics is not re-enabled here; DetachFromImpact adds that. Resetting TimePicked restarts
	/// the spoil clock from the moment of detaching.
	/// </summary>
	public virtual void Detach() {

		if (_isAttached) {

			_isAttached = false;

			OnDetached(this);

			BaseActionUtilities.Populate(ActionEventData, this);
			Severed?.Invoke(this, ActionEventData);

			// detached so it can be picked up
			CanDrag = true;

			TimePicked = GameTime.Now;
		}
	}

	public void DetachFromImpact() {

		Detach();
		EnablePhysics();
	}

	#endregion

	/// <summary>
	/// Damages the object, or detaches it when attached.
	/// </summary>
	/// <param name="damage">Damage.</param>
	/// <param name="damager">Damager.</param>
	public override void Damage(float damage, IBase damager) {

		// An attached item takes no damage; the hit only knocks it loose and re-enables its
		// physics.
		if (IsAttached) {

			DetachFromImpact();
		} else {

			base.Damage(damage, damager);
		}
	}

	/// <summary>
	/// Called when object is destroyed (any method - interactive, pickup).
	/// </summary>
	public override void Destroy() {

		// When Split succeeds, the pieces replace this object and Split destroys its gameObject,
		// so the base destroy is skipped. Split returns false in Force mode or after a split has
		// already happened.
		if (_splitting != null && _splitting.Split()) {

			return;
		}

		base.Destroy();
	}

	public override void OnDestroy() {

		// Drops every handler so subscribers are not held after destruction.
		Detached = null;

		base.OnDestroy();
	}

	#region SELECTABLE

	/// <summary>
	/// Gets the name used to display food.
	/// </summary>
	/// <returns>The display name.</returns>
	public override string GetDisplayName() {

		CheckDisplayName();

		return base.GetDisplayName();
	}

	#endregion

	#region HEALTH

	/// <summary>
	/// Gets the health term.
	/// </summary>
	/// <returns>The health term.</returns>
	public override string GetHealthTerm() {

		return CanUse ? "ITEM_DISPLAY_HEALTH_SERVINGS_LABEL" : string.Empty;
	}

	/// <summary>
	/// Gets the health units.
	/// </summary>
	/// <returns>The health units.</returns>
	public override float GetHealthUnits() {

		// For example, 2 of 4 servings gives 0.5. The clamp caps the result at 1 when servings
		// exceed the original count.
		return _servings == 0 ? 0 : Mathf.Clamp01((float)_servings / OriginalServings);
	}

	/// <summary>
	/// Gets the health range.
	/// </summary>
	/// <returns>The health range.</returns>
	public override float GetHealthRange() {

		return OriginalServings;
	}

	#endregion

	#region SAVEABLE

	/// <summary>
	/// Save instance data.
	/// </summary>
	public override JObject Save() {

		// The field names written here must match the ones Load reads.
		var data = base.Save();

		data.AddField("servings", JSerializer.Serialize(_servings));
		data.AddField("isAttached", JSerializer.Serialize(_isAttached));

		data.AddField("TimePicked", JSerializer.Serialize(TimePicked));
		data.AddField("Spoilable", JSerializer.Serialize(_spoilable));
		data.AddField("Spoiled", JSerializer.Serialize(_spoiled));
		data.AddField("Provenance", JSerializer.Serialize(Provenance));

		if (_cooking != null) {

			var cookingData = _cooking.Save();
			data.AddField("Cooking", cookingData);
		}

		if (_smoking != null) {

			var smokingata = _smoking.Save();
			data.AddField("Smoking", smokingata);
		}

		return data;
	}

	/// <summary>
	/// Load the specified data.
	/// </summary>
	/// <param name="data">Data.</param>
	public override void Load(JObject data) {

		// Attachment, spoilability and TimePicked are restored and checked before base.Load;
		// servings, spoil state and provenance are applied after it.
		bool isAttached = data.GetField("isAttached").GetValue<bool>();

		if (isAttached) {

			// The anchor is rebuilt at the object's current pose, as no anchor is saved.
			Attach(new StaticAttachingAnchor(transform.position, transform.rotation));
		}

		var spoilable = data.GetField("Spoilable");
		_spoilable = spoilable.GetValue<bool>();

		var timePickedData = data.GetField("TimePicked");
		TimePicked = timePickedData.Deserialize<DateTime>();

		CheckSpoiled();

		if (_spoiled && GameTime.GetDaysSince(TimePicked) > DAYS_TO_DESTROY) {

			// The destroy is deferred to PostLoading so the picked-up state is known by the time
			// it is checked.
			LevelLoader.CurrentLoader.PostLoading.Add(() => {
				if (IsPickedUp == false) {

					BravaNia.Destroy(gameObject);
				}
			});
		}

		base.Load(data);

		var servings = data.GetField("servings").GetValue<int>();

		// Overrides whatever servings base.Load or Awake left in place.
		_servings = servings;

		var spoiled = data.GetField("Spoiled");
		bool valueSpoiled = spoiled.GetValue<bool>();

		if (valueSpoiled) {

			// Spoil does its effects only if CheckSpoiled above has not already spoiled the item.
			Spoil();
		}

		var provanance = data.GetField("Provenance");

		// Provenance is optional in the data; assigning it through the setter also rebuilds the
		// display name.
		if (provanance != null) {

			Provenance = provanance.Deserialize<MeatProvenance>();
		}

		// A green coconut is always made usable with exactly one serving, whatever was saved.
		if (CraftingType.InteractiveType == InteractiveType.FOOD_COCONUT_GREEN) {

			CanUse = true;
			_servings = 1;
		}

		// When a Cooking or Smoking component exists, its field is expected to be present in the
		// data.
		if (_cooking != null) {

			var cookingData = data.GetField("Cooking");
			_cooking.Load(cookingData);
		}

		if (_smoking != null) {

			var smokingData = data.GetField("Smoking");
			_smoking.Load(smokingData);
		}
	}

	#endregion

	/// <summary>
	/// None never causes diarrhoea; Raw causes it only when the food is not cooked.
	/// </summary>
	private enum DiarrhoeaType {

		None,
		Raw
	}
}
}
