/*
 * Controls a shark boss that, after level loading, idles motionless at its spawn pose with an
 * optional blood particle playing. The intro starts when the closest player enters
 * EngagePlayerDistance or when the shark takes any damage. It stops the particle and dives at
 * MinSpeed toward a clamped point 20 units ahead and 10 down, switching to CircleTarget once below
 * y = -2. Reset restores the pose captured after loading and returns to Idle.
 */
using System.Collections;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

public class Boss_Shark : Piscus_Creature
{
    private bool _introSetup = false;
    [SerializeField] private ParticleSystem _IntroBloodParticle;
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
    /// Damage always reaches the base class first, and the hit then also starts the intro.
    /// </summary>
    public override void ApplyDamage(float damageTaken)
    {
        base.ApplyDamage(damageTaken);

        if (!_introSetup)
        {
            _introSetup = true;
        }
    }

    #region State Machine

    protected IEnumerator Idle_EnterState()
    {
        _introSetup = false;
        CurrentSpeed = 0;
        Animation.AnimatorController.SetFloat("Speed", 0);
        if (_IntroBloodParticle != null)
        {
            // Play(true) includes child particle systems, and Stop(true) below does the same.
            _IntroBloodParticle.Play(true);
        }
        
        yield break;
    }

    protected void Idle_FixedUpdate()
    {
        SEARCH_FOR_PLAYER();
        float distanceFromPlayer = Vector3.Distance(CurrentTarget.transform.position, transform.position);

        if (!_introSetup)
        {
            if (distanceFromPlayer < EngagePlayerDistance)
            {
                _introSetup = true;
            }
        }

        if (_introSetup)
        {
            // Inside this branch, OnAwakened and the particle stop run on every fixed step until
            // the state changes, not only once.
            OnAwakened();
            if (_IntroBloodParticle != null)
            {
                _IntroBloodParticle.Stop(true);
            }
            MovementPosition = transform.position + transform.forward * 20 + Vector3.down * 10;
            MovementPosition = ClampToBounds(MovementPosition, true, true);
            CurrentSpeed = MinSpeed;
            UPDATE_MOVEMENT(false);
            // The dive ends by depth alone. From a spawn at y = 0, the shark keeps heading forward
            // and down until its y drops under -2.
            if (transform.position.y < -2)
            {
                CurrentState = PiscusBehaviour.CircleTarget;
            }
        }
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
