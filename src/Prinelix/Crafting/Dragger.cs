/*
 * Lets a player grab a physics object under the camera's raycast and move it with a camera-held
 * joint, then drop or throw it. When no drag is running, CheckInput looks for a press of the drag
 * button over an object that allows dragging. If it finds one, it attaches the joint to that
 * object's rigidbody at the hit point and starts the Drag coroutine. The coroutine makes this the
 * controller's current handler and switches input maps from Default to Dragging. It then tunes the
 * rigidbody, moves the joint every frame, and undoes all of this on release. Initialize and
 * SetPlayer must run before CheckInput, which uses both.
 */
namespace Prinelix.Crafting
{
    using System.Collections;
    using Prinelix.Utilities;
    using UnityEngine;

    public class Dragger : MonoBehaviour, IGameInputHandler, INeedPlayerComponent, IDragger
    {
        /// <summary>
        /// Lifts the joint target above the point the ray hits, so the held object rides slightly
        /// above a surface instead of at the contact point.
        /// </summary>
        private const float DRAGGING_OFFSET_Y = 0.2f;
        private const int DRAG_ACTION_ID = 8;
        private const int THROW_ACTION_ID = 7;

        public bool CanDrag { get; set; } = true;

        public IDraggable Draggable
        {
            get => _draggable;
        }

        IPlayer INeedPlayerComponent.Player
        {
            get => _player;
        }

        [SerializeField]
        private LayerMask _draggingLayerMask;
        
        private IPlayer _player;
        private IDraggable _draggable;
        private IGameInputController _controller;
        private bool _isDragging;

        public void Initialize(IGameInputController controller)
        {
            _controller = controller;
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
        }

        public void CheckInput()
        {
            // Stops a second drag from starting while the coroutine runs, and skips frames where
            // nothing is under the raycaster.
            if (_isDragging || _controller.Raycaster.CurrentObject == null)
            {
                return;
            }

            if (_player.Input.GetButtonDown(DRAG_ACTION_ID) && CanDrag && _controller.Raycaster.CurrentObject is IDraggable draggable && draggable.CanDrag && !draggable.IsDragging)
            {
                _draggable = draggable;

                _player.PlayerCamera.DraggingJoint.Joint.connectedBody = _draggable.rigidbody;
                _player.PlayerCamera.DraggingJoint.Joint.transform.position = _controller.Raycaster.LastHitInfo.point;
                // A zero anchor makes the joint's own position, just moved to the hit point, the
                // point that pulls the object.
                _player.PlayerCamera.DraggingJoint.Joint.anchor = Vector3.zero;

                // The hit distance is passed on so the object stays about that far from the camera
                // for the whole drag.
                StartCoroutine(Drag(_controller.Raycaster.LastHitInfo.distance));
            }
        }

        private IEnumerator Drag(float distance)
        {
            this._controller.CurrentHandler = this;
            
            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Default);
            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Dragging);

            _isDragging = true;

            bool throwObject = false;
            // These settings are cached for restoring on release, while drag and angular drag are
            // later restored from the draggable's CurrentDrag values.
            var isKinematic = _draggable.rigidbody.isKinematic;
            var interpolation = _draggable.rigidbody.interpolation;
            var collisionDetection = _draggable.rigidbody.collisionDetectionMode;
            
            _draggable.IsDragging = true;
            _draggable.BeginDrag();
            // High damping keeps the object from swinging on the joint, and turning off kinematic
            // lets the joint move it.
            _draggable.rigidbody.drag = 8;
            _draggable.rigidbody.angularDrag = 8;
            _draggable.rigidbody.isKinematic = false;
            _draggable.rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
            _draggable.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;


            while (!_draggable.IsNullOrDestroyed() && _isDragging)
            {
                if (_draggable.IsNullOrDestroyed())
                {
                    yield return null;
                }
                
                // Each frame casts a ray of the grab distance: a hit on the dragging layers puts
                // the joint at the hit point plus the offset, and a miss puts it at the ray's end.
                PrinelixRay ray = _player.PlayerCamera.GetRay(distance);
                if (Physics.Raycast(ray.BaseRay, out RaycastHit hit, ray.Length, _draggingLayerMask))
                {
                    _player.PlayerCamera.DraggingJoint.Rigidbody.MovePosition(hit.point + new Vector3(0, DRAGGING_OFFSET_Y, 0));
                }
                else
                {
                    _player.PlayerCamera.DraggingJoint.Rigidbody.MovePosition(ray.EndPoint + new Vector3(0,DRAGGING_OFFSET_Y, 0));
                }

                // Releasing the button, or either CanDrag turning false, ends the drag after this
                // frame's yield.
                if (!(_player.Input.GetButton(DRAG_ACTION_ID) && _draggable.CanDrag && CanDrag))
                {
                    _isDragging = false;
                }
                if (_player.Input.GetButtonDown(THROW_ACTION_ID))
                {
                    throwObject = true;
                    _isDragging = false;
                }
                yield return null;
            }

            // If the object was destroyed during the drag, this cleanup is skipped, but the flag,
            // handler and input maps below are still reset.
            if (!_draggable.IsNullOrDestroyed())
            {
                _draggable.rigidbody.WakeUp();
                _draggable.IsDragging = false;
                _draggable.EndDrag();
                _draggable.rigidbody.drag = _draggable.CurrentDrag;
                _draggable.rigidbody.angularDrag = _draggable.CurrentAngularDrag;
                _draggable.rigidbody.isKinematic = isKinematic;
                _draggable.rigidbody.interpolation = interpolation;
                _draggable.rigidbody.collisionDetectionMode = collisionDetection;

                // The joint is freed before the throw, so it does not pull the object back.
                _player.PlayerCamera.DraggingJoint.Joint.connectedBody = null;

                if (throwObject)
                {
                    // VelocityChange adds 6 units per second along the camera's forward direction,
                    // whatever the object's mass.
                    _draggable.rigidbody.AddForce(_player.PlayerCamera.Camera.transform.forward * 6f, ForceMode.VelocityChange);
                }

                _draggable = null;
            }
            
            _isDragging = false;
            
            this._controller.CurrentHandler = null;

            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Default);
            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Dragging);
        }
    }
}
