/*
 * Pick tool that, on a mining rock requiring a pick, mines with a fixed 20 damage through PickMine
 * and then applies its usual DamageObject hit; any other target, or a rock that doesn't require a
 * pick, gets the base ConstructionObject behaviour.
 */
using Prinelix.Crafting;

namespace Prinelix
{
    public class InteractiveObject_PICK : ConstructionObject
    {
        private float _pickMiningDamage = 20f;

        public override void UseOnObject(IBase obj)
        {
            if (obj is InteractiveObject_MININGROCK)
            {
                InteractiveObject_MININGROCK miningRock = (InteractiveObject_MININGROCK)obj;
                if (miningRock != null && miningRock.RequirePick)
                {
                    miningRock.PickMine(_pickMiningDamage, this);

                    DamageObject(obj);
                }
                else
                {
                    base.UseOnObject(obj);
                }
            }
            else
            {
                base.UseOnObject(obj);
            }
        }

    }
}
