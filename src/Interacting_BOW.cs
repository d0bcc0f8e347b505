/*
 * Bow that shows a loaded arrow and fires real arrows taken from the owner's storage. Reload
 * copies an arrow's look onto _arrowProxy and marks the bow loaded. PreSecondary draws the string
 * and raises the charged event. UseSecondary pops a matching arrow, launches it along the camera
 * ray, hides the proxy and clears the loaded state. PostSecondary plays the pullback-release
 * animation. Putting the bow away hides the proxy and unloads it.
 */
using Prinelix;
using Prinelix.Crafting;
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;

public class Interacting_BOW : ConstructionObject, IChargeable
{
  [SerializeField] private bool _canUseSecondary;
  /// <summary>
  /// Starts false. It turns true in Reload and false on firing or when the bow is put away.
  /// </summary>
  private bool _reloaded;

  [Header("SECONDARY ANIMATIONS")]
  [SerializeField]
  private AnimationType _secondaryIdle;
  [SerializeField]
  private AnimationType _secondary;
  [SerializeField]
  private AnimationType _reloadAnimation;
  
  [SerializeField]
  private Prinelix.Crafting.Interacting_ARROW _arrowPrefab;
  [SerializeField]
  private float _arrowSpeed;
  [SerializeField]
  private BaseObjectProxy _arrowProxy;
  [SerializeField]
  private BowString _bowString;
  
  [SerializeField, HideInInspector]
  private BaseActionUnityEvent _charged;
  [SerializeField, HideInInspector]
  private BaseActionUnityEvent _usedSecondary;
  [SerializeField, HideInInspector]
  private UnityEvent _onReload;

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

  public override void Hold(bool holding)
  {
    base.Hold(holding);
    // Unholding drops the loaded state, so the bow must be reloaded after it is taken out again.
    if (!holding)
    {
      _arrowProxy.gameObject.SetActive(false);
      _reloaded = false;
    }
    if (_bowString != null)
      _bowString.enabled = holding;
  }

  public bool CanReloadWith(IPickupable pickupable)
  {
    // Arrows match by the interactive type of their crafting type, not by object identity.
    return pickupable.CraftingType.InteractiveType == _arrowPrefab.CraftingType.InteractiveType;
  }

  /// <summary>
  /// A non-null pickupable must be a matching arrow. A null one loads the first matching arrow in
  /// storage. Either way only its look is copied, and nothing is removed from storage until firing.
  /// </summary>
  public void Reload(IPickupable pickupable)
  {
    if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(pickupable))
    {
      Prinelix.Crafting.Interacting_ARROW arrow = pickupable as Prinelix.Crafting.Interacting_ARROW;
      if (arrow != null && CanReloadWith(arrow))
      {
        CreateArrowProxy(arrow);
        _reloaded = true;
        _onReload?.Invoke();
      }
    }
    else
    {
      Prinelix.Crafting.Interacting_ARROW newArrow = Owner.Holder.Storage.Get<Prinelix.Crafting.Interacting_ARROW>(_arrowPrefab.CraftingType);
      if (newArrow != null)
      {
        CreateArrowProxy(newArrow);
        _reloaded = true;
        _onReload?.Invoke();
      }
    }
  }

  /// <summary>
  /// Runs the same checks as Reload but has no side effects.
  /// </summary>
  public bool ValidateSecondary(IBase obj)
  {
    if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(obj))
    {
      Prinelix.Crafting.Interacting_ARROW arrow = obj as Prinelix.Crafting.Interacting_ARROW;
      if (arrow != null && CanReloadWith(arrow))
        return true;
    }
    else
    {
      Prinelix.Crafting.Interacting_ARROW newArrow = Owner.Holder.Storage.Get<Prinelix.Crafting.Interacting_ARROW>(_arrowPrefab.CraftingType);
      if (newArrow != null)
        return true;
    }
    return false;
  }

  public void PreSecondary()
  {
    if (_bowString != null)
      _bowString.Pullback();
    Prinelix.BaseActionUtilities.Populate(ActionEventData, this);
    _charged.Invoke(this, ActionEventData);
  }
  
  public void UseSecondary()
  {
    // The arrow is fetched from storage again at fire time. If none is left, nothing is fired, no
    // event is raised and the proxy stays visible.
    Prinelix.Crafting.Interacting_ARROW arrow = Owner.Holder.Storage.Get<Prinelix.Crafting.Interacting_ARROW>(_arrowPrefab.CraftingType);
    if (arrow != null)
    {
      Owner.Holder.Storage.Pop(arrow);
      Prinelix.PrinelixRay ray = Owner.PlayerCamera.GetRay(5);
      // Distance is measured from the proxy, so the arrow starts on the aim line at the proxy's
      // range from the camera.
      float distance = Vector3.Distance(_arrowProxy.transform.position, ray.OriginPoint);
      arrow.transform.position = ray.OriginPoint;
      arrow.transform.LookAt(ray.EndPoint);
      arrow.transform.position += arrow.transform.forward * distance;
      // Keeps the new arrow from colliding with the bow's own collider.
      Physics.IgnoreCollision(arrow.GetComponent<Collider>(), this.GetComponent<Collider>());
      arrow.ProjectileMovement.enabled = true;
      arrow.ProjectileMovement.Fire();
      // The character's velocity is added to the impulse. For example, moving (0,0,3) with speed
      // 30 and multiplier 1 gives forward*30 plus (0,0,3).
      arrow.rigidbody.AddForce(Owner.Movement.CharacterController.velocity + arrow.transform.forward * _arrowSpeed * Owner.PlayerSkills.HuntingMultiplier, ForceMode.Impulse);
      _arrowProxy.gameObject.SetActive(false);
      _reloaded = false;
      if (_bowString)
        _bowString.Release();
      Prinelix.BaseActionUtilities.Populate(ActionEventData, this);
      _usedSecondary.Invoke(this, ActionEventData);
    }
  }
  
  public void PostSecondary()
  {
    if (_bowString != null)
      _bowString.Pullback_Release();
  }

  private void CreateArrowProxy(Prinelix.Crafting.Interacting_ARROW arrow)
  {
    // Shared mesh and material let the proxy look like the arrow without creating new instances.
    _arrowProxy.MeshFilter.sharedMesh = arrow.Proxy.MeshFilter.sharedMesh;
    _arrowProxy.MeshRenderer.sharedMaterial = arrow.Proxy.MeshRenderer.sharedMaterial;
    _arrowProxy.gameObject.SetActive(true);
  }
}
