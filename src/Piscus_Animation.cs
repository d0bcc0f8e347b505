/*
 * Drives the Piscus model's animations and smooths its visible pose. On enable it registers with
 * FixedTicker, and each fixed tick it eases a TransformProxy toward the object's transform and
 * copies that pose to _animationModel, so the model trails the moving body at rates set through
 * UpdateModel. UpdateAnimation, Animation_Damage, Animation_Bite and Animation_Attacking each
 * drive the legacy Animation component and the Animator, whichever are assigned. Animation_Setup
 * gives the one-shot clips Once wrap mode and places them on higher layers than the looping swims.
 */
using UnityEngine;
using Prinelix;
using Prinelix.Utilities;

/// <summary>
/// A simper animation controller just for the Piscus monster
/// </summary>
public class Piscus_Animation : MonoBehaviour, IFixedTick
{
	//For the legacy animation system
	[SerializeField]
	private Animation _anim;

	//For when animator controllers (Mecanim) are bought in
	[SerializeField]
	private Animator _animatorController;

	//Keep track of turning directions
	private float _normalDirection = 0f;

	FixedTickRate IFixedTick.Rate { get { return FixedTickRate.Quarter; } }
	public bool Active { get { return isActiveAndEnabled; } }

	public Animator AnimatorController { get { return _animatorController; } }

	[SerializeField]
	private Transform _animationModel;

	/// <summary>
	/// Lerp factors per unit of time step, overwritten by UpdateModel; 4 and 0.5 apply until it is
	/// first called.
	/// </summary>
	private float speed = 4.0f;
	private float rotateSpeed = 0.5f;
	[SerializeField]
	private float rotateSpeedMultiplier = 1.0f;
	[SerializeField]
	private float moveSpeedMultiplier = 1.0f;

	private TransformProxy _transformProxy;

	private void Awake()
	{
		// The proxy starts at the object's current pose, so the first tick eases from where the
		// body already is.
		_transformProxy = new TransformProxy(transform);
	}

	private void OnEnable()
	{
		var instance = FixedTicker.Instance;
		if (instance == null) return;
		instance.Add(this);
	}

	private void OnDisable()
	{
		var instance = FixedTicker.Instance;
		if (instance == null) return;
		instance.Remove(this);
	}

	#region Animation Functions

	public void Animation_Setup()
	{
		if (_anim != null)
		{
			_anim.wrapMode = WrapMode.Loop;

			// Damage clips go on layer 1 and attack clips on layer 2, above the looping swims on
			// the base layer, and play once; any missing clip is skipped.
			if (_anim["Attack"])
			{
				_anim["Attack"].layer = 2;
				_anim["Attack"].wrapMode = WrapMode.Once;
			}

			if (_anim["Damage_Left"])
			{
				_anim["Damage_Left"].layer = 1;
				_anim["Damage_Left"].wrapMode = WrapMode.Once;
			}

			if (_anim["Damage_Right"])
			{
				_anim["Damage_Right"].layer = 1;
				_anim["Damage_Right"].wrapMode = WrapMode.Once;
			}

			if (_anim["Attacking"])
			{
				_anim["Attacking"].wrapMode = WrapMode.Once;
				_anim["Attacking"].layer = 2;
			}

			if (_anim["Swimming_Left"])
				_anim["Swimming_Left"].wrapMode = WrapMode.Loop;

			if (_anim["Swimming_Right"])
				_anim["Swimming_Right"].wrapMode = WrapMode.Loop;
		}
	}

	void IFixedTick.FixedTick()
	{
		// Example: a time step of 0.02 times speed 4 gives 0.08, so the model covers 8% of the
		// remaining gap to the body each tick.
		_transformProxy.position = Vector3.Lerp(_transformProxy.position, transform.position, FixedTime.TimeStep(this) * speed);
		_transformProxy.rotation = Quaternion.Lerp(_transformProxy.rotation, transform.rotation, FixedTime.TimeStep(this) * rotateSpeed);

		_animationModel.transform.position = _transformProxy.position;
		_animationModel.transform.rotation = _transformProxy.rotation;
	}

	public void UpdateModel(float movementSpeed, float turnSpeed)
	{
		speed = movementSpeed * moveSpeedMultiplier;
		rotateSpeed = turnSpeed * rotateSpeedMultiplier;
	}

	/// <summary>
	/// Update called from body controller to choose animation variation
	/// </summary>
	public void UpdateAnimation(Vector3 movementPosition, float currentSpeed, float minSpeed, float maxSpeed)
	{
		//Work out turning rotations to determine left or right turning
		float normalizedTurn = 0;

		// normalizedTurn starts at 0 on every call, so this Lerp only scales the heading angle
		// (radians, positive to the right of forward) by 4 times deltaTime, up to the full angle.
		Vector3 relative = transform.InverseTransformPoint(movementPosition);
		normalizedTurn = Mathf.Lerp(normalizedTurn, Mathf.Atan2(relative.x, relative.z), 4f * Time.deltaTime);

		// Example: a target at local (1, 0, 1) gives 0.785 rad; with deltaTime 0.02 that becomes
		// 0.063, and _normalDirection moves from 0 to about 0.0025, still inside the ±0.005 dead
		// zone, so the straight swim plays.
		_normalDirection = Mathf.Lerp(_normalDirection, normalizedTurn, Time.deltaTime * 2);

		if (_anim != null)
		{
			//Play walking animations with the variations in turning added this may look a little silly
			if (_normalDirection < -0.005f && _anim["Swimming_Left"])
			{
				// Playback speed is half the swim speed clamped to 0.5–2: speed 6 plays at 2, and
				// speed 0.4 plays at 0.5.
				_anim["Swimming_Left"].speed = Mathf.Clamp(currentSpeed / 2.0f, 0.5f, 2f);
				_anim.CrossFade("Swimming_Left", 0.4f);
			}
			else if (_normalDirection > 0.005f && _anim["Swimming_Right"])
			{
				_anim["Swimming_Right"].speed = Mathf.Clamp(currentSpeed / 2.0f, 0.5f, 2f);
				_anim.CrossFade("Swimming_Right", 0.4f);
			}
			else
			{
				_anim["Swimming"].speed = Mathf.Clamp(currentSpeed / 2.0f, 0.5f, 2f);
				_anim.CrossFade("Swimming", 0.4f);
			}
		}

		if (_animatorController)
		{
			//Setting Normalised Direction for idle and move
			_animatorController.SetFloat("Direction", _normalDirection);

			// Maps the speed to 0 at minSpeed and 1 at maxSpeed without clamping: min 2, max 6 and
			// current 4 give 0.5.
			float normalizedSwimSpeed = (currentSpeed - minSpeed) / (maxSpeed - minSpeed);
			_animatorController.SetFloat("Speed", normalizedSwimSpeed);

		}
	}

	public void Animation_Damage(Vector3 targetPosition)
	{
		//Play damage blend, with simple divider for turning left or right
		if (_anim != null)
		{
			float hitSide = 0;

			Vector3 relative = transform.InverseTransformPoint(targetPosition);
			hitSide = Mathf.Atan2(relative.x, relative.z);

			// A hit within 0.05 rad of straight ahead, or a hit on the right when no Damage_Right
			// clip exists, falls through to Damage_Left.
			if (hitSide < -0.05f && _anim["Damage_Left"])
			{
				_anim.CrossFade("Damage_Left", 0.2f);
			}
			else if (hitSide > 0.05f && _anim["Damage_Right"])
			{
				_anim.CrossFade("Damage_Right", 0.2f);
			}
			else if(_anim["Damage_Left"])
			{
				_anim.CrossFade("Damage_Left", 0.2f);
			}
		}

		if (_animatorController)
		{
			_animatorController.SetTrigger("TakeDamage");
		}
	}

	public void Animation_Bite()
	{
		if (_anim != null && _anim["Attack"])
		{
			_anim.CrossFade("Attack", 0.05f);
		}

		if (_animatorController)
		{
			_animatorController.SetTrigger("Attack");
		}
	}

	public void Animation_Attacking()
	{
		if (_anim != null && _anim["Attacking"])
		{
			_anim.CrossFade("Attacking");
		}

		if (_animatorController)
		{
			_animatorController.SetTrigger("Attack");
		}
	}

	public void Animation_Attack_Complete()
	{
		if (_anim != null && _anim["Attacking"] && _anim["Attack"])
		{
			// Both states are disabled only when both clips exist.
			_anim["Attack"].enabled = false;
			_anim["Attacking"].enabled = false;
		}
	}


	/// <summary>
	/// Holds the smoothed pose that FixedTick eases toward the real transform and then applies to
	/// the model.
	/// </summary>
	public class TransformProxy
	{
		public Vector3 position;
		public Quaternion rotation;

		public TransformProxy(Transform transform)
		{
			this.position = transform.position;
			this.rotation = transform.rotation;
		}
	}

	#endregion
}
