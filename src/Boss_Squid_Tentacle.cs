/*
 * Drives a tentacle attack with legacy Animation clips. AttackTarget records the target's
 * position, shows the mesh and plays the reach clip forward. Each Update while attacking aims the
 * tentacle at that fixed point and tests the player nearest the grab point. A player within 1 unit
 * is hit once per reach: the reach clip is reversed from its current time while the grab clip
 * blends in on a higher layer, and the player is then pulled in or pushed away. TakeDamage
 * retracts the same way when a player is within 12 units. The attack flag, and with it the mesh,
 * turns off when the reversed reach gets back to its start or the miss clip finishes.
 */
using UnityEngine;
using UnityEngine.Events;

using Random = UnityEngine.Random;
using Quaternion = UnityEngine.Quaternion;
using Mathf = UnityEngine.Mathf;
using Vector3 = UnityEngine.Vector3;
using Vector4 = UnityEngine.Vector4;

public class Boss_Squid_Tentacle : MonoBehaviour
{
    /// <summary>
    /// Reach speed, used forward in ReachForTarget and negated to play the reach clip backwards
    /// when retracting.
    /// </summary>
    private float _grabSpeed = 0.75f;
    [SerializeField]
    private Transform _Grab;
    [SerializeField]
    private SkinnedMeshRenderer _renderer;
    Animation _animation;
    private Vector3 _grabTargetPosition = Vector3.zero;
    private float _reachDist = 0f;
    /// <summary>
    /// Set on the first hit of a reach and cleared by ReachForTarget, so each reach hits a player
    /// at most once.
    /// </summary>
    private bool _targetGrabbed = false;
    private bool _tentacleAttacking = false;

    AnimationState _animReach;
    AnimationState _animMiss;
    AnimationState _animGrab;

    public UnityEvent Attacked;
    public UnityEvent AttackedGrabbed;
    public UnityEvent AttackedPushed;

    void Start()
    {
        _animation = GetComponent<Animation>();
        _animReach = _animation["Reach_1"];
        _animMiss = _animation["Miss"];
        _animGrab = _animation["Grab"];
        // ClampForever makes a finished clip hold its last frame instead of stopping, so Update
        // can still read the reach clip at its end.
        _animation.wrapMode = WrapMode.ClampForever;
        _animGrab.wrapMode = WrapMode.Once;
        // The grab clip plays once on layer 2, so it overlays the reach clip instead of replacing
        // it.
        _animGrab.layer = 2;
    }

    Prinelix.IPlayer FindClosestPlayer(Vector3 position)
    {
        float distance;

        // Get the closest player.
        Prinelix.IPlayer closestPlayer = Prinelix.PlayerUtilities.FindClosestPlayer(position, out distance);
        // Null or destroyed results become plain null, so callers need only one check; the
        // distance output is discarded.
        if (!Prinelix.Utilities.BravaNia.IsNullOrDestroyed(closestPlayer))
        {
            return closestPlayer;
        }

        return null;
    }

    void Update()
    {
        // Mesh visibility follows the attack flag and is written only when it changes.
        if(_renderer.enabled != _tentacleAttacking)
        {
            _renderer.enabled = _tentacleAttacking;
        }

        if(!_tentacleAttacking)
        {
            return;
        }

        // Look at grab target.
        transform.LookAt(_grabTargetPosition);

        // Find player
        Prinelix.IPlayer closestPlayer = FindClosestPlayer(_Grab.position);
        if (closestPlayer == null)
        {
            return;
        }

        // Find distance between closest player and grab
        float dist = Vector3.Distance(_Grab.position, closestPlayer.transform.position);
        // Within 1 unit counts as a hit; the clip time is saved first because HitTarget writes it
        // back after stopping the clips.
        if (dist < 1.0f && !_targetGrabbed)
        {
            _targetGrabbed = true;
            _reachDist = _animReach.time;
            HitTarget(closestPlayer);
        }

        // Seconds into the reach clip: length 2 and normalizedTime 0.5 give 1. Reaching the full
        // length means the tentacle extended all the way without a hit.
        float reachTime = _animReach.length * _animReach.normalizedTime;
        if (reachTime >= _animReach.length)
        {
            MissTarget();
        }
        else if(_animReach.speed < 0.0f && reachTime <= 0.0f)
        {
            // A reversed reach that is back at time 0 has fully retracted, so the attack ends.
            _tentacleAttacking = false;
        }
        else
        {
            // Otherwise the attack also ends once the miss clip has played through.
            float missTime = _animMiss.length * _animMiss.normalizedTime;
            if (missTime >= _animMiss.length)
            {
                _tentacleAttacking = false;
            }
        }
    }

    public void TakeDamage()
    {
        if (_tentacleAttacking)
        {
            Prinelix.IPlayer closestPlayer = FindClosestPlayer(_Grab.position);
            if (closestPlayer == null)
            {
                // With no player nearby, every clip stops and the method returns.
                _animation.Stop();
                return;
            }

            // Find distance between closest player and grab
            float dist = Vector3.Distance(_Grab.position, closestPlayer.transform.position);
            // Damage forces a retreat only when a player is within 12 units of the grab point. The
            // retreat repeats HitTarget's animation steps but grabs or pushes nobody.
            if (dist < 12.0f)
            {
                _reachDist = _animReach.time;
                _animation.Stop();
                _animation.CrossFade("Grab", 0.03f);
                _animReach.time = _reachDist;
                _animReach.speed = -_grabSpeed;
                _animation.Play("Reach_1");
            }
        }
    }

    /// <summary>
    /// Grab on to the target.
    /// </summary>
    public void AttackTarget(Prinelix.IPlayer player)
    {
        _tentacleAttacking = true;
        ReachForTarget(player);
    }

    private void ReachForTarget(Prinelix.IPlayer player)
    {
        // Clearing the hit flag re-arms the hit check. The target position is fixed here and is
        // not updated during the reach.
        _targetGrabbed = false;
        _grabTargetPosition = player.transform.position;

        _animation.Stop();
        // Both clips start from time 0, and the reach then runs forward.
        _animGrab.time = 0f;
        _animReach.time = 0f;

        _animReach.speed = _grabSpeed;

        _animation.Play("Reach_1");

        Attacked?.Invoke();
    }

    private void HitTarget(Prinelix.IPlayer player)
    {
        // Stop rewinds every clip, so the saved _reachDist is written back before the reach plays
        // in reverse from that extension.
        _animation.Stop();
        _animation.CrossFade("Grab", 0.03f);
        _animReach.time = _reachDist;
        _animReach.speed = -_grabSpeed;
        _animation.Play("Reach_1");

        // Random.value lies between 0 and 1, so about three hits in four grab the player and the
        // rest push.
        if (Random.value < 0.75f)
        {
            Grab_Player(player);
        }
        else
        {
            Push_Player(player);
        }
    }
    private void MissTarget()
    {
        _animation.Play("Miss");
    }

    private void Grab_Player(Prinelix.IPlayer player)
    {
        // Shrimp attack start effect.
        AttackedGrabbed?.Invoke();

        // Pulls the player toward the tentacle's base at the player's own height. With the
        // tentacle at (0,5,0) and the player at (3,1,4), impact is (-3,0,-4), or (-3,1,-4) after
        // adding up. This path passes 0 damage.
        Vector3 sqTransform = new Vector3(transform.position.x, player.transform.position.y, transform.position.z);
        Vector3 sqPosition = player.transform.position;
        Vector3 impact = sqTransform - sqPosition;

        player.Movement.AddVelocity(impact + Vector3.up, 3f);

        // Deal damage.
        player.Statistics.ApplyDamage(0.0f, transform.position, "Tentacle");
    }

    private void Push_Player(Prinelix.IPlayer player)
    {
        // Shrimp attack push effect.
        AttackedPushed?.Invoke();

        Vector3 sqTransform = transform.position;
        Vector3 sqPosition = player.transform.position;
        // Pushes the player away from the tentacle, height included. With the same positions,
        // impact is (3,-4,4), or (3,-3,4) after adding up. This path deals 25 damage.
        Vector3 impact = sqPosition - sqTransform;

        player.Movement.AddVelocity(impact + Vector3.up, 3f);

        // Deal damage.
        player.Statistics.ApplyDamage(25.0f, transform.position, "Tentacle");
    }
}
