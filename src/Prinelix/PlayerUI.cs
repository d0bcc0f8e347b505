/*
 * Builds and runs one player's on-screen interface. Create instantiates the PlayerUI prefab from
 * Resources, and SetPlayer then builds the interface. It picks a shared or per-player
 * UserInterface, spawns each configured view under the canvas and hands it to its controller,
 * passes the player to every child component that needs it, and fits the canvas for split screen.
 * Afterwards it suspends input while another player has the main menu or a dialogue open, and
 * closes every collected ICloseOnFallthrough component when the UIFallthrough raises FellThrough.
 */
using Prinelix.Events;
using Prinelix.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Prinelix
{
    /// <summary>
    /// This is an inspector pairing of a controller with the view prefab that CreateUI instantiates
    /// for it; entries without a prefab are skipped.
    /// </summary>
    [System.Serializable]
    public class UiThing
    {
        public ControllerBase Controller;
        public ViewAdapterBase ViewPrefab;
    }

    public class PlayerUI : MonoBehaviour, INeedPlayerComponent
    {
        [SerializeField]
        private UserInterfaceProvider m_pxUserInterfacePrefab;
        private UserInterface m_userInterface;
        
        [SerializeField]
        private Camera _uiCamera;
        [FormerlySerializedAs("_uiCanvas")]
        [SerializeField]
        private Canvas _canvas;
        [SerializeField]
        private UIFallthrough _uiFallthrough;

        [FormerlySerializedAs("_things")]
        [SerializeField]
        private List<UiThing> _controllerViews;

        /// <summary>
        /// These are the child components gathered in CreateUI that are all closed together on a
        /// fallthrough.
        /// </summary>
        private List<ICloseOnFallthrough> fallthroughs = new List<ICloseOnFallthrough>();

        private IPlayer _player;
        public UserInterface UserInterface { get { return m_userInterface; } }
        public Canvas Canvas { get { return _canvas; } }
        IPlayer INeedPlayerComponent.Player { get { return _player; } }

        /// <summary>
        /// Returns null and logs an error if the prefab is missing. The returned UI is not built
        /// until SetPlayer is called on it.
        /// </summary>
        public static PlayerUI Create(IPlayer player)
        {
            var prefab = Resources.Load<PlayerUI>("Prefabs/Player/PlayerUI");
            if (prefab == null)
            {
                Debug.LogError("PlayerUI::Create:: No UI prefab found!");
                return null;
            }

            PlayerUI ui = Object.Instantiate(prefab);
            return ui;
        }

        private void Start()
        {
            _uiFallthrough.FellThrough += UIFallthrough_FellThrough;
        }

        /// <summary>
        /// This is the entry point that builds the UI. The player must be stored before CreateUI
        /// runs, since CreateUI reads the player's Id and camera. The listeners and the Rewired
        /// canvas registration added here are removed in OnDestroy.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;

            CreateUI();

            EventManager.AddListener<MainMenuOpenedEvent>(EventManager_MainMenuOpenedEvent);
            EventManager.AddListener<DialogueOpenedEvent>(EventManager_DialogueOpenedEvent);

            RewiredUtilities.RegisterCanvasForPlayer(_canvas, _player.Id);
        }

        private void OnDestroy()
        {
            EventManager.RemoveListener<MainMenuOpenedEvent>(EventManager_MainMenuOpenedEvent);
            EventManager.RemoveListener<DialogueOpenedEvent>(EventManager_DialogueOpenedEvent);

            RewiredUtilities.UnregisterCanvasForPlayer(_canvas, _player.Id);

            if (_uiFallthrough != null)
            {
                _uiFallthrough.FellThrough -= UIFallthrough_FellThrough;
            }
        }

        private void CreateUI()
        {
            // Player 0 reuses the persistent interface from its provider; every other player gets
            // a new instance parented under this object.
            m_userInterface = _player.Id == 0 ? PersistentUserInterfaceProvider.Instance.GetUserInterface() : Object.Instantiate(m_pxUserInterfacePrefab, transform, false).GetUserInterface();

            // Views are created inside a UserInterfaceContext for this interface, which is
            // disposed when the block ends.
            using (new UserInterfaceContext(m_userInterface))
            {
                for (int i = 0; i < _controllerViews.Count; ++i)
                {
                    var thing = _controllerViews[i];
                    if (thing.ViewPrefab == null)
                    {
                        continue;
                    }

                    var view = Object.Instantiate(thing.ViewPrefab);
                    // Parenting with worldPositionStays false and then resetting local position
                    // and rotation puts the view at the canvas origin, drawn above earlier
                    // siblings.
                    view.transform.SetParent(_canvas.transform, false);
                    view.transform.SetAsLastSibling();
                    view.transform.localPosition = Vector3.zero;
                    view.transform.localRotation = Quaternion.identity;

                    thing.Controller?.SetView(view);
                }
            }

            // This scan runs after the views are parented, so they are included.
            // GetComponentsInChildren without arguments skips inactive objects.
            var components = _canvas.GetComponentsInChildren<MonoBehaviour>();

            foreach (var component in components)
            {
                (component as INeedPlayerComponent)?.SetPlayer(_player);

                var closeOnFallthrough = component as ICloseOnFallthrough;
                if (closeOnFallthrough != null)
                {
                    fallthroughs.Add(closeOnFallthrough);
                }
            }

            // Matches the UI camera's viewport to the player's camera, so in split screen the UI
            // covers only that player's part of the screen.
            _uiCamera.rect = _player.PlayerCamera.Camera.rect;

            // With more than one player, the reference height is doubled (for example, 1920x1080
            // becomes 1920x2160) and matching is weighted 0.7 toward height. The resolution is a
            // struct copy, so it is changed and then assigned back.
            if (Game.PlayerCount > 1)
            {
                var canvasScaler = _canvas.transform.GetComponent<CanvasScaler>();
                canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
                canvasScaler.matchWidthOrHeight = 0.7f;
                var referenceResolution = canvasScaler.referenceResolution;
                referenceResolution.y *= 2;
                canvasScaler.referenceResolution = referenceResolution;
            }

            if (_player.Id > 0)
            {
                // Turn off the graphic raycaster for non-player-one UI
                _canvas.GetComponent<GraphicRaycaster>().enabled = false;
            }
        }

        /// <summary>
        /// The call is forwarded only to the HUD and radial bar controllers, and each is skipped if
        /// not configured; Refresh does the same.
        /// </summary>
        public void Suspend(bool suspend)
        {
            GetController<HudPresenter>()?.Suspend(suspend);
            GetController<RadialBarPresenter>()?.Suspend(suspend);
        }

        public void Refresh(RefreshUIMode mode)
        {
            GetController<HudPresenter>()?.Refresh(mode);
            GetController<RadialBarPresenter>()?.Refresh(mode);
        }

        void EventManager_MainMenuOpenedEvent(MainMenuOpenedEvent e)
        {
            SuspendInput(e.PlayerId, e.Opened);
        }

        void EventManager_DialogueOpenedEvent(DialogueOpenedEvent e)
        {
            SuspendInput(e.PlayerId, e.Opened);
        }

        /// <summary>
        /// Events for this UI's own player are ignored. When another player opens or closes the
        /// main menu or a dialogue, this UI's event system is suspended or resumed to match.
        /// </summary>
        void SuspendInput(int playerId, bool suspend)
        {
            if (_player.Id == playerId)
            {
                return;
            }

            m_userInterface.EventSystem.Suspend(suspend);
        }

        /// <summary>
        /// Returns the first configured controller that casts to TController, or null if none does;
        /// the list is scanned on every call.
        /// </summary>
        public TController GetController<TController>() where TController : Component
        {
            TController controller = null;
            foreach (var thing in _controllerViews)
            {
                var thingController = thing.Controller as TController;
                if (thingController != null)
                {
                    controller = thingController;
                    break;
                }
            }
            return controller;
        }

        /// <summary>
        /// Closes every component collected in CreateUI, in collection order.
        /// </summary>
        private void UIFallthrough_FellThrough()
        {
            for (int i = 0; i < fallthroughs.Count; ++i)
            {
                fallthroughs[i].Close();
            }
        }
    }
}
