/*
 * Tracks how many game hours a food item still needs to cook and drives its cooked and spoiled
 * appearance. Burn converts heat into game hours, and BurnManual deducts them, clamps the
 * remainder and updates the "_Cooked" shader value on every renderer of the food. When the
 * remainder reaches zero it marks the food cooked, adds the cooked name prefix, restarts the spoil
 * clock, awards cooking experience and fires Cooked. Save/Load persist the remaining hours under
 * "cookingPoints", and Load restores the cooked state from them.
 */
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix
{
    public class Cooking : MonoBehaviour
    {
        #region Fields

        [PREFAB_PROCESSOR_GetComponentAttribute]
        [SerializeField]
        private InteractiveObject_FOOD _food = default;
        public InteractiveObject_FOOD Food { get { return _food; } }

        [SerializeField] private bool _hasToBeCooked = false;

        [SerializeField] float _cookingHours = default;

        /// <summary>
        /// Full cooking duration captured in Awake; it is the denominator for the progress and
        /// shader ratios.
        /// </summary>
        [SerializeField, HideInInspector] float _originalCookingHours = default;
        public int PlayerChefID { get { return _playerChefID; } set { _playerChefID = value; } }
        public bool IsCooked { get { return _isCooked; } set { _isCooked = value; } }

        private bool _isCooked = false;

        public UnityEvent BeganCooking = default;
        public UnityEvent Cooked = default;

        [SerializeField]
        private PlayerSkills.ExpSource _skillExpSource = PlayerSkills.ExpSource.FOOD_COOKED_SMALL;

        /// <summary>
        /// -1 means no chef has been assigned, which makes the experience award fall back to player
        /// 0.
        /// </summary>
        private int _playerChefID = -1;
        #endregion

        #region Methods
        private void Awake()
        {
            _originalCookingHours = _cookingHours;
        }

        /// <summary>
        /// Returns the percentage of cooking time still remaining. For example, an original of 2
        /// hours with 0.5 left gives 25. It returns 0 when the item need not be cooked.
        /// </summary>
        public float GetCookingProgress()
        {
            if (_hasToBeCooked && _cookingHours >= 0f)
            {
                var oneDivOriginal = 1 / _originalCookingHours;
                var cookProgr = Mathf.Abs(_cookingHours) * oneDivOriginal;

                return 100f * cookProgr;
            }
            else
            {
                return 0f;
            }
        }

        public void Burn(float heat)
        {
            // Heat acts as a rate, so one frame of game hours times heat is the amount deducted.
            BurnManual(heat * GameTime.DeltaTimeHour);
        }

        public void BurnManual(float hours)
        {
            if (_isCooked)
            {
                return;
            }

            // Exact equality means nothing has been deducted yet, so BeganCooking fires on the
            // first call and again on any call that deducts zero.
            if (_cookingHours == _originalCookingHours)
            {
                BeganCooking?.Invoke();
            }

            _cookingHours -= hours;
            // Keeps the remainder within 0 to the original duration. Example: 0.3 left minus 0.5
            // gives -0.2, which clamps to 0.
            _cookingHours = Mathf.Clamp(_cookingHours, 0f, _originalCookingHours);
            SetCookingInShader();

            if (_cookingHours <= 0f && !_isCooked)
            {
                _isCooked = true;
                Food.DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_COOKED", 0);

                _food.TimePicked = GameTime.Now; // Start counting the spoiling time

                if (PlayerChefID != -1)
                {
                    Prinelix.Events.EventManager.RaiseEvent(new ExperienceEvent(PlayerChefID, PlayerSkills.Skills.COOKING, _skillExpSource));
                }
                else
                {
                    Debug.LogWarning("Cooking:: PlayerChefID not assigned - award exp to LocalPlayer (failsafe)");
                    Prinelix.Events.EventManager.RaiseEvent(new ExperienceEvent(0, PlayerSkills.Skills.COOKING, _skillExpSource));
                }

                Cooked?.Invoke();

                if (Food.Provenance == MeatProvenance.Crab)
                {
                    Prinelix.Events.EventManager.RaiseEvent(new AchievementUnlockEvent(EAchievement.CRABBY_PATTY, transform.position));
                }
            }
        }

        public void SpoilManual()
        {
            SetSpoilingInShader();
        }

        private void SetSpoilingInShader()
        {
            for (int i = 0; i < _food.renderers.Length; i++)
            {
                _food.renderers[i].GetPropertyBlock(_food.PropertyBlock);
                _food.PropertyBlock.SetColor("_Color", new Color(0.83f, 1, 0.73f));
                _food.renderers[i].SetPropertyBlock(_food.PropertyBlock);
            }
        }

        private void SetCookingInShader()
        {
            // Fraction already cooked, used by the shader. Example: an original of 2 with 0.5 left
            // gives 0.75.
            float cooking = _isCooked ? 1f : Mathf.Clamp01(1f - (_cookingHours / _originalCookingHours));
            for (int i = 0; i < _food.renderers.Length; i++)
            {
                _food.renderers[i].GetPropertyBlock(_food.PropertyBlock);
                _food.PropertyBlock.SetFloat("_Cooked", cooking);
                _food.renderers[i].SetPropertyBlock(_food.PropertyBlock);
            }
        }

        /// <summary>
        /// Reapplies the cooking value to the renderers whenever the application regains focus.
        /// </summary>
        void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                SetCookingInShader();
            }
        }

        #region SaveAndLoad
        public JObject Save()
        {
            JObject obj = new JObject();
            obj.AddField("cookingPoints", JSerializer.Serialize(_cookingHours));
            return obj;
        }

        public void Load(JObject data)
        {
            // The loaded value is not clamped, and loading fires none of the BeganCooking,
            // experience or Cooked events.
            _cookingHours = data.GetField("cookingPoints").GetValue<float>();
            if (_cookingHours <= 0f)
            {
                Food.DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_COOKED", 0);
                _isCooked = true;
            }
            SetCookingInShader();
        }
        #endregion
        #endregion
    }
}
