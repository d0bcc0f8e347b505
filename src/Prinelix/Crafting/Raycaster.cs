/*
 * Each CheckInput finds the object the player is aiming at and keeps it as the current object,
 * raising EnterObject and LeaveObject when it changes. It builds a ray of length 3 from the
 * player's camera and sphere-casts along it with radius 0.15. If the sphere hits nothing, the
 * current object is dropped. Otherwise a straight raycast takes priority, and the nearest sphere
 * hit that passes the filter is the fallback. The hit collider, or its rigidbody or ragdoll owner,
 * is resolved to an IBase. SetPlayer must run before CheckInput.
 */
using Prinelix.Utilities;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Raycaster : MonoBehaviour, IGameInputHandler, INeedPlayerComponent
	{
		/// <summary>
		/// Ray length requested from the player camera; both casts use it as their maximum
		/// distance.
		/// </summary>
		public const	float				RAYCASTING_DISTANCE =   3.0f;

		[SerializeField]
		private LayerMask           _raycastingMask;
		[ShowInInspector]
		private IBase               _currentObject;
		private PrinelixRay				_ray;
		private RaycastHit			_lastHitInfo;
		private IPlayer				_player;

		/// <summary>
		/// Holds only two sphere hits; any further hits are not stored, so GetHit never sees them.
		/// </summary>
		private RaycastHit[]		_hitBuffer	=	new RaycastHit[2];
		/// <summary>
		/// Last object that LeaveObject was raised for. It suppresses repeated leaves. For example,
		/// when nothing is hit on many frames in a row, LeaveObject(null) fires only once. Leaving
		/// the same object twice without leaving a different one in between also fires once.
		/// </summary>
		private IBase				_left;

		/// <summary>
		/// Only the sphere-cast fallback consults the filter; the straight raycast never does.
		/// </summary>
		private IRaycastFilter		_filter	=	NullRaycastFilter.Instance;

		public LayerMask			RaycastingMask		{   get { return _raycastingMask; } }
		public IBase				CurrentObject		{   get { return _currentObject; } }
		public PrinelixRay				Ray					{   get { return _ray; } }
		public RaycastHit			LastHitInfo         {   get { return _lastHitInfo; } }
		IPlayer INeedPlayerComponent.Player				{   get { return _player; } }

		public event RaycasterEventHandler EnterObject;
		protected virtual void OnEnterObject(IBase obj)
		{
			if (this.EnterObject == null)
				return;
			this.EnterObject(obj);
		}

		public event RaycasterEventHandler LeaveObject;
		protected virtual void OnLeaveObject(IBase obj)
		{
			if (_left != obj)
			{
				if (this.LeaveObject != null)
					this.LeaveObject(obj);
				_left   =   obj;
			}
		}

		#region IGameInputHandler Members

		public void Initialize(IGameInputController controller) { }
		public void SetPlayer(IPlayer player)
		{
			_player = player;
		}

		public void SetFilter(IRaycastFilter filter)
		{
			// Passing null restores the filter that accepts every hit.
			_filter	=	filter ?? NullRaycastFilter.Instance;
		}
		public void CheckInput()
		{
			_ray = _player.PlayerCamera.GetRay(RAYCASTING_DISTANCE);

			_hitBuffer[0]   =   new RaycastHit();
			_hitBuffer[1]   =   new RaycastHit();
			
			RaycastHit hitInfo;
			int hits = Physics.SphereCastNonAlloc(_ray.OriginPoint, 0.15f, _ray.Direction, _hitBuffer, _ray.Length, (int)_raycastingMask);
			// With no sphere hit the object is dropped, and no straight raycast is tried.
			if (hits == 0)
			{
				DeselectCurrentObject();
				return;
			}

			// Because of the short-circuit, the sphere hits are searched only when the straight
			// ray misses.
			bool didHit		=   Physics.Raycast(  _ray.OriginPoint,
			                                      _ray.Direction,
			                                      out hitInfo,
			                                      _ray.Length,
			                                      (int)_raycastingMask)
								||
								GetHit(_hitBuffer, hits, out hitInfo, _ray.Length);

			if (didHit)
			{
				IBase hitIntrObj	=   hitInfo.collider.GetInterface<IBase>();
				IBase hitRigidObj	=   hitIntrObj;
				// The rigidbody's object is used when the collider has none or asks for it. If
				// none of the collider, the rigidbody or a ragdoll child gives one, nothing is selected.
				if (hitRigidObj.IsNullOrDestroyed() ||
					hitRigidObj.RaycastMode == RaycastMode.Rigidbody)
				{
					// Had to make an exception for items " useRigidbody " because indiscriminate use just
					// made everything seem inconsistent
					if (hitInfo.rigidbody != null)
					{
						hitRigidObj					=	hitInfo.rigidbody.GetInterface<IBase>();
						if (hitRigidObj.IsNullOrDestroyed())
						{
							RagdollChild ragChild   =	hitInfo.rigidbody.GetComponent<RagdollChild>();
							if (ragChild != null)
							{
								hitRigidObj         =	ragChild.InteractiveObject;
							}
						}
						// When the rigidbody resolves to no object, the collider's own object
						// is kept.
						if (!hitRigidObj.IsValid() && hitIntrObj.IsValid())
							hitRigidObj = hitIntrObj;
					}
				}

				if (hitRigidObj.IsNullOrDestroyed())
				{
					DeselectCurrentObject();
					return;
				}

				// Instance IDs are compared so that a different IBase reference on the same
				// GameObject does not re-raise leave and enter.
				if (_currentObject.IsNullOrDestroyed() ||
					_currentObject.gameObject.GetInstanceID() != hitRigidObj.gameObject.GetInstanceID())
				{
					this.OnLeaveObject(_currentObject);
					_currentObject          =   hitRigidObj;
					this.OnEnterObject(_currentObject);
				}

				// Updated on every frame that hits a valid object, but not on deselect, so it
				// keeps the last valid hit.
				_lastHitInfo                =   hitInfo;
			}
		}

		#endregion

		void OnDestroy()
		{
			this.EnterObject = null;
			this.LeaveObject = null;
		}

		private void DeselectCurrentObject()
		{
			this.OnLeaveObject(_currentObject);
			_currentObject                  =   null;
		}

		/// <summary>
		/// Picks the filter-passing hit closest to the origin that is strictly nearer than
		/// distance. For example, valid hits at 1.2 and 0.8 give 0.8. If none pass, it returns
		/// false with a default hit.
		/// </summary>
		private bool GetHit(RaycastHit[] hitBuffer, int hitCount, out RaycastHit hit, float distance)
		{
			hit                 =	new RaycastHit();
			bool wasHit         =   false;
			float curDist       =   distance;
			for (int i = 0; i < hitCount; ++i)
			{
				RaycastHit hitInfo  =   hitBuffer[i];
				if (_filter.Validate(hitInfo) && hitInfo.distance < curDist)
				{
					hit                 =   hitInfo;
					curDist             =   hitInfo.distance;
					wasHit              =   true;
				}
			}
			return wasHit;
		}

		/// <summary>
		/// Raises LeaveObject directly, skipping the _left check without updating it. The next hit
		/// then raises EnterObject even on the same object.
		/// </summary>
		public void Reset()
		{
			if (this.LeaveObject != null)
				this.LeaveObject(_currentObject);
			_currentObject  =   null;
		}
	}

    /// <summary>
    /// Filter that accepts every hit.
    /// </summary>
    public class NullRaycastFilter : IRaycastFilter
    {
        public static NullRaycastFilter Instance { get; } = new NullRaycastFilter();
        public bool Validate(RaycastHit hit) { return true; }
    }
}
