/*
 * Reward that spawns an instance of a serialized prefab when granted, taking its display name and
 * small icon from that prefab.
 */
using UnityEngine;

namespace Prinelix
{
    public class PrefabMissionReward : MissionRewardBase
    {
        [SerializeField]
        BaseObject _rewardPrefab;

        [SerializeField]
        int _quantity;

        public override string Name { get { return _rewardPrefab.DisplayName; } }
        public override int Quantity { get { return _quantity; } }
        public override Sprite GetIcon()
        {
            // The icon lookup keys on the prefab crafting type's attribute and interactive type.
            return Prinelix.UI.Icons.GetSmallIcon(_rewardPrefab.CraftingType.AttributeType, _rewardPrefab.CraftingType.InteractiveType);
        }

        public override void DoReward()
        {
            Instantiate(_rewardPrefab);
        }
    }
}
