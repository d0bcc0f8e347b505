/*
 * Runs a squid boss whose idle intro swims to a clamped point offset from its spawn, after which
 * it circles its target and attacks through a separate tentacle component. The intro starts once,
 * through Setup_Intro, either when the closest player comes within EngagePlayerDistance or when
 * the squid is hit. Every hit also reaches the tentacle. Attacks use the base in-water attack when
 * the target is in water and a tentacle grab otherwise. The grab is gated by attack timer,
 * distance, angle and depth checks. Reset restores the pose captured after loading.
 */
using System.Collections;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

public class Boss_Squid : Piscus_Creature
{
    private bool _introSetup = false;
    [SerializeField] private Boss_Squid_Tentacle _tentacle;
    private Vector3 _goalStartPosition;
    private Quaternion _goalStartRotation;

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
    /// Every hit deals base damage, starts the intro if it has not started, and forwards to the
    /// tentacle's TakeDamage.
    /// </summary>
    public override void ApplyDamage(float damageTaken)
    {
        base.ApplyDamage(damageTaken);
        Setup_Intro();
        _tentacle.TakeDamage();
    }

    #region State Machine

    protected IEnumerator Idle_EnterState()
    {
        CurrentSpeed = 0;
        Animation.AnimatorController.SetFloat("Speed", 0);
        // Faces world up. Setup_Intro's offset uses this facing if nothing has rotated the squid
        // since.
        transform.LookAt(transform.position + Vector3.up);
        yield break;
    }

    protected void Idle_FixedUpdate()
    {
        SEARCH_FOR_PLAYER();
        if (!_introSetup)
        {
            float distanceFromPlayer = Vector3.Distance(CurrentTarget.transform.position, transform.position);
            if (distanceFromPlayer < EngagePlayerDistance)
            {
                Setup_Intro();
            }
        }
        else
        {
            UPDATE_MOVEMENT(false);
            // The intro ends once the squid is within 4 units of the point Setup_Intro chose.
            if (Vector3.Distance(MovementPosition, transform.position) < 4)
            {
                CurrentState = PiscusBehaviour.CircleTarget;
            }
        }
    }

    /// <summary>
    /// Guarded by _introSetup, so both the engagement check and ApplyDamage can call it. Only the
    /// first call picks a destination, sets MaxSpeed and calls OnAwakened.
    /// </summary>
    private void Setup_Intro()
    {
        if (!_introSetup)
        {
            _introSetup = true;
            // With forward still pointing up from Idle entry, this is 20 units above and 25 to the
            // side, before clamping.
            MovementPosition = transform.position + transform.forward * 20 + transform.right * 25;
            MovementPosition = ClampToBounds(MovementPosition, true, true);
            CurrentSpeed = MaxSpeed;
            OnAwakened();
        }
    }

    /// <summary>
    /// Empty override, so this step does nothing for the squid.
    /// </summary>
    protected override void Damage_Avoid()
    {
    }

    protected override void Attempt_Attacks()
    {
        if (CanAttack)
        {
            if (CurrentTarget.Movement.inWater)
            {
                Attempt_Attack_Player_InWater(false);
            }
            else
            {
                Attempt_Tentacle_GrabAttack();
            }
        }
    }

    /// <summary>
    /// A grab needs CheckAttackTimer to return false and a flat XZ distance from 5 to 40 units
    /// inclusive. The target must also be within 110 degrees of the squid's backward direction,
    /// with the squid at or above y = -5. Each grab then halves LastAttack.
    /// </summary>
    private void Attempt_Tentacle_GrabAttack()
    {
        if (CheckAttackTimer())
        {
            return;
        }

        Vector3 forwardToTargetPosFlat = new Vector3(CurrentTarget.transform.position.x, 0, CurrentTarget.transform.position.z);
        Vector3 creaturePosFlat = new Vector3(transform.position.x, 0, transform.position.z);
        float distToTarget = Vector3.Distance(forwardToTargetPosFlat, creaturePosFlat);

        if (distToTarget > 40)
        {
            return;
        }

        if (distToTarget < 5)
        {
            return;
        }

        // The angle is measured from -forward. A target straight behind gives 0 and passes, one to
        // the side gives 90 and passes, and one straight ahead gives 180 and is rejected.
        float angle = Vector3.Angle(-transform.forward, CurrentTarget.transform.position - transform.position);

        if (angle > 110)
        {
            return;
        }

        if (transform.position.y < -5)
        {
            return;
        }
        
        _tentacle.AttackTarget(CurrentTarget);
        LastAttack *= .5f;
    }

    /// <summary>
    /// Targets the platform the player stands on, provided it is at or below y = 5. The squid
    /// steers toward it while easing toward the surface. It attacks only when it is no more than 5
    /// units below the platform and no terrain blocks a sphere cast to it.
    /// </summary>
    private void Attempt_Tentacle_RaftAttack()
    {
        if (CurrentTarget == null)
        {
            return;
        }

        Transform target = CurrentTarget.Movement.activePlatform;
        if (target == null)
        {
            return;
        }

        if (target.transform.position.y > 5)
        {
            return;
        }

        //LockTarget
        Vector3 surfaceTargetPosition = transform.position + transform.forward * 20;
        // Clamps the platform's XZ with ClampPositionToCircle, using MaxCircleRadius and the XZ of
        // a point 20 units ahead. MovementPosition's height then eases toward -0.65 at a rate of 8
        // times the fixed step.
        Vector2 clampedPosition = ClampPositionToCircle(
            new Vector2(target.transform.position.x, target.transform.position.z),
            MaxCircleRadius,
            new Vector2(surfaceTargetPosition.x, surfaceTargetPosition.z));
        MovementPosition = new Vector3(clampedPosition.x, Mathf.Lerp(MovementPosition.y, -.65f, 8 * Prinelix.FixedTime.TimeStep(this)), clampedPosition.y);
        MovementPosition = ClampToBounds(MovementPosition, true, true);

        if (transform.position.y < target.position.y - 5)
        {
            return;
        }

        Vector3 ab = target.position - transform.position;
        // The cast covers the full distance to the platform, hits only the terrain layer and
        // ignores triggers.
        if (Physics.SphereCast(transform.position, AvoidanceRayWidth, ab, out RaycastHit hit, ab.magnitude, 1 << Layers.TERRAIN, QueryTriggerInteraction.Ignore) &&
            hit.collider)
        {
            return;
        }

        _tentacle.AttackTarget(CurrentTarget);
    }

    #endregion

    public void Reset()
    {
        _introSetup = false;
        transform.position = _goalStartPosition;
        transform.rotation = _goalStartRotation;
        CurrentTarget = null;
        CurrentState = PiscusBehaviour.Idle;
        transform.DestroyProjectilesInChildren();
    }
}
