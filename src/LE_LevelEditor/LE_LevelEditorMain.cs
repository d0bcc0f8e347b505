using LE_LevelEditor.Core;
using LE_LevelEditor.Events;
using LE_LevelEditor.LEInput;
using UnityEngine;

namespace LE_LevelEditor
{
    /// <summary>
    ///     The map editor's scene object. It holds the objects that can be placed and the container of the placed ones,
    ///     selects the placed object under the cursor, flies the editor camera from the input devices and deletes or
    ///     duplicates the selected object.
    /// </summary>
    public class LE_LevelEditorMain : Prinelix.Singleton<LE_LevelEditorMain>, LE_IInputHandler
    {
        /// <summary>
        /// Degrees the camera turns per pixel of cursor movement.
        /// </summary>
        private const float ROTATE_SPEED = 0.2f;

        /// <summary>
        /// Distance ahead of the camera that it circles when no object is selected.
        /// </summary>
        private const float DEFAULT_PIVOT_DISTANCE = 10f;

        [SerializeField]
        private LE_Object[] _mapObjectReferences = new LE_Object[0];

        [SerializeField]
        private Transform _objectDumpContainer;

        [SerializeField]
        private Camera _camera;

        private LE_Input _input;
        private LE_EObjectEditMode _objectEditMode;
        private LE_Object _selectedObject;
        private Vector3 _cursorPosition;
        private bool _isCursorAction;

        /// <summary>
        /// The prefabs that can be placed, matched by their prefab id when a map is loaded.
        /// </summary>
        public LE_Object[] MapObjectReferences => _mapObjectReferences;

        /// <summary>
        /// Parent of every placed object; what a saved map holds.
        /// </summary>
        public Transform ObjectDumpContainer => _objectDumpContainer;

        private void Start()
        {
            _input = new LE_Input(this);
        }

        private void Update()
        {
            _input.Update();
        }

        protected override void OnDestroy()
        {
            _input?.Destroy();
            base.OnDestroy();
        }

        /// <summary>
        ///     Clears the placed objects, so a map loads into an empty editor. They are gone at the end of the frame.
        /// </summary>
        public void InitializeObjects()
        {
            _selectedObject = null;
            foreach (Transform placed in _objectDumpContainer)
            {
                Destroy(placed.gameObject);
            }
        }

        public void OnObjectEditModeKey(LE_EObjectEditMode p_editMode)
        {
            _objectEditMode = p_editMode;
        }

        public void OnSelectedObjectDeleteKey()
        {
            if (_selectedObject == null)
            {
                return;
            }

            Destroy(_selectedObject.gameObject);
            _selectedObject = null;
            LE_EventInterface.LevelDataChanged(this);
        }

        /// <summary>
        ///     Places a copy of the selected object at the same spot and selects the copy.
        /// </summary>
        public void OnSelectedObjectDuplicateKey()
        {
            if (_selectedObject == null)
            {
                return;
            }

            GameObject copy = Instantiate(_selectedObject.gameObject, _objectDumpContainer);
            copy.name = _selectedObject.name;
            _selectedObject = copy.GetComponent<LE_Object>();
            LE_EventInterface.LevelDataChanged(this);
        }

        public void SetCursorPosition(Vector3 p_cursorScreenCoords)
        {
            _cursorPosition = p_cursorScreenCoords;
        }

        /// <summary>
        ///     A cursor action that starts selects the placed object under the cursor, or nothing.
        /// </summary>
        public void SetIsCursorAction(bool p_isCursorAction)
        {
            if (p_isCursorAction && !_isCursorAction)
            {
                RaycastHit hit;
                _selectedObject = Physics.Raycast(GetCursorRay(), out hit) ? hit.collider.GetComponentInParent<LE_Object>() : null;
            }

            _isCursorAction = p_isCursorAction;
        }

        /// <summary>
        ///     Moves the camera along its own axes by the difference of the two points, per second.
        /// </summary>
        public void MoveCamera(Vector3 p_fromScreenCoords, Vector3 p_toScreenCoords, bool scrolling = false)
        {
            Transform cameraTransform = _camera.transform;
            cameraTransform.position += cameraTransform.rotation * (p_toScreenCoords - p_fromScreenCoords) * Time.deltaTime;
        }

        /// <summary>
        ///     Turns the camera in place: sideways cursor movement turns it about the world's up axis, upward movement
        ///     tilts it up.
        /// </summary>
        public void RotateCamera(Vector3 p_fromScreenCoords, Vector3 p_toScreenCoords)
        {
            Transform cameraTransform = _camera.transform;
            cameraTransform.rotation = GetCursorRotation(p_fromScreenCoords, p_toScreenCoords) * cameraTransform.rotation;
        }

        /// <summary>
        ///     Circles the camera around the selected object, or a point ahead of it, turning it with the same rotation.
        /// </summary>
        public void RotateCameraAroundPivot(Vector3 p_fromScreenCoords, Vector3 p_toScreenCoords)
        {
            Transform cameraTransform = _camera.transform;
            Vector3 pivot = _selectedObject != null ? _selectedObject.transform.position : cameraTransform.position + cameraTransform.forward * DEFAULT_PIVOT_DISTANCE;
            Quaternion rotation = GetCursorRotation(p_fromScreenCoords, p_toScreenCoords);

            cameraTransform.position = pivot + rotation * (cameraTransform.position - pivot);
            cameraTransform.rotation = rotation * cameraTransform.rotation;
        }

        private Quaternion GetCursorRotation(Vector3 p_fromScreenCoords, Vector3 p_toScreenCoords)
        {
            Vector3 delta = p_toScreenCoords - p_fromScreenCoords;
            Quaternion yaw = Quaternion.AngleAxis(delta.x * ROTATE_SPEED, Vector3.up);
            Quaternion pitch = Quaternion.AngleAxis(-delta.y * ROTATE_SPEED, _camera.transform.right);
            return yaw * pitch;
        }

        /// <summary>
        ///     The ray from the camera through the cursor, unprojected from the near and far planes.
        /// </summary>
        private Ray GetCursorRay()
        {
            Matrix4x4 clipToWorld = (_camera.projectionMatrix * _camera.worldToCameraMatrix).inverse;
            float x = _cursorPosition.x / _camera.pixelWidth * 2f - 1f;
            float y = _cursorPosition.y / _camera.pixelHeight * 2f - 1f;

            Vector4 near = clipToWorld * new Vector4(x, y, -1f, 1f);
            Vector4 far = clipToWorld * new Vector4(x, y, 1f, 1f);
            Vector3 nearPoint = new Vector3(near.x, near.y, near.z) / near.w;
            Vector3 farPoint = new Vector3(far.x, far.y, far.z) / far.w;

            return new Ray(nearPoint, farPoint - nearPoint);
        }
    }
}
