/*
 * Gives the whale's interactive object its Whale_Creature component, looked up in Start when it is
 * not already set; Save and Load pass straight through to the base class.
 */
using UnityEngine;
using Prinelix.Serialization.Json;

namespace Prinelix
{
	public class InteractiveObject_WHALE : InteractiveObject
	{
		Whale_Creature _whaleCreature;

		protected override void Start()
		{
			base.Start();

			if (!_whaleCreature)
			{
				_whaleCreature = GetComponent<Whale_Creature>();
			}
		}

        public override JObject Save()
        {
            JObject jObject = base.Save();
            return jObject;
        }

        public override void Load(JObject data)
        {
            base.Load(data);
        }
    }
}
