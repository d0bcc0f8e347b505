/*
 * Plays the intro as a chain of MEC coroutines. Start waits for level loading and the local
 * player, then StartScene launches WakeUp, and each stage starts the next through LoosingAltitude,
 * CrashImpactWater, LandedInWater and EndScene. ToggleLighting and LandedCrashExplosions run
 * alongside as endless loops. Each handle is kept in a field so that LoadNewGame can stop whatever
 * is running, whether the escape action skips the intro or EndScene finishes it. Physics.gravity
 * and the pixel light count are changed globally during the scene and restored in LoadNewGame
 * before the main menu presenter loads the next level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prinelix.UI;
using MEC;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.PostProcessing;
using Prinelix.Utilities;

namespace Prinelix.Intro
{
    public class PrivateJet : MonoBehaviour
    {
        IPlayer _player;
        GameObject _sceneContainer;
        AudioSource _audioSource;
        /// <summary>
        /// Saved by SetupControls and written back in LoadNewGame, so SetupControls must run before
        /// any path into LoadNewGame.
        /// </summary>
        int _originalPixelLights;
        /// <summary>
        /// Becomes true 4 s into WakeUp; until then Update ignores the escape action.
        /// </summary>
        bool _canSkipIntro = false;

        [SerializeField] GameObject _jetCrashed;
        [SerializeField] GameObject _jetNonCrashed;
        /// <summary>
        /// Camera target while the player is seated; CrashImpactWater moves its position, and
        /// LoosingAltitude and CameraTiltEffect rotate it.
        /// </summary>
        [FormerlySerializedAs("_sittingPos")] [SerializeField] Transform _sittingCameraTarget;
        [SerializeField] Transform _playerControllerPos;
        [SerializeField] GameObject _jetComplete, _jetDamaged;
        [SerializeField] GameObject _explosion;
        [SerializeField] Transform _explosionPos;
        [SerializeField] GameObject _monitor, _backLights;
        [SerializeField] Light _backLight;
        [SerializeField] Transform _playerCrashPosition;

        [SerializeField] AudioSource _randomTurbulence;
        [SerializeField] AudioClip _wakeAudio, _crashAudio, _beltWarning;

        [SerializeField] GameObject _crashedMonitor;
        [SerializeField] Transform _underwaterProps;

        /// <summary>
        /// Used for the recurring blasts after landing and for the final blast in EndScene,
        /// separate from _explosion, which is used mid-flight.
        /// </summary>
        [SerializeField] GameObject explosion;
        [SerializeField] GameObject[] explosionPositions;

        [SerializeField] AudioSource _jetEngine;

        [SerializeField] Transform _finalExplosionPos; 
        [SerializeField] GameObject _femaleDummy;
        [SerializeField] GameObject _maleDummy;

        /// <summary>
        /// Handles for every coroutine the scene starts, kept so that LoadNewGame can kill them all
        /// at once.
        /// </summary>
        CoroutineHandle _wakeUpSequence,
                        _loosingAltitudeSequence,
                        _toggleLightingSequence,
                        _crashImpactWaterSequence,
                        _landedInWaterSequence,
                        _landingCrashExplosionsSequence,
                        _endSceneSequence;

        /// <summary>
        /// Polls once per frame, first until the level loader is idle and then until PlayerRegistry
        /// has a local player, so setup never runs against a missing player.
        /// </summary>
        IEnumerator Start()
        {
            _sceneContainer = transform.parent.gameObject;

            while (LevelLoader.IsLoading())
            {
                yield return null;
            }

            while (_player == null)
            {
                AssignPlayer();
                yield return null;
            }

            SetupPlayers();
            SetupControls();

            StartScene();

            // Only one of the two seated dummies is shown, chosen by the gender in the custom
            // settings.
            var femaleCharacter = Options.CustomSettings.CharacterGender == GameCharacterGender.FEMALE;

            _femaleDummy.SetActive(femaleCharacter);
            _maleDummy.SetActive(!femaleCharacter);
        }

        void AssignPlayer()
        {
            _player = PlayerRegistry.LocalPlayer;
        }

        /// <summary>
        /// Moves the local player to the controller position, gives Movement a fresh IsBusy
        /// condition, makes it invincible and points the camera at the seated target. It then hides
        /// the player object until LandedInWater re-enables it.
        /// </summary>
        void SetupPlayers()
        {
            _player.transform.position = _playerControllerPos.position;
            _player.Movement.IsBusy = new Condition();
            _player.Movement.IntroSceneSetup();
            _player.Statistics.Invincible = true;
            _player.PlayerCamera.CameraMovement.SetCameraTarget(_sittingCameraTarget);
            _player.transform.gameObject.SetActive(false);

            foreach (var p in PlayerRegistry.AllPlayers)
            {
                // With worldPositionStays false, each player keeps its local position and rotation
                // under the new parent, which places every player inside the intro's container.
                p.transform.SetParent(_sceneContainer.transform, false);

                p.transform.SetAsFirstSibling();
            }
        }

        void SetupControls()
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            // Sets the clock to 23 in military time and makes sure it is running.
            GameTime.Instance.MilitaryTime = 23f;
            GameTime.Instance.Paused = false;
            _originalPixelLights = QualitySettings.pixelLightCount;
            // More lights can render per pixel during the scene; the old limit is stored first so
            // LoadNewGame can restore it.
            QualitySettings.pixelLightCount = 10;
        }

        void Update()
        {
            // Skips input while a scene is loading and before Start has found a player.
            if (LevelLoader.IsLoadingScene())
            {
                return;
            }

            if (_player == null)
            {
                return;
            }

            // The escape action only ends the intro once _canSkipIntro is set; pressing it earlier
            // does nothing.
            if (_player.Input.GetButtonShortPress(RewiredAction.UI_Escape))
            {
                if (_canSkipIntro)
                {
                    LoadNewGame();
                    return;
                }
            }
        }

        void StartScene()
        {
            // The engine pitch is set here and not changed again in this class.
            _jetEngine.pitch = 0.75f;
            _backLights.SetActive(false);
            // The AudioSource is fetched here, so WakeUp and the later stages depend on StartScene
            // having run first.
            _audioSource = GetComponent<AudioSource>();
            _wakeUpSequence = Timing.RunCoroutine(WakeUp());
        }

        /// <summary>
        /// The waits add up to 5.5 s (2 + 2 + 0.5 + 1) before LoosingAltitude starts. Mouse look
        /// stays disabled for the first 4.5 s, and ClampViewToPos is given the player body's
        /// normalized forward vector.
        /// </summary>
        IEnumerator<float> WakeUp()
        {
            _player.PlayerCamera.transform.forward = _sittingCameraTarget.forward;
            _player.PlayerCamera.MouseLook.transform.forward = _sittingCameraTarget.forward;

            var rotationAngle = _player.transform.forward;
            rotationAngle.Normalize();

            _player.PlayerCamera.MouseLook.ClampViewToPos(rotationAngle);
            _player.PlayerCamera.MouseLook.ClampIntro = true;
            _player.PlayerCamera.MouseLook.enabled = false;

            yield return Timing.WaitForSeconds(2.0f);

            _player.PlayerCamera.CameraMovement.ShakeCamera(0.5f, 0.05f);
            _audioSource.PlayOneShot(_wakeAudio);

            yield return Timing.WaitForSeconds(2.0f);

            _audioSource.PlayOneShot(_beltWarning);

            // From here on the escape action can skip straight to LoadNewGame.
            _canSkipIntro = true;

            yield return Timing.WaitForSeconds(0.5f);
            _player.PlayerCamera.MouseLook.enabled = true;

            _backLight.intensity = 0;
            _backLights.SetActive(true);

            while(_backLight.intensity < 1)
            {
                _backLight.intensity += Time.deltaTime * 0.1f;
            }

            yield return Timing.WaitForSeconds(1.0f);

            _loosingAltitudeSequence = Timing.RunCoroutine(LoosingAltitude());
        }

        /// <summary>
        /// Stages the in-flight failure over 30.7 s of waits (8 + 1 + 2 + 0.5 + 0.2 + 9 + 10):
        /// turbulence, crash sound, sparks, a swap from the intact to the damaged jet model,
        /// shifting gravity and a camera tilt. It then hands over to CrashImpactWater.
        /// </summary>
        IEnumerator<float> LoosingAltitude()
        {
            _player.transform.position = _playerControllerPos.position;
            _player.PlayerCamera.CameraMovement.SetCameraTarget(_sittingCameraTarget);
            // Increments the Condition created in SetupPlayers; LandedInWater replaces it with a
            // fresh one rather than decrementing it.
            _player.Movement.IsBusy++;

            yield return Timing.WaitForSeconds(8.0f);

            _randomTurbulence.Play();

            yield return Timing.WaitForSeconds(1.0f);

            _player.PlayerCamera.CameraMovement.ShakeCamera(2.4f, 0.1f);

            yield return Timing.WaitForSeconds(2.0f);

            _audioSource.PlayOneShot(_crashAudio);

            yield return Timing.WaitForSeconds(0.5f);

            var sparks = Instantiate(_explosion, _explosionPos.position, Quaternion.identity);
            sparks.transform.parent = _sceneContainer.transform;

            // The FOV tween reads the current field of view when it is called, so the +25 issued
            // after the 0.2 s wait takes the view back from the narrowed value to where it
            // started.
            CameraSpeedEffect(-25f, 0.2f);

            _player.PlayerCamera.CameraMovement.ShakeCamera(0.2f, 1f);

            yield return Timing.WaitForSeconds(0.2f);

            CameraSpeedEffect(25f, 0.35f);

            _jetDamaged.SetActive(true);
            _jetComplete.SetActive(false);

            // Physics.gravity is global, so every rigidbody in the loaded scenes is pulled along
            // this vector until ResetGravity runs.
            ChangeGravity(new Vector3(-3.0f, 3.0f, 10.0f));
            // The x of -12 matches the value UpdateCameraTiltEffect writes, so the later tilt
            // changes only z, from 5 toward 45 degrees.
            _sittingCameraTarget.localEulerAngles = new Vector3(-12.0f, 0f, 5.0f);

            _player.PlayerCamera.CameraMovement.ShakeCamera(19.0f, 0.07f);

            // Runs until LandedInWater kills it; LoadNewGame also kills it if the intro is skipped
            // first.
            _toggleLightingSequence = Timing.RunCoroutine(ToggleLighting());

            yield return Timing.WaitForSeconds(9.0f);

            CameraTiltEffect(45.0f, 9.0f);

            ChangeGravity(new Vector3(-9.0f, 9.0f, 1.0f));

            yield return Timing.WaitForSeconds(10.0f);

            _crashImpactWaterSequence = Timing.RunCoroutine(CrashImpactWater());
        }

        /// <summary>
        /// Applies a zero-damage hit, shakes the camera, reverses gravity, then fades out while the
        /// seated camera target drifts forward. LandedInWater begins about 4 s later (0.5 + 0.5 +
        /// 3).
        /// </summary>
        IEnumerator<float>CrashImpactWater()
        {
            _player.Statistics.ApplyDamage(0, "");

            _player.PlayerCamera.CameraMovement.ShakeCamera(1f, 0.15f);

            ChangeGravity(new Vector3(3.0f, 0f, -12.0f));

            yield return Timing.WaitForSeconds(0.5f);

            Fader.Instance.FadeOut(0.3f);

            float timer = 0f;

            while(timer < 0.5f)
            {
                // Each frame closes a Time.deltaTime * 6 fraction of the remaining distance to a
                // point one unit in front of the controller position, which is about 10 percent
                // per frame at 60 fps for 0.5 s.
                _sittingCameraTarget.position = Vector3.Lerp(_sittingCameraTarget.position,
                    _playerControllerPos.position + _playerControllerPos.forward,
                    Time.deltaTime * 6f);

                timer += Time.deltaTime;
                yield return 0f;
            }

            yield return Timing.WaitForSeconds(3.0f);

            _landedInWaterSequence = Timing.RunCoroutine(LandedInWater());
        }
        
        /// <summary>
        /// Shows the player at the crash position, with normal gravity and the crashed jet model
        /// active, and fades in over 2 s. It then returns mouse control and loops each frame until
        /// the player reaches a fixed point.
        /// </summary>
        IEnumerator<float> LandedInWater()
        {
            Timing.KillCoroutines(_toggleLightingSequence);
            _player.transform.gameObject.SetActive(true);
            _player.transform.position = _playerCrashPosition.position;

            _player.PlayerCamera.MouseLook.enabled = false;

            _player.PlayerCamera.CameraMovement.ResetCameraTarget();

            ResetGravity();

            _jetNonCrashed.SetActive(false);
            _jetCrashed.SetActive(true);

            yield return Fader.Instance.FadeIn_Async(2.0f);

            // A fresh Condition discards the increment made in LoosingAltitude.
            _player.Movement.IsBusy = new Condition();

            _player.PlayerCamera.MouseLook.enabled = true;
            _player.PlayerCamera.MouseLook.ClampIntro = false;

            _player.PlayerCamera.CameraMovement.ShakeCamera(1f, 0.05f);

            _landingCrashExplosionsSequence = Timing.RunCoroutine(LandedCrashExplosions());

            // PrivateJetTutorial polls this flag before it raises its objective notification.
            PrivateJetTutorial.Instance.FindLifeRaft = true;

            // A random row of the Perlin noise field, so the monitor's flicker pattern differs on
            // each run.
            float random = UnityEngine.Random.Range(0.0f, Int32.MaxValue);

            var playerNearRaft = false;

            while (playerNearRaft == false)
            {
                // The loop ends once the player is within 3 units of this fixed world point,
                // measured across all three axes.
                playerNearRaft = Vector3.Distance(_player.transform.position, new Vector3(-6.7f, 0f, 1.78f)) < 3.0f ? true : false;

                foreach (Transform t in _underwaterProps)
                {
                    t.Rotate(new Vector3(16f, 8f, 0f) * Time.deltaTime, Space.Self);
                }

                // In water, the engine's low-pass filter is on while the player is not floating
                // and off while floating; out of water it keeps its last state.
                if (_player.Movement.inWater)
                {
                    _jetEngine.GetComponent<AudioLowPassFilter>().enabled = !_player.Movement.isFloating;
                }
                
                float noise = Mathf.PerlinNoise(random, Time.time * 2);
                // Lerp from 0 to 1 clamps the noise to that range, so the monitor shows whenever
                // the sampled value is above 0.5.
                float onoff = Mathf.Lerp(0.0f, 1.0f, noise);
                _crashedMonitor.SetActive(onoff > 0.5f);

                yield return 0f;
            }

            _endSceneSequence = Timing.RunCoroutine(EndScene());
        }

        /// <summary>
        /// Loops until killed, which only LoadNewGame does. The integer Range(5, 15) gives
        /// whole-second waits of 5 to 14, and the integer Range over the array excludes Length, so
        /// the index stays in bounds.
        /// </summary>
        IEnumerator<float> LandedCrashExplosions()
        {
            while(true)
            {
                yield return Timing.WaitForSeconds(UnityEngine.Random.Range(5, 15));

                var sparks = Instantiate(explosion, explosionPositions[UnityEngine.Random.Range(0, explosionPositions.Length)].transform.position, Quaternion.identity);
                sparks.transform.parent = _sceneContainer.transform;

                _player.PlayerCamera.CameraMovement.ShakeCamera(1.5f, 0.015f);
            }
        }

        /// <summary>
        /// Takes control away again, sets off the final blast, stops the engine and fades out.
        /// </summary>
        IEnumerator<float> EndScene()
        {
            _player.Movement.IsBusy++;
            _player.PlayerCamera.MouseLook.enabled = false;

            _player.PlayerCamera.CameraMovement.ShakeCamera(1f, 0.5f);
            CameraSpeedEffect(25f, 0.2f);

            var expl = Instantiate(explosion, _finalExplosionPos.position, Quaternion.identity);
            expl.transform.parent = _sceneContainer.transform;
            _jetEngine.Stop();

            yield return Timing.WaitForSeconds(0.3f);

            _player.Statistics.ApplyDamage(0, "");
            Fader.Instance.FadeOut(0.25f);

            // Lowers the global listener volume by 0.25 per second, so a full volume of 1 takes 4
            // s to reach zero.
            while(AudioListener.volume > 0)
            {
                AudioListener.volume -= 0.25f * Time.deltaTime;
                yield return 0f;
            }

            yield return Timing.WaitForSeconds(1f);

            // The key is written only when the scene runs to its end, not when it is skipped
            // through Update.
            PlayerPrefs.SetInt("Completed_Tutorial",1);
            
            LoadNewGame();
        }

        /// <summary>
        /// Tweens the main camera's field of view by fov degrees, relative to its value at call
        /// time, over duration seconds.
        /// </summary>
        void CameraSpeedEffect(float fov, float duration)
        {
            LeanTween.value(gameObject, UpdateCameraSpeedEffect, Camera.main.fieldOfView, Camera.main.fieldOfView + fov, duration);
        }

        void UpdateCameraSpeedEffect(float fov)
        {
            Camera.main.fieldOfView = fov;
        }

        /// <summary>
        /// Tweens the z angle from its current value to maxTilt, and UpdateCameraTiltEffect
        /// rewrites the whole rotation at each step.
        /// </summary>
        void CameraTiltEffect(float maxTilt, float duration)
        {
            LeanTween.value(gameObject, UpdateCameraTiltEffect, _sittingCameraTarget.localEulerAngles.z, maxTilt, duration);
        }

        void UpdateCameraTiltEffect(float maxTilt)
        {
            _sittingCameraTarget.localEulerAngles = new Vector3(-12.0f, 0f, maxTilt);
        }

        /// <summary>
        /// Switches the back lights and the monitor together from one Perlin sample per frame,
        /// sampled faster (Time.time * 3) than the crashed monitor in LandedInWater.
        /// </summary>
        IEnumerator<float>ToggleLighting()
        {
            float random = UnityEngine.Random.Range(0.0f, Int32.MaxValue);

            while(true)
            {
                float noise = Mathf.PerlinNoise(random, Time.time * 3);
                float onoff = Mathf.Lerp(0.0f, 1.0f, noise);
                _backLights.SetActive(onoff > 0.5f);
                _monitor.SetActive(onoff > 0.5f);

                yield return 0f;
            }
        }

        private void ChangeGravity(Vector3 value)
        {
            Physics.gravity = value;
        }

        /// <summary>
        /// Restores a downward gravity of 9.81. It is called on landing and again in LoadNewGame,
        /// so skipping mid-flight does not leave gravity tilted.
        /// </summary>
        private void ResetGravity()
        {
            ChangeGravity(new Vector3(0, -9.81f, 0));
        }

        /// <summary>
        /// Shared exit for skipping and for the natural end. It kills every stored coroutine before
        /// the scene container is destroyed, restores the global settings and hands off to the main
        /// menu presenter.
        /// </summary>
        private void LoadNewGame()
        {
            Timing.KillCoroutines(_wakeUpSequence);
            Timing.KillCoroutines(_loosingAltitudeSequence);
            Timing.KillCoroutines(_toggleLightingSequence);
            Timing.KillCoroutines(_crashImpactWaterSequence);
            Timing.KillCoroutines(_landedInWaterSequence);
            Timing.KillCoroutines(_landingCrashExplosionsSequence);
            Timing.KillCoroutines(_endSceneSequence);

            ResetGravity();

            QualitySettings.pixelLightCount = _originalPixelLights;

            _sceneContainer.Destroy();

            Game.State = GameState.NewGame_Create;
            Fader.Instance.FadeOut(0f);

            var mainMenuPresenter = FindObjectOfType<MainMenuPresenter>();

            // Without a MainMenuPresenter, the state is still set to NewGame_Create but no level is
            // loaded.
            if(mainMenuPresenter == null)
            {
                return;
            }

            mainMenuPresenter.LoadLevel(3, LoadSceneMode.Additive);
        }
    }
}
