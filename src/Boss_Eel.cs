/*
 * Drives an eel boss that, once level loading ends, waits in Idle pointed straight up until the
 * closest player comes within EngagePlayerDistance. Engaging fires the Attack trigger and
 * OnAwakened. After more than 2 units of fixed-step time since Idle entry, the eel rises at
 * MaxSpeed toward a clamped point 20 units overhead and hands over to CircleTarget once above y =
 * -5. The damage path, the Idle logic and Reset all read or write _introSetup.
 */
using System.Collections;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

public class Boss_Eel : Piscus_Creature
{
    /// <summary>
    /// Set by engagement or by the first hit. While it is false, ApplyDamage swallows the incoming
    /// hit.
    /// </summary>
    private bool _introSetup = false;
    private float _introSetupTimer = 0.0f;
    private Vector3 _goalStartPosition;
    private Quaternion _goalStartRotation;

    /// <summary>
    /// Setup waits until LevelLoader stops reporting a load, checking once per frame.
    /// </summary>
    IEnumerator Start()
    {
        while (LevelLoader.IsLoading())
        {
            yield return null;
        }

        PostAssetLoad();
    }

    private void PostAssetLoad()
    {
        CurrentState = PiscusBehaviour.Idle;
        // The biome is centred on the spawn point with size 100, and the spawn pose is kept for
        // Reset.
        BiomePosition = transform.position;
        BiomeSize = 100;
        _goalStartPosition = transform.position;
        _goalStartRotation = transform.rotation;
        SetDifficultyParams();
    }

    protected override void Initialize()
    {
    }

    protected override void SEARCH_FOR_PLAYER()
    {
        IPlayer player = PlayerUtilities.FindClosestPlayer(transform.position, Mathf.Infinity);
        CurrentTarget = player;
    }

    /// <summary>
    /// The first hit after _introSetup is cleared deals no damage and only starts the intro. Later
    /// hits go to the base class. A hit-started intro skips the Attack trigger and OnAwakened,
    /// because Idle_FixedUpdate runs those only when it sets the flag itself.
    /// </summary>
    public override void ApplyDamage(float damageTaken)
    {
        if (!_introSetup)
        {
            _introSetup = true;
        }
        else
        { 
            base.ApplyDamage(damageTaken);
        }
    }

    #region State Machine

    protected IEnumerator Idle_EnterState()
    {
        _introSetup = false;
        _introSetupTimer = 0;
        Animation.AnimatorController.SetFloat("Speed", 0);
        // Points forward straight up, so the 20-unit MovementPosition below lies directly overhead
        // before clamping.
        transform.LookAt(transform.position + Vector3.up * 10);
        MovementPosition = transform.position + transform.forward * 20;
        MovementPosition = ClampToBounds(MovementPosition, true, true);
        yield break;
    }

    protected void Idle_FixedUpdate()
    {
        SEARCH_FOR_PLAYER();
        // With no player found, the boss leaves Idle for Explore at once.
        if (CurrentTarget == null)
        {
            CurrentState = PiscusBehaviour.Explore;
            return;
        }

        float distanceFromPlayer = Vector3.Distance(CurrentTarget.transform.position, transform.position);
        if (!_introSetup)
        {
            if (distanceFromPlayer < EngagePlayerDistance)
            {
                _introSetup = true;
                Animation.AnimatorController.SetTrigger("Attack");
                OnAwakened();
            }
        }

        // The timer runs from Idle entry whether or not the intro has begun. A player who arrives
        // after 2 units of time therefore starts the rise on the same step.
        _introSetupTimer += Prinelix.FixedTime.TimeStep(this);
        if (_introSetup && _introSetupTimer > 2)
        {
            MovementPosition = transform.position + Vector3.up * 20;
            MovementPosition = ClampToBounds(MovementPosition, true, true);
            CurrentSpeed = MaxSpeed;
            UPDATE_MOVEMENT(false);
            // Leaving Idle depends on height, not on reaching MovementPosition. For example,
            // starting at y = -30 the eel keeps climbing until y passes -5.
            if (transform.position.y > -5)
            {
                CurrentState = PiscusBehaviour.CircleTarget;
            }
        }
    }

    /// <summary>
    /// Leaves the boss facing up with a clamped destination 20 units overhead, the same as on Idle
    /// entry.
    /// </summary>
    protected IEnumerator Idle_ExitState()
    {
        transform.LookAt(transform.position + Vector3.up * 10);
        MovementPosition = transform.position + transform.forward * 20;
        MovementPosition = ClampToBounds(MovementPosition, true, true);
        yield break;
    }

    #endregion

    public void Reset()
    {
        _introSetup = false;
        // Uses the pose captured in PostAssetLoad. Before that runs, these fields still hold their
        // default values.
        transform.position = _goalStartPosition;
        transform.rotation = _goalStartRotation;
        CurrentTarget = null;
        CurrentState = PiscusBehaviour.Idle;
        transform.DestroyProjectilesInChildren();
    }
}
