using System;
using Prinelix;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Obfuscated.Users;
using Prinelix.UI;
using UnityEngine;

/// <summary>
/// A fishing rod: the secondary action charges and casts its bobber, holding primary reels the
/// line in, and a fish that bites pulls line out until it tires, snaps the line or gets away.
/// </summary>
public class Interacting_FISHINGROD : ConstructionObject, IChargeable
{
  [SerializeField] private bool _canUseSecondary;

  [Header("SECONDARY ANIMATIONS")]
  [SerializeField]
  private AnimationType _secondaryIdle;
  [SerializeField]
  private AnimationType _secondary;
  [SerializeField]
  private AnimationType _reloadAnimation;

  [SerializeField]
  private Interacting_FISHING_BOBBER _bobber;
  /// <summary>
  /// The rod tip: the bobber rests here and the line is measured from here.
  /// </summary>
  [SerializeField]
  private Transform _bobberAnchor;
  [SerializeField]
  private FishingRodString _fishingRodString;
  [SerializeField]
  private float _castSpeed;
  [SerializeField]
  private float _reelSpeed;
  [SerializeField]
  private float _maxLineLength;
  /// <summary>
  /// A fish reeled this close to the tip is caught, and an empty bobber goes back on the rod.
  /// </summary>
  [SerializeField]
  private float _catchDistance;
  /// <summary>
  /// Seconds a fish must stay interested in the floating bobber before it bites.
  /// </summary>
  [SerializeField]
  private float _biteTime;
  /// <summary>
  /// Seconds of reeling against a pulling fish until the line snaps.
  /// </summary>
  [SerializeField]
  private float _snapTime;

  [SerializeField, HideInInspector]
  private BaseActionUnityEvent _charged;
  [SerializeField, HideInInspector]
  private BaseActionUnityEvent _usedSecondary;

  private bool _lineOut;
  private IFishable _fish;
  private float _fishEndurance;
  private float _biteTimer;
  private float _lineLength;

  public event Action LineSnapped;
  public event Action FishCaught;
  public event Action FishEscaped;
  public event Action BobberReset;

  public bool CanUseSecondary
  {
    get => _canUseSecondary;
    set => _canUseSecondary = value;
  }
  /// <summary>
  /// Ready to cast: a bobber sits on the rod.
  /// </summary>
  public bool Reloaded => _bobber != null && !_lineOut;

  public AnimationType SecondaryIdle => _secondaryIdle;
  public AnimationType Secondary => _secondary;
  public AnimationType ReloadAnimation => _reloadAnimation;

  public BaseActionUnityEvent Charged => _charged;
  public BaseActionUnityEvent UsedSecondary => _usedSecondary;

  /// <summary>
  /// True from the cast until the bobber reaches the water or the reel is used.
  /// </summary>
  public bool Casting { get; private set; }
  public bool ReelingIn { get; private set; }
  /// <summary>
  /// True while the line gets longer after the cast.
  /// </summary>
  public bool ReelingOut { get; private set; }
  public bool HasFish => _fish != null;
  public bool FishPulling { get; private set; }
  /// <summary>
  /// From 0 (slack) to 1, where the line snaps.
  /// </summary>
  public float LineTension { get; private set; }
  public float BobberMovingSpeed { get; private set; }

  public override void Hold(bool holding)
  {
    base.Hold(holding);
    // Putting the rod away winds the line in and lets any hooked fish go.
    if (!holding && _lineOut)
    {
      ReleaseFish();
      ResetBobber();
    }
  }

  public bool CanReloadWith(IPickupable pickupable)
  {
    return pickupable is Interacting_FISHING_BOBBER;
  }

  public void Reload(IPickupable pickupable)
  {
    // A given bobber is tied on as it is; with none given, one is taken from storage.
    Interacting_FISHING_BOBBER bobber = pickupable as Interacting_FISHING_BOBBER;
    if (bobber == null)
    {
      bobber = Owner.Holder.Storage.Get<Interacting_FISHING_BOBBER>();
      if (bobber == null)
      {
        return;
      }
      Owner.Holder.Storage.Pop(bobber);
    }

    _bobber = bobber;
    AttachBobber();
  }

  public bool ValidateSecondary(IBase obj)
  {
    if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(obj))
    {
      return CanReloadWith(obj as IPickupable);
    }

    return Reloaded;
  }

  public void PreSecondary()
  {
    if (_fishingRodString != null)
      _fishingRodString.Pullback();
    BaseActionUtilities.Populate(ActionEventData, this);
    _charged.Invoke(this, ActionEventData);
  }

  public void UseSecondary()
  {
    if (!Reloaded)
    {
      return;
    }

    _bobber.transform.SetParent(null, true);
    _bobber.EnablePhysics();
    _bobber.Bob(Owner.PlayerCamera.GetRay(5).Direction * _castSpeed);

    _lineOut = true;
    Casting = true;
    _lineLength = 0f;
    _biteTimer = 0f;

    if (_fishingRodString != null)
      _fishingRodString.Release();
    BaseActionUtilities.Populate(ActionEventData, this);
    _usedSecondary.Invoke(this, ActionEventData);
  }

  public void PostSecondary()
  {
    if (_fishingRodString != null)
      _fishingRodString.Pullback_Release();
  }

  private void Update()
  {
    if (!_lineOut)
    {
      return;
    }

    float deltaTime = Time.deltaTime;
    Vector3 previousPosition = _bobber.transform.position;
    bool reel = Owner.Input.GetButton(RewiredAction.Use_Item);

    if (Casting)
    {
      // The reel cuts a cast short, e.g. when the bobber lands on the shore.
      Casting = !reel && _bobber.transform.position.y > 0f;
    }

    if (!Casting)
    {
      ReelingIn = reel;

      if (_fish == null)
      {
        LineTension = 0f;
        FishPulling = false;
        if (ReelingIn)
        {
          MoveBobber(-_reelSpeed * deltaTime);
        }
        else
        {
          WaitForBite(deltaTime);
        }
      }
      else
      {
        Fight(deltaTime);
      }
    }

    if (!_lineOut)
    {
      return;
    }

    float lineLength = Vector3.Distance(_bobberAnchor.position, _bobber.transform.position);
    BobberMovingSpeed = deltaTime > 0f ? Vector3.Distance(previousPosition, _bobber.transform.position) / deltaTime : 0f;
    ReelingOut = !Casting && lineLength > _lineLength;
    _lineLength = lineLength;

    if (Casting)
    {
      return;
    }

    if (_fish != null)
    {
      if (LineTension >= 1f)
      {
        SnapLine();
      }
      else if (lineLength >= _maxLineLength)
      {
        EscapeFish();
      }
      else if (lineLength <= _catchDistance)
      {
        CatchFish();
      }
    }
    else if (ReelingIn && lineLength <= _catchDistance)
    {
      ResetBobber();
    }
  }

  private void WaitForBite(float deltaTime)
  {
    Vector3 bobberPosition = _bobber.transform.position;
    foreach (FishBase fish in FindObjectsOfType<FishBase>())
    {
      if (fish.FishingData.Size <= _bobber.BobberSize && fish.CheckPositionInInterestRadius(bobberPosition))
      {
        _biteTimer += deltaTime;
        if (_biteTimer >= _biteTime)
        {
          _biteTimer = 0f;
          _fish = fish;
          _fish.Hook(true);
          _fishEndurance = _fish.FishingData.Endurance;
        }
        return;
      }
    }

    _biteTimer = 0f;
  }

  private void Fight(float deltaTime)
  {
    // The fish pulls until its endurance runs out; then it can be reeled in.
    FishPulling = _fishEndurance > 0f;
    if (FishPulling)
    {
      _fishEndurance -= deltaTime;
    }

    // Reeling against a pulling fish builds tension; otherwise it eases off at the same rate.
    bool straining = ReelingIn && FishPulling;
    LineTension = Mathf.Clamp01(LineTension + (straining ? deltaTime : -deltaTime) / _snapTime);

    if (FishPulling && !ReelingIn)
    {
      MoveBobber(_fish.FishingData.Speed * deltaTime);
    }
    else if (ReelingIn && !FishPulling)
    {
      MoveBobber(-_reelSpeed * deltaTime);
    }
  }

  /// <summary>
  /// Moves the bobber along the line, away from the tip for a positive distance.
  /// </summary>
  private void MoveBobber(float distance)
  {
    Vector3 tip = _bobberAnchor.position;
    Vector3 bobberPosition = _bobber.transform.position;
    Vector3 direction = (bobberPosition - tip).normalized;
    float length = Mathf.Max(0f, Vector3.Distance(tip, bobberPosition) + distance);
    _bobber.transform.position = tip + direction * length;
  }

  private void CatchFish()
  {
    IFishable fish = _fish;
    _fish = null;
    fish.Catch();

    Interactive_FISH caught = Instantiate(fish.FishingData.FishPrefab);
    if (Owner.Holder.Storage.CanPush(caught))
    {
      Owner.Holder.Storage.Push(caught);
    }
    else
    {
      caught.transform.position = Owner.transform.position;
    }

    RaiseNotification("FISHING_ROD_NTF_CAUGHT_FISH_DESC", caught.DisplayName);
    EventManager.RaiseEvent(new ExperienceEvent(Owner.Id, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));
    EventManager.RaiseEvent(new AddStatsEvent(Owner.Id, new Stats
    {
      FishFished = 1
    }));

    FishCaught?.Invoke();
    ResetBobber();
  }

  private void EscapeFish()
  {
    // The fish runs out the whole line and gets away; the bobber stays out to be reeled in.
    ReleaseFish();
    RaiseNotification("FISHING_ROD_NTF_FISH_GOT_AWAY_DESC");
    FishEscaped?.Invoke();
  }

  private void SnapLine()
  {
    // The bobber is lost with the line; a new one is tied on from storage if there is one.
    ReleaseFish();
    _bobber.Destroy();
    _bobber = null;
    _lineOut = false;
    ResetLineState();
    RaiseNotification("FISHING_ROD_NTF_LINE_SNAPPED_DESC");
    LineSnapped?.Invoke();
    BobberReset?.Invoke();
    Reload(null);
  }

  private void ReleaseFish()
  {
    if (_fish != null)
    {
      _fish.Hook(false);
      _fish = null;
    }
    FishPulling = false;
    LineTension = 0f;
  }

  private void ResetBobber()
  {
    _lineOut = false;
    AttachBobber();
    ResetLineState();
    BobberReset?.Invoke();
  }

  private void ResetLineState()
  {
    Casting = false;
    ReelingIn = false;
    ReelingOut = false;
    BobberMovingSpeed = 0f;
    _lineLength = 0f;
  }

  private void AttachBobber()
  {
    _bobber.DisablePhysics();
    _bobber.transform.SetParent(_bobberAnchor, false);
    _bobber.transform.localPosition = Vector3.zero;
    _bobber.transform.localRotation = Quaternion.identity;
  }

  private void RaiseNotification(string term, params string[] args)
  {
    LocalizedNotification notification = new LocalizedNotification(new Notification());
    notification.Priority = NotificationPriority.Low;
    notification.Duration = 4f;
    notification.PlayerId = Owner.Id;
    notification.MessageText.SetTerm(term);
    notification.MessageText.SetArgs(args);
    notification.Raise();
  }
}
