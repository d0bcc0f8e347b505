/*
 * Whale behaviour built on Piscus_Creature. It sets up a looping swim animation and one-shot Dive
 * and RollOver animations. Each movement update also advances a sound timer and a spit timer, runs
 * the tail spray only while it is above water, and scales the swim animation to the current speed.
 * In the circling state the whale steers along a ring around its target, sometimes diving or
 * rolling over, which triggers the tail-force push, or cutting across the ring.
 */
using System.Collections;

using UnityEngine;
using Prinelix;

public class Whale_Creature : Piscus_Creature
{
    [SerializeField]
    private Animation _anim;

    [SerializeField]
    private Transform _airhole;

    [SerializeField]
    private ParticleSystem _tailWaterSpray;

    [SerializeField]
    private ParticleSystem _spitParticle;

    [SerializeField]
    private Whale_TailForce _whaleTailForce;

    /// <summary>
    /// Seconds since the last sound event, compared against _nextWhaleNoise.
    /// </summary>
    private float _lastWhaleNoise;

    /// <summary>
    /// Time spent in the current circling state. The whale flees only when _circlingTime is
    /// positive and this time exceeds it.
    /// </summary>
    private float _curCirclingTime;

    private float _circlingTime;

    /// <summary>
    /// The spit timer and its threshold both start at 60, so the first spray is attempted on the
    /// first step after the timer passes 60, which is almost immediate.
    /// </summary>
    private float _lastSpitTime = 60f;

    private float _nextSpitTime = 60f;

    private float _nextWhaleNoise = 60f;

    protected override void Initialize()
    {
        if (_anim != null)
        {
            _anim.wrapMode = WrapMode.Loop;
            // Dive and RollOver play once on layer 1, above the swim animation on layer 0, so a
            // crossfade to either one overrides swimming until it ends. RollOver also runs at 0.3
            // speed.
            _anim["Dive"].wrapMode = WrapMode.Once;
            _anim["RollOver"].wrapMode = WrapMode.Once;
            _anim["RollOver"].speed = 0.3f;
            _anim["Dive"].layer = 1;
            _anim["RollOver"].layer = 1;
        }
        base.Initialize();
    }

    protected override void UPDATE_MOVEMENT(bool avoidance = true)
    {
        base.UPDATE_MOVEMENT(avoidance);
        AttemptWhaleSound();
        CheckWaterSpray();
        CheckWaterSpit();
        if (_anim != null)
        {
            // Swim playback follows movement speed: a CurrentSpeed of 2 gives 0.5, and the result
            // is held between 0.2 and 1.
            _anim["Swim"].speed = Mathf.Clamp(CurrentSpeed / 4f, 0.2f, 1f);
            _anim.CrossFade("Swim", 2f);
        }
    }

    /// <summary>
    /// Picks the first waypoint from the target's position at the whale's own depth, adjusted by
    /// Avoid, then clamped to within MaxCircleRadius of the target. The whale heads 6 units toward
    /// that point at minimum speed.
    /// </summary>
    protected override IEnumerator CircleTarget_EnterState()
    {
        if (CurrentTarget == null)
        {
            CurrentState = Piscus_Creature.PiscusBehaviour.Explore;
            yield break;
        }

        Vector3 targetPos = CurrentTarget.transform.position;
        Vector3 avoided = Avoid(new Vector3(targetPos.x, transform.position.y, targetPos.z), 100f, 1f);
        Vector2 clamped = ClampPositionToCircle(new Vector2(targetPos.x, targetPos.z), MaxCircleRadius, new Vector2(avoided.x, avoided.z));
        Vector3 direction = new Vector3(clamped.x, transform.position.y, clamped.y) - transform.position;
        MovementPosition = transform.position + direction.normalized * 6f;
        MovementPosition = ClampToBounds(MovementPosition, true, true);
        _curCirclingTime = 0f;
        CurrentSpeed = MinSpeed;
    }

    protected override void CircleTarget_FixedUpdate()
    {
        if (CurrentTarget == null)
        {
            CurrentState = Piscus_Creature.PiscusBehaviour.Explore;
            return;
        }

        CurrentSpeed = MinSpeed;
        _curCirclingTime += FixedTime.TimeStep(this);
        if (_circlingTime > 0f && _curCirclingTime > _circlingTime)
        {
            _curCirclingTime = 0f;
            CurrentState = Piscus_Creature.PiscusBehaviour.Flee;
            return;
        }

        float distanceToMovePos = (transform.position - MovementPosition).magnitude;
        // A new waypoint is chosen only once the whale is within 4 units of the current one.
        if (distanceToMovePos < 4f)
        {
            float airholeHeight = _airhole.position.y;
            // With the airhole above water, there is a 5% chance to dive toward a point 6 units
            // ahead and 20 units below. Failing that, another 5% (about 4.75% overall) rolls the
            // whale over.
            if (airholeHeight > 0f && Random.value < 0.05f)
            {
                MovementPosition = transform.position + transform.forward * 6f - transform.up * 20f;
                MovementPosition = ClampToBounds(MovementPosition, true, true);
                Dive();
            }
            else if (airholeHeight > 0f && Random.value < 0.05f)
            {
                MovementPosition = transform.position + transform.forward * 6f;
                MovementPosition = ClampToBounds(MovementPosition, true, true);
                RollOver();
            }
            else
            {
                Vector3 forward = transform.forward;
                // Otherwise, 5% of the time the whale cuts to a point CircleRadius from the
                // target, in a direction blended 40% toward a random one. The rest of the time it
                // projects the point 6 units ahead onto the circle and eases its height toward the
                // target's.
                if (Random.value < 0.05f)
                {
                    float side = Random.value < 0.5f ? 1f : -1f;
                    Vector3 direction = Vector3.Lerp(forward, Random.insideUnitSphere * side, 0.4f);
                    MovementPosition = CurrentTarget.transform.position + direction * CircleRadius;
                    MovementPosition = ClampToBounds(MovementPosition, true, true);
                }
                else
                {
                    Vector3 ahead = transform.position + forward * 6f;
                    Vector3 targetPos = CurrentTarget.transform.position;
                    Vector2 onCircle = ClampPositionToCircle(new Vector2(targetPos.x, targetPos.z), CircleRadius, new Vector2(ahead.x, ahead.z));
                    float height = Mathf.Lerp(MovementPosition.y, targetPos.y, 8f * FixedTime.TimeStep(this));
                    MovementPosition = new Vector3(onCircle.x, height, onCircle.y);
                    MovementPosition = ClampToBounds(MovementPosition, true, true);
                }
            }
        }

        // Spraying and movement run on every physics step, whether or not a new waypoint was
        // picked.
        Attempt_Spray();
        UPDATE_MOVEMENT(true);
    }

    /// <summary>
    /// Sprays, plays the one-shot animation and starts the tail push, which fires 4 seconds later.
    /// </summary>
    private void Dive()
    {
        Spray();
        if (_anim != null)
        {
            _anim.CrossFade("Dive", 0.5f);
        }
        StartCoroutine(_whaleTailForce.DiveForce());
    }

    private void RollOver()
    {
        Spray();
        if (_anim != null)
        {
            _anim.CrossFade("RollOver", 0.5f);
        }
        StartCoroutine(_whaleTailForce.DiveForce());
    }

    private void Attempt_Spray()
    {
        if (_lastSpitTime > _nextSpitTime)
        {
            Spray();
        }
    }

    /// <summary>
    /// Sprays only while the airhole is at most 0.25 units below the surface. The next interval is
    /// 15 to 59 seconds, because int Random.Range excludes its maximum.
    /// </summary>
    private void Spray()
    {
        if (_airhole.position.y >= -0.25f)
        {
            _lastSpitTime = 0f;
            _nextSpitTime = Random.Range(15, 60);
            _spitParticle.Play(true);
            OnAttackedRaft();
        }
    }

    /// <summary>
    /// When the timer is due but the target is more than 75 units away, the timer is not reset, so
    /// the sound fires as soon as the target comes within range.
    /// </summary>
    private void AttemptWhaleSound()
    {
        _lastWhaleNoise += FixedTime.TimeStep(this);
        if (_lastWhaleNoise < _nextWhaleNoise)
        {
            return;
        }
        float distance = Vector3.Distance(CurrentTarget.transform.position, transform.position);
        if (distance > 75f)
        {
            return;
        }
        PlayerWhaleSound();
    }

    private void PlayerWhaleSound()
    {
        _lastWhaleNoise = 0f;
        // The next sound comes after 30 to 119 seconds.
        _nextWhaleNoise = Random.Range(30, 120);
        OnAttacked();
    }

    private void CheckWaterSpray()
    {
        // The tail spray plays while its emitter is above y = 0 and stops once the emitter is
        // below it.
        if (_tailWaterSpray.transform.position.y > 0f)
        {
            if (_tailWaterSpray.isStopped)
            {
                _tailWaterSpray.Play(true);
            }
        }
        else if (_tailWaterSpray.isPlaying)
        {
            _tailWaterSpray.Stop(true);
        }
    }

    private void CheckWaterSpit()
    {
        // The spit timer stops growing 10 seconds past its threshold, which keeps it bounded while
        // the whale stays submerged.
        if (_lastSpitTime < _nextSpitTime + 10f)
        {
            _lastSpitTime += FixedTime.TimeStep(this);
        }
    }
}
