/*
 * Counts down the smoking hours of a food item. When the count reaches zero, it marks the food as
 * smoked and makes it non-spoilable, swaps the COOKED prefix for SMOKED, awards cooking experience
 * and fires Smoked. Smoking progress is written to the "_Smoked" shader property of each of the
 * food's renderers. Save and Load persist only the remaining hours.
 */
using UnityEngine;
using UnityEngine.Events;
using Prinelix;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix {
public class Smoking : MonoBehaviour {

    [PREFAB_PROCESSOR_GetComponent, SerializeField] private InteractiveObject_FOOD _food;
    [SerializeField] private float _smokingHours;

    [SerializeField, HideInInspector] private float _originalSmokingHours;
    [SerializeField] private PlayerSkills.ExpSource _skillExpSource = PlayerSkills.ExpSource.FOOD_COOKED_SMALL;

    public UnityEvent Smoked;

    private bool _isSmoked;

    private int _playerChefID = -1;

    public InteractiveObject_FOOD Food => _food;

    public bool IsSmoked => _isSmoked;

    public int PlayerChefID {

        get { return _playerChefID; }
        set { _playerChefID = value; }
    }

    private void Awake() {

        // Captured in Awake, before any Load, so the shader ratio is always taken against the
        // prefab's full duration.
        _originalSmokingHours = _smokingHours;
    }

    public void Smoke() {

        SmokeManual(GameTime.DeltaTimeHour);
    }

    public void SmokeManual(float hours) {

        if (_isSmoked) {

            return;
        }

        _smokingHours -= hours;
        // The clamp keeps the hours within range; for example, 1 hour left minus 1.5 gives 0.
        _smokingHours = Mathf.Clamp(_smokingHours, 0f, _originalSmokingHours);
        SetSmokingInShader();

        if (_smokingHours <= 0) {

            _isSmoked = true;

            _food.Spoilable = false;

            Food.DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_SMOKED", 0);
            Food.DisplayNamePrefixes.Remove("ITEM_DISPLAY_NAME_PREFIX_COOKED");

            if (PlayerChefID != -1) {

                EventManager.RaiseEvent(new ExperienceEvent(PlayerChefID, PlayerSkills.Skills.COOKING, _skillExpSource));
            } else {

                Debug.LogWarning("Smoking:: PlayerChefID not assigned - will not award exp");
                // Without a chef ID, the experience is raised for player ID 0.
                EventManager.RaiseEvent(new ExperienceEvent(0, PlayerSkills.Skills.COOKING, _skillExpSource));
            }

            Smoked?.Invoke();
        }
    }

    private void SetSmokingInShader() {

        // For example, 1 of 4 hours remaining gives 0.75.
        float percentage = _isSmoked ? 1 : Mathf.Clamp01(1 - _smokingHours / _originalSmokingHours);

        for (int i = 0; i < _food.renderers.Length; i++) {

            _food.renderers[i].GetPropertyBlock(_food.PropertyBlock);
            _food.PropertyBlock.SetFloat("_Smoked", percentage);
            _food.renderers[i].SetPropertyBlock(_food.PropertyBlock);
        }
    }

    // wait for app focus to avoid spoiling on menu exit
    private void OnApplicationFocus(bool focus) {

        if (focus) {

            // Reapplies the shader value when the application regains focus.
            SetSmokingInShader();
        }
    }

    #region SAVEABLE

    /// <summary>
    /// Save instance data.
    /// </summary>
    public JObject Save() {

        var data = new JObject();
        // Only the remaining hours are saved; the smoked flag is derived again on load.
        data.AddField("SmokingHours", _smokingHours);

        return data;
    }

    /// <summary>
    /// Load the specified data.
    /// </summary>
    /// <param name="data">Data.</param>
    public void Load(JObject data) {

        _smokingHours = data.GetField("SmokingHours").GetValue<float>();

        // The smoked state is restored without events, experience or a change to Spoilable; the
        // food restores its own spoilable flag from its saved data.
        if (_smokingHours <= 0) {

            Food.DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_SMOKED", 0);
            Food.DisplayNamePrefixes.Remove("ITEM_DISPLAY_NAME_PREFIX_COOKED");

            _isSmoked = true;
        }

        SetSmokingInShader();
    }

    #endregion
}
}
