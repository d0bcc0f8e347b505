/*
 * Display-only reward: name and quantity come from serialized fields, GetIcon returns null and
 * DoReward grants nothing, so callers must handle a missing icon.
 */
using UnityEngine;

namespace Prinelix
{
    public class StoryMissionReward : MissionRewardBase
    {
        [SerializeField]
        string _name;

        [SerializeField]
        int _quantity;

        public override string Name { get { return _name; } }
        public override int Quantity { get { return _quantity; } }
        public override Sprite GetIcon()
        {
            return null;
        }

        public override void DoReward()
        {
            
        }
    }
}
