/*
 * Turns look input into a smoothed camera rotation each frame, with optional view limits for
 * special situations. Update accumulates yaw and pitch from the player's look axes, scaled by
 * sensitivity and spyglass zoom, or in lerp mode maps stick deflection straight onto a limited
 * range. It then blends the transform toward the result. ClampViewToPos and ClampViewToPosUpdate
 * set a reference direction and limits that Update applies while a Clamp flag or the one-frame
 * update flag is set. Sensitivities come from the options on Start and on each options-applied
 * event, and SetPlayer must run before the first Update, which reads input through the player.
 */
using UnityEngine;
using Prinelix;
using Prinelix.Events;

public class MouseLook : MonoBehaviour, IAimAssist, INeedPlayerComponent
{
    [SerializeField] private Camera _camera;
    [SerializeField] private LayerMask _aimAssistLayerMask;

    private IPlayer _player;

    public LayerMask AimAssistLayerMask
    {
        get { return _aimAssistLayerMask; }
    }

    IPlayer INeedPlayerComponent.Player
    {
        get => _player;
    }

    public void SetPlayer(IPlayer player)
    {
        _player = player;
    }

    public bool ClampSkinning { get; set; }
    public bool ClampLedge { get; set; }
    public bool ClampLadder { get; set; }
    public bool ClampWatch { get; set; }
    public bool ClampIntro { get; set; }
    /// <summary>
    /// Set by ClampViewToPosUpdate and cleared by the next Update that applies it, so those limits
    /// hold only while that method keeps being called each frame.
    /// </summary>
    public bool _clampViewUpdate;
    /// <summary>
    /// When true, the next ClampViewToPosUpdate re-seeds _rotationX from the reference yaw; Update
    /// sets it again on any frame without a clamp.
    /// </summary>
    private bool _resetUpdateClamp = true;
    private float _rotationY;
    private float _rotationX;


    private float _smoothing = 0.5f;
    private float _sensitivityX = 5f;
    private float _sensitivityY = 5f;
    private bool _invertMouseY;
    private float _originalSensitivityX;
    private float _originalSensitivityY;
    private float _aimAssistSensitivityX = 2.5f;
    private float _aimAssistSensitivityY = 2.5f;

    public float RotationY
    {
        get { return _rotationY; }
    }

    public float RotationX
    {
        get { return _rotationX; }
    }

    private float _verticalMin = -40.0f;
    private float _verticalMax = 40.0f;
    private float _horizontalMin = -40f;
    private float _horizontalMax = 40f;
    private const float _clampedSmoothing = 2f;
    private Vector3 _angle;
    /// <summary>
    /// Pitch range used in free look, and the widest vertical range ClampViewToPosUpdate falls back
    /// to.
    /// </summary>
    private const float _minimumY = -85f;
    private const float _maximumY = 85f;
    private bool _lerpAngles;

    public Vector3 CamAngle
    {
        get { return _angle; }
    }

    /// <summary>
    /// Seconds since the look axes last summed to nonzero; MovementTimer stops adding once it
    /// reaches 30.
    /// </summary>
    private float _timeSinceLastMoved = 0;

    public float TimeSinceLastMoved
    {
        get { return _timeSinceLastMoved; }
    }

    private void Start()
    {
        EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);        

        LoadOptions();
    }

    private void OnDestroy()
    {
        EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
    }

    //Will get called once, when the event is raised, can access args
    private void EventManager_OptionsAppliedEvent(OptionsAppliedEvent e)
    {
        LoadOptions();
    }

    public void LoadOptions()
    {
        _smoothing = Options.InputSettings.MouseSmoothness;
        _invertMouseY = Options.InputSettings.InvertY == Quality_OFF_ON.ON ? true : false;
        // A sensitivity setting s maps to 1 + 5s horizontally and 1 + 3.75s vertically; for s =
        // 0.5 that gives 3.5 and 2.875. Both are kept as the originals ResetAimAssist restores.
        _sensitivityX = 1 + 5 * Options.InputSettings.MouseSensitivity;
        _sensitivityY = 1 + 5 * (Options.InputSettings.MouseSensitivity * 0.75f);
        _originalSensitivityX = _sensitivityX;
        _originalSensitivityY = _sensitivityY;

        Debug.Log("MouseLook:: Loaded from settings.");
    }

    /// <summary>
    /// Freezing confines and shows the cursor and disables this component so Update stops turning
    /// the view; unfreezing locks and hides it again.
    /// </summary>
    public void Freeze(bool freeze)
    {
        Cursor.lockState = freeze ? CursorLockMode.Confined : CursorLockMode.Locked;
        Cursor.visible = freeze;
        enabled = !freeze;
    }

    public void Update()
    {
        // Neither the rotation nor the idle timer updates while a scene loads.
        if (LevelLoader.IsLoadingScene())
        {
            return;
        }

        MovementTimer();

        float smoothing = _smoothing;

        // Lerp mode, requested through ClampViewToPosUpdate, maps deflection directly onto the
        // current limits instead of accumulating it. For example, a vertical value of -0.5 with
        // limits -40..40 gives a pitch of -20. It lasts only this frame because the flag is
        // cleared below.
        if (_lerpAngles)
        {
            //Set float to -1 to 1
            float vertical = _invertMouseY ? _player.Input.GetAxis(RewiredAction.Look_Vertical) : -_player.Input.GetAxis(RewiredAction.Look_Vertical);
            //Clamp to view angle
            _rotationY = Mathf.Abs(vertical) * (vertical < 0 ? _verticalMin : _verticalMax);

            //Set float to -1 to 1
            float horizontal = _player.Input.GetAxis(RewiredAction.Look_Horizontal);
            //Clamp to view angle
            _rotationX = Mathf.Abs(horizontal) * (horizontal < 0 ? _horizontalMin : _horizontalMax);

            _clampViewUpdate = false;
            // A fixed smoothing of 5 makes this blend slower than the clamped value of 2.
            smoothing = 5;

            //If not looking, return view to center
            if (Mathf.Abs(horizontal) + Mathf.Abs(vertical) < Mathf.Epsilon)
            {
                var newRotX = Mathf.LerpAngle(_rotationX, 0, Time.deltaTime);
                _rotationX = Mathf.Abs(newRotX - _rotationX) < 0.01f ? 0 : newRotX;

                var newRotY = Mathf.LerpAngle(_rotationY, 0, Time.deltaTime);
                _rotationY = Mathf.Abs(newRotY - _rotationY) < 0.01f ? 0 : newRotY;
            }

            _lerpAngles = false;
        }
        else
        {
            // Dividing by the spyglass zoom level slows turning while zoomed; at zoom 2 each step
            // is half as large.
            var vertical = _player.Input.GetAxis(RewiredAction.Look_Vertical) * _sensitivityY / _player.SpyGlass.ZoomLevel;
            _rotationY += _invertMouseY ? vertical : -vertical;
            _rotationX += _player.Input.GetAxis(RewiredAction.Look_Horizontal) * _sensitivityX / _player.SpyGlass.ZoomLevel;

            // Yaw is pulled back by one turn once it passes ±360, which keeps it bounded.
            if (_rotationX < -360.0f)
            {
                _rotationX += 360.0f;
            }

            if (_rotationX > 360.0f)
            {
                _rotationX -= 360.0f;
            }

            // Any clamp flag, or a pending ClampViewToPosUpdate, limits both axes to the current
            // range and uses the slower clamped smoothing.
            if (ClampSkinning || ClampLedge || ClampLadder || ClampWatch || ClampIntro || _clampViewUpdate)
            {
                _clampViewUpdate = false;
                smoothing = _clampedSmoothing;
                _rotationX = ClampAngle(_rotationX, _horizontalMin, _horizontalMax);
                _rotationY = Mathf.Clamp(_rotationY, _verticalMin, _verticalMax);
            }
            else
            {
                // Free look keeps pitch within ±85 and lets yaw turn without limit. The flag makes
                // the next clamp request start from the reference yaw.
                _resetUpdateClamp = true;
                _rotationY = Mathf.Clamp(_rotationY, _minimumY, _maximumY);
            }
        }

        // The yaw becomes a rotation that, when a reference direction is set, is composed with
        // that direction's look rotation, so clamped yaw is measured relative to it. Only the
        // resulting yaw is kept; pitch comes straight from _rotationY and roll is zeroed.
        Quaternion yQuaternion = Quaternion.Euler(0, _rotationX, 0);
        if (_angle != Vector3.zero)
        {
            yQuaternion *= Quaternion.LookRotation(_angle);
        }

        Vector3 eulerAngleOutput = transform.eulerAngles;
        eulerAngleOutput.x = _rotationY;
        eulerAngleOutput.y = yQuaternion.eulerAngles.y;
        eulerAngleOutput.z = 0;

        // The blend factor is deltaTime * 10 / smoothing. At 60 fps with smoothing 0.5, the
        // transform moves about a third of the way each frame; with the clamped smoothing of 2,
        // about a twelfth.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(eulerAngleOutput), Time.deltaTime * 10f / smoothing);
    }

    public void DoAimAssist()
    {
        // Casts a sphere of radius 2 up to 30 units along the camera's forward axis against the
        // aim-assist layers. Any hit lowers both sensitivities to 2.5; otherwise the option values
        // return.
        if (Physics.SphereCast(new Ray(_camera.transform.position, _camera.transform.forward), 2,
            30, _aimAssistLayerMask.value))
        {
            _sensitivityX = _aimAssistSensitivityX;
            _sensitivityY = _aimAssistSensitivityY;
        }
        else
        {
            ResetAimAssist();
        }
    }

    public void ResetAimAssist()
    {
        _sensitivityX = _originalSensitivityX;
        _sensitivityY = _originalSensitivityY;
    }


    /// <summary>
    /// Stores the reference direction and seeds yaw from its y component, clamped by the limits in
    /// force before this call. It then picks new limits from the first set flag, in the order
    /// skinning, ledge, ladder, watch, intro; with no flag set, the limits stay as they were.
    /// </summary>
    public void ClampViewToPos(Vector3 rotationAngle)
    {
        _angle = rotationAngle;
        _rotationX = ClampAngle(_angle.y, _horizontalMin, _horizontalMax);

        if (ClampSkinning)
        {
            _verticalMin = -15;
            _verticalMax = 15;
            _horizontalMin = -15;
            _horizontalMax = 15;
        }
        else if (ClampLedge)
        {
            _verticalMin = -35;
            _verticalMax = 85;
            _horizontalMin = -25;
            _horizontalMax = 25;
        }
        else if (ClampLadder)
        {
            _verticalMin = -85;
            _verticalMax = 55;
            _horizontalMin = -90;
            _horizontalMax = 90;
        }
        else if (ClampWatch)
        {
            _verticalMin = -20;
            _verticalMax = 20;
            _horizontalMin = -20;
            _horizontalMax = 20;
        }
        else if (ClampIntro)
        {
            _verticalMin = -60;
            _verticalMax = 60;
            _horizontalMin = -85;
            _horizontalMax = 85;
        }
    }

    /// <summary>
    /// Updates clamp to given position, using the negative and positive clamps as the allowed view range on each axis. A clamp of 0 leaves that axis at its widest range.
    /// </summary>
    public void ClampViewToPosUpdate(Vector3 rotationAngle, float xNegClamp, float xClamp, float yNegClamp, float yClamp, bool lerpAngles = false)
    {
        // The next Update picks up both flags and clears them.
        _clampViewUpdate = true;
        _lerpAngles = lerpAngles;

        if (_resetUpdateClamp)
        {
            _rotationX = ClampAngle(_angle.y, _horizontalMin, _horizontalMax);
        }

        _resetUpdateClamp = false;
        _angle = rotationAngle;

        // A positive limit of 0 removes the limit on that axis: yaw gets ±360 and pitch the
        // free-look ±85, whatever the negative limit is.
        if (xClamp == 0)
        {
            _horizontalMin = -360;
            _horizontalMax = 360;
        }
        else
        {
            _horizontalMin = xNegClamp;
            _horizontalMax = xClamp;
        }

        if (yClamp == 0)
        {
            _verticalMin = _minimumY;
            _verticalMax = _maximumY;
        }
        else
        {
            _verticalMin = yNegClamp;
            _verticalMax = yClamp;
        }
    }

    /// <summary>
    /// Symmetric form: an xClamp of 30 gives yaw limits -30..30.
    /// </summary>
    public void ClampViewToPosUpdate(Vector3 rotationAngle, float xClamp, float yClamp, bool lerpAngles = false)
    {
        ClampViewToPosUpdate(rotationAngle, -xClamp, xClamp, -yClamp, yClamp, lerpAngles);
    }

    /// <summary>
    /// Brings an angle past ±360 back by one turn before clamping. With limits -40..40, 400 becomes
    /// 40 and -370 becomes -10.
    /// </summary>
    private float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    private void MovementTimer()
    {
        // Idle time grows while the summed look axes are zero and resets on any other value.
        if (_player.Input.GetAxis(RewiredAction.Look_Vertical) + _player.Input.GetAxis(RewiredAction.Look_Horizontal) == 0)
        {
            if (_timeSinceLastMoved < 30)
            {
                _timeSinceLastMoved += Time.deltaTime;
            }
        }
        else
        {
            _timeSinceLastMoved = 0;
        }
    }
}
