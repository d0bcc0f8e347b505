/*
 * Maps each ExpSource value to an experience reward. Rewards are edited as a serialized list of
 * pairs, and a lookup dictionary is built from that list. OnValidate resizes the list to match the
 * enum, then rebuilds the dictionary. GetExp builds the dictionary if it is missing, then looks up
 * the source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Prinelix.PlayerSkills;

[Serializable]
[CreateAssetMenu(fileName = "Exp Rewards", menuName = "Player Skills/Exp Rewards")]
public class SkillsExpRewardsAsset : ScriptableObject
{
    [Serializable]
    class ExpPair
    {
        public ExpSource source;
        public float value;

        public ExpPair(ExpSource source, float value)
        {
            this.source = source;
            this.value = value;
        }
    }

    [SerializeField]
    private List<ExpPair> _expRewards;
    /// <summary>
    /// Unity does not serialize Dictionary fields, so this is null after loading until it is
    /// rebuilt from the list.
    /// </summary>
    [SerializeField]
    private Dictionary<ExpSource, float> _rewardsDictionary;

    private void OnValidate()
    {
        // The list is only rebuilt when it already exists and its count differs from the number of
        // enum values.
        if (_expRewards != null && _expRewards.Count != Enum.GetValues(typeof(ExpSource)).Length)
        {
            _expRewards = new List<ExpPair>();

            foreach (ExpSource source in Enum.GetValues(typeof(ExpSource)))
            {
                // Values already in the dictionary are carried over, so adding an enum member
                // keeps the old rewards and gives the new source 1.
                _expRewards.Add(new ExpPair(source, _rewardsDictionary != null && _rewardsDictionary.ContainsKey(source) ? _rewardsDictionary[source] : 1f));
            }
        }

        RecreateDictionary();
    }

    void RecreateDictionary()
    {
        _rewardsDictionary = new Dictionary<ExpSource, float>();

        // Add throws if two pairs in the list share a source.
        foreach (var pair in _expRewards)
        {
            _rewardsDictionary.Add(pair.source, pair.value);
        }
    }

    public float GetExp(ExpSource source)
    {
        if (_rewardsDictionary == null)
            RecreateDictionary();

        // A source with no reward logs an error and yields 0.
        if (!_rewardsDictionary.ContainsKey(source))
        {
            Debug.LogError($"PlayerSkills:: {source} xp not set, check the Exp Rewards asset!");
            return 0;
        }

        return _rewardsDictionary[source];
    }
}
