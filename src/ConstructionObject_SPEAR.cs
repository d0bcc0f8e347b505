/*
 * Throwable spear that impales targets and carries them until they are picked up. UseSecondary
 * drops the spear from the owner's hand, lines it up on the camera's aim ray and fires it with an
 * impulse. When it hits something, DamageObject tries StabObject first: a successful stab kills
 * the target, strips its rigidbody, pins it to _spearAttachingAnchor and listens for its pickup.
 * While a child is attached, the primary action collects it and the secondary throw is refused.
 * Save and Load keep the attached child either as an embedded prefab save or as a reference
 * resolved after zones load.
 */
using System.Collections.Generic;
using Prinelix;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

public class ConstructionObject_SPEAR : ProjectileObject, IChargeable
{
  [SerializeField]
  private Transform _spearAttachingAnchor;

  [SerializeField]
  private bool _canUseSecondary;
  [SerializeField]
  private bool _canSpearFish;

  [Header("Secondary Animations")]
  [SerializeField]
  private AnimationType _secondaryIdle;
  [SerializeField]
  private AnimationType _secondary;
  [SerializeField]
  private AnimationType _reloadAnimation;

  [SerializeField]
  private float _spearSpeed;

  /// <summary>
  /// The impaled instance. It is set only by a successful StabObject and cleared only in
  /// SpearedInstance_PickedUp.
  /// </summary>
  private Prinelix.ISpearedInstance _attachedChild;
  /// <summary>
  /// Starts true, and nothing here changes it, so Reloaded always reports true for the spear.
  /// </summary>
  private bool _reloaded = true;

  [SerializeField, HideInInspector]
  private BaseActionUnityEvent _charged;
  [SerializeField, HideInInspector]
  private BaseActionUnityEvent _usedSecondary;

  public bool CanUseSecondary
  {
    get => _canUseSecondary;
    set => _canUseSecondary = value;
  }
  public bool Reloaded => _reloaded;

  public AnimationType SecondaryIdle => _secondaryIdle;
  public AnimationType Secondary => _secondary;
  public AnimationType ReloadAnimation => _reloadAnimation;

  BaseActionUnityEvent IChargeable.Charged => _charged;
  BaseActionUnityEvent IChargeable.UsedSecondary => _usedSecondary;
  
  /// <summary>
  /// While something hangs on the spear, the primary action is used to collect it and returns
  /// false, so the base primary does not run.
  /// </summary>
  public override bool ValidatePrimary(IBase obj)
  {
    if (Prinelix.Utilities.BravaNia.IsValid(_attachedChild))
    {
      this.CollectAttached();
      return false;
    }
    return base.ValidatePrimary(obj);
  }

  public override void Use()
  {
    base.Use();
  }

  private void CollectAttached()
  {
    if (Prinelix.Utilities.BravaNia.IsValid(_attachedChild))
    {
      // Collects only if storage can take the child or the owner's hand is empty.
      if (Owner.Holder.Storage.CanPush(_attachedChild.PickupableObject) || Prinelix.Utilities.BravaNia.IsNullOrDestroyed(Owner.Holder.CurrentObject))
        Owner.Holder.Pickup(_attachedChild.PickupableObject, true);
    }
  }

  /// <summary>
  /// Throwing is allowed only with nothing attached. The obj argument is not read.
  /// </summary>
  public bool ValidateSecondary(IBase obj)
  {
    return Prinelix.Utilities.BravaNia.IsNullOrDestroyed(_attachedChild);
  }

  public void PreSecondary()
  {
    Prinelix.BaseActionUtilities.Populate(ActionEventData, this);
    _charged.Invoke(this, ActionEventData);
  }
  
  public void UseSecondary()
  {
    Prinelix.BaseActionUtilities.Populate(ActionEventData, this);
    // Overrides whatever Populate put in Position with the owner's position.
    ActionEventData.Position = Owner.transform.position;
    _usedSecondary.Invoke(this, ActionEventData);
    
    Prinelix.PrinelixRay ray = Owner.PlayerCamera.GetRay(7f);
    float d = Owner.PlayerSkills.HuntingMultiplier;
    // The hunting multiplier is read first, then the held object is dropped before the spear is
    // moved.
    Owner.Holder.DropCurrent();
    // Keeps the spear's current distance from the ray origin. For example, a spear 0.6 units from
    // the camera is moved to the origin, turned toward EndPoint, then pushed 0.6 units forward, so
    // it starts on the aim line at the same range.
    float distance = Vector3.Distance(transform.position, ray.OriginPoint);
    transform.transform.position = ray.OriginPoint;
    transform.transform.LookAt(ray.EndPoint);
    transform.transform.position += transform.transform.forward * distance;
    ProjectileMovement.enabled = true;
    ProjectileMovement.Fire();
    // Impulse is speed times multiplier along forward. For example, speed 20 and multiplier 1.5
    // give an impulse of 30.
    this.rigidbody.AddForce(this.transform.forward * this._spearSpeed * d, ForceMode.Impulse);
  }

  public void PostSecondary()
  {
  }

  /// <summary>
  /// The spear never accepts reload items. Reload and PostSecondary do nothing.
  /// </summary>
  public bool CanReloadWith(IPickupable pickupable)
  {
    return false;
  }

  public void Reload(IPickupable pickupable)
  {
  }

  /// <summary>
  /// Base damage runs only when the stab fails and the target has a Shootable component. Targets
  /// with neither take no damage.
  /// </summary>
  public override void DamageObject(IBase obj)
  {
    if (!this.StabObject(obj))
    {
      Shootable component = obj.transform.GetComponent<Shootable>();
      if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(component))
        base.DamageObject(obj);
    }

  }

  private bool StabObject(IBase obj)
  {
    ISpearable spearable = obj as ISpearable;
    // Refuses null or non-spearable targets, targets with CanSpear false, and fish when
    // _canSpearFish is off.
    if (Prinelix.Utilities.BravaNia.IsNullOrDestroyed(spearable)
        || !spearable.CanSpear 
        || (!this._canSpearFish && spearable.Type == Prinelix.InteractiveType.ANIMALS_FISH))
    {
      return false;
    }
    
    // The speared instance is created at the anchor's current position.
    Prinelix.ISpearedInstance spearedInstance = spearable.GetSpearedInstance(this._spearAttachingAnchor.position);
    if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(spearedInstance))
    {
      spearedInstance.Kill(this.OwnerId);
      Prinelix.IPhysical physicsObject = spearedInstance.PhysicsObject;
      if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(physicsObject as Prinelix.IDraggable))
        (physicsObject as Prinelix.IDraggable).CanDrag = false;
      // Removing the rigidbody stops physics from pulling the body off the anchor.
      // SpearedInstance_PickedUp later calls EnablePhysics.
      Prinelix.Utilities.BravaNia.Destroy(physicsObject.rigidbody);
      physicsObject.transform.CheckForProjectilesInChildren();
      // Detaches the body, then parents it to the anchor through TransformParent. CanParent false
      // keeps other code from reparenting it while it is impaled.
      physicsObject.transform.parent = (Transform) null;
      physicsObject.TransformParent = this._spearAttachingAnchor;
      physicsObject.Parent();
      physicsObject.CanParent = false;
      // Snaps the body onto the anchor point with the anchor's orientation.
      physicsObject.transform.localPosition = Vector3.zero;
      physicsObject.transform.localRotation = Quaternion.identity;
      spearedInstance.PickupableObject.PickedUp += new System.Action<Prinelix.IPickupable>(this.SpearedInstance_PickedUp);
      this._attachedChild = spearedInstance;
      return true;
    }
    return false;
  }
  
  private void SpearedInstance_PickedUp(Prinelix.IPickupable sender)
  {
    if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(_attachedChild))
    {
      _attachedChild.PhysicsObject.EnablePhysics();
      _attachedChild.PhysicsObject.CanParent = true;
      // Unsubscribing with a new delegate works because C# delegates compare equal by target and
      // method.
      _attachedChild.PickupableObject.PickedUp -= new System.Action<Prinelix.IPickupable>(this.SpearedInstance_PickedUp);
      _attachedChild = (Prinelix.ISpearedInstance) null;
    }
  }

  /// <summary>
  /// When the owner's storage holds the spear, the child is saved whole under AttachedChildData.
  /// Otherwise only its ReferenceId is saved under AttachedChild, to be found in the zones on load.
  /// </summary>
  public override JObject Save()
  {
    JObject save = base.Save();
    if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(this._attachedChild))
    {
      if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(Owner) && Owner.Holder.Storage.Has(this))
      {
        JObject child = Prinelix.Serialization.SavingUtilities.SavePrefabToJObject(_attachedChild.PickupableObject);
        save.AddField("AttachedChildData", child);
      }
      else
        save.AddField("AttachedChild", JSerializer.Serialize(this._attachedChild.PickupableObject.ReferenceId));
    }
    return save;
  }

  public override void Load(JObject data)
  {
    base.Load(data);
    JObject childData = data.GetField("AttachedChildData");
    // The embedded form is checked first. Its "prefab" field holds the id used to instantiate the
    // child before loading its data.
    if (childData != null)
    {
      string guid = childData.GetField("prefab").GetValue<string>();
      SaveablePrefab childObj = Prinelix.Serialization.Prefabs.CreatePrefabFromId(guid);
      if (childObj)
      {
        InteractiveObject child = childObj.GetComponent<InteractiveObject>();
        if (SavingUtilities.Load(child, childData))
        {
          // Re-stabbing reattaches the loaded child exactly as a live hit would.
          this.StabObject((IBase) child);
        }
        else
        {
          Debug.LogError((object) "InteractiveObject_SPEAR::Load:: Error loading manually saved child. Object has now been destroyed.");
          // A child that fails to load is destroyed rather than left loose in the scene.
          Prinelix.Utilities.BravaNia.Destroy(child.gameObject);
        }
      }
      else
        Debug.LogError((object) "InteractiveObject_SPEAR::Load:: Error creating manually saved child.");
    }
    else
    {
      JObject child = data.GetField("AttachedChild");
      if ((bool) child)
      {
        string childReferenceData = child.GetValue<string>();
        // The lookup is queued on the loader's deferred list and searches the loading zones by
        // reference id when that list runs.
        LevelLoader.CurrentLoader.DeferredLoading.Add((System.Action) (() =>
        {
          InteractiveObject obj = ZoneUtilities.FindObject<InteractiveObject>((IEnumerable<Zone>) LevelLoader.Instance.LoadingZones, childReferenceData);
          if (obj != (Object) null)
            this.StabObject((IBase) obj);
          else
            Debug.LogError((object) "InteractiveObject_SPEAR::Load:: Error finding child.");
        }));
      }
    }
  }
}
