using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Renmelia;
using Rewired;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Registers itself in the registry from Awake, which also runs in the editor because of
    /// ExecuteInEditMode.
    /// </summary>
    [ExecuteInEditMode]
    public class Player : MonoBehaviour, IPlayer, ISaveable
    {
        public int Id { get; set; }
        public int Gender { get; set; }

        /// <summary>
        /// This player's camera component.
        /// </summary>
        public PlayerCamera PlayerCamera
        {
            get { return _playerCamera; }
        }
        private PlayerCamera _playerCamera;

        /// <summary>
        /// This player's UI component.
        /// </summary>
        public PlayerUI PlayerUI
        {
            get { return _playerUI; }
        }
        private PlayerUI _playerUI;

        #region UnityComponents
        /// <summary>
        /// This player's character controller, for animations and input.
        /// </summary>
        
        public Character Character
        {
            get { return _character; }
        }
        [SerializeField] private Character _character;

        /// <summary>
        /// This player's controller.
        /// </summary>
        public Movement Movement
        {
            get { return _movement; }
        }
        [SerializeField] private Movement _movement;

        /// <summary>
        /// This player's stats.
        /// </summary>
        public Statistics Statistics
        {
            get { return _statistics; }
        }
        [SerializeField] private Statistics _statistics;

        /// <summary>
        /// This player's inventory.
        /// </summary>
        public Inventory Inventory
        {
            get { return _inventory; }
        }
        [SerializeField] private Inventory _inventory;

        /// <summary>
        /// This player's holder.
        /// </summary>
        public Holder Holder
        {
            get { return _holder; }
        }
        [SerializeField] private Holder _holder;

        /// <summary>
        /// This player's crafting interface.
        /// </summary>
        public Crafter Crafter
        {
            get { return _crafter; }
        }
        [SerializeField] private Crafter _crafter;

        /// <summary>
        /// This player's input handler.
        /// </summary>
        public GameInputController GameInput
        {
            get { return _gameInput; }
        }
        [SerializeField] private GameInputController _gameInput;

        /// <summary>
        /// This player's watch.
        /// </summary>
        public WatchController Watch
        {
            get { return _watch; }
        }
        [SerializeField] private WatchController _watch;

        /// <summary>
        /// This player's spy glass tool.
        /// </summary>
        public SpyGlass SpyGlass
        {
            get { return _spyGlass; }
        }
        [SerializeField] private SpyGlass _spyGlass;

        /// <summary>
        /// This player's audiolistener thingy.
        /// </summary>
        public Audio Audio
        {
            get { return _audio; }
        }
        [SerializeField] private Audio _audio;

        /// <summary>
        /// Developer-mode shenanigans.
        /// </summary>
        public DeveloperMode DeveloperMode
        {
            get { return _developerMode; }
        }
        [SerializeField] private DeveloperMode _developerMode;

        /// <summary>
        /// Defines Player's core skills for increasing damage, harvest amount, stamina, melee, shotgun, hunger, and thirst resistance.
        /// </summary>
        public PlayerSkills PlayerSkills
        {
            get { return _playerSkills; }
        }
        [SerializeField] private PlayerSkills _playerSkills;

        /// <summary>
        /// Player's experience component.
        /// </summary>
        public PlayerExperience PlayerExperience
        {
            get { return _playerExperience; }
        }
        [SerializeField] private PlayerExperience _playerExperience;

        /// <summary>
        /// Player's hotkey controller.
        /// </summary>
        [SerializeField] private HotkeyController _hotkeys;

        /// <summary>
        /// Player's Achievements.
        /// </summary>
        public Achievements Achievements
        {
            get { return _achievements; }
        }
        [SerializeField] private Achievements _achievements;

        /// <summary>
        /// This player's input.
        /// </summary>
        public Rewired.Player Input { get; private set; }
        #endregion

        /// <summary>
        /// Every instance joins the registry on Awake, before CreatePlayers assigns its Id, input,
        /// camera and UI.
        /// </summary>
        private void Awake()
        {
            PlayerRegistry.Add(this);
        }

        /// <summary>
        /// Also removes this player's camera and UI objects, which live outside the player object.
        /// </summary>
        private void OnDestroy()
        {
            PlayerRegistry.Destroy(this);
        }

        /// <summary>
        /// Requires every serialized component to be assigned; any missing one throws and leaves
        /// later components without a player.
        /// </summary>
        public void InitializeComponents()
        {
            _character.SetPlayer(this);
            _movement.SetPlayer(this);
            _statistics.SetPlayer(this);
            _inventory.SetPlayer(this);
            _holder.SetPlayer(this);
            _crafter.SetPlayer(this);
            _gameInput.SetPlayer(this);
            _watch.SetPlayer(this);
            _audio.SetPlayer(this);
            _developerMode.SetPlayer(this);
            _playerSkills.SetPlayer(this);
            _playerExperience.SetPlayer(this);
            _hotkeys.SetPlayer(this);
            _spyGlass.SetPlayer(this);
            _achievements.SetPlayer(this);
        }

        public void SetInput(Rewired.Player input)
        {
            this.Input = input;
        }

        public void SetCamera(PlayerCamera playerCamera)
        {
            _playerCamera = playerCamera;
        }

        public void SetUI(PlayerUI playerUI)
        {
            _playerUI = playerUI;
        }

        #region Saving & Loading

        /// <summary>
        /// The field names written here must match those read in Load.
        /// </summary>
        public JObject Save()
        {
            JObject data = new JObject();

            // Submit save requests to components that need saving.
            var movementData = SavingUtilities.Save(_movement);
            data.AddField("Movement", movementData);
            var statisticsData = SavingUtilities.Save(_statistics);
            data.AddField("Statistics", statisticsData);
            var inventoryData = SavingUtilities.Save(_inventory);
            data.AddField("Inventory", inventoryData);
            // Saving still continues after a null inventory; the notice is only raised for player
            // 0 whichever player failed.
            if(inventoryData == null || inventoryData.IsNull())
            {
                Debug.LogError("NULL INVENTORY!");
                LocalizedNotification locInventoryNotif = new LocalizedNotification(new Notification());
                locInventoryNotif.Priority = NotificationPriority.Immediate;
                locInventoryNotif.Duration = 8.0f;
                locInventoryNotif.PlayerId = 0;
                locInventoryNotif.MessageText.SetTerm("NULL INVENTORY! THIS SHOULD NOT HAPPEN, PLEASE CONTACT BRAVANIA ON THE STEAM FORUMS.");
                locInventoryNotif.Raise();
            }
            var holderData = SavingUtilities.Save(_holder);
            data.AddField("Holder", holderData);
            var crafterData = SavingUtilities.Save(_crafter);
            data.AddField("Crafter", crafterData);
            var skillData = SavingUtilities.Save(_playerSkills);
            data.AddField("Skills", skillData);
            var hotkeyData = SavingUtilities.Save(_hotkeys);
            data.AddField("Hotkeys", hotkeyData);
            var achievementData = SavingUtilities.Save(_achievements);
            data.AddField("Achievements", achievementData);

            return data;
        }

        /// <summary>
        /// The crafter is loaded before the other components so that input-dependent loads do not
        /// fire crafter events.
        /// </summary>
        public void Load(JObject data)
        {
            // For all things input dependent,
            // we don't want to trigger the crafter events, ever.
            // Therefore, we're loading that first.
            var crafterData = data.GetField("Crafter");
            _crafter.Load(crafterData);
            
            var movementData = data.GetField("Movement");
            _movement.Load(movementData);
            var statisticsData = data.GetField("Statistics");
            _statistics.Load(statisticsData);
            var inventoryData = data.GetField("Inventory");
            _inventory.Load(inventoryData);
            var holderData = data.GetField("Holder");
            _holder.Load(holderData);
            var skillData = data.GetField("Skills");
            // Skills, Hotkeys and Achievements may be absent from older data, so they are loaded only when
            // present; the earlier fields are passed through even when missing.
            if (skillData != null)
                _playerSkills.Load(skillData);
            var hotkeyData = data.GetField("Hotkeys");
            if (hotkeyData != null)
                _hotkeys.Load(hotkeyData);
            var achievementData = data.GetField("Achievements");
            if (achievementData != null)
                SavingUtilities.Load(_achievements, achievementData);
        }

        #endregion

        /// <summary>
        /// Explicit implementation so IPlayer can expose the MonoBehaviour's transform.
        /// </summary>
        Transform IPlayer.transform
        {
            get { return transform; }
        }
    }
}
