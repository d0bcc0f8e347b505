/*
 * Door object that opens its Door set on any interaction and raises the Opened event each time.
 * Its description reads close or open depending on IsOpened. FirstOpen and IsOpened are saved, and
 * loading an opened door calls this.Open() again to restore it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix
{
    public class InteractiveObject_DOOR : InteractiveObject, IDoor
    {
        [SerializeField]
        private Door[] _doors;

        [HideInInspector]
        public BaseActionUnityEvent Opened;

        private bool _firstOpen = true;

        public override string GetInteractionDescription(int playerId, IBase obj)
        {
            return IsOpened ? "ITEM_INTERACTION_DESCRIPTION_CLOSE" : "ITEM_INTERACTION_DESCRIPTION_OPEN";
        }

        public Door[] Doors
        {
            get { return _doors; }
        }

        public bool FirstOpen
        {
            get { return _firstOpen; }
            set { _firstOpen = value; }
        }

        public bool IsOpened
        {
            get;
            set;
        }
        
        public bool IsOpening
        {
            get;
            set;
        }

        public override bool Interact(IPlayer player)
        {
            this.Open();

            // Opened is raised after every interaction, whatever state Open leaves the door in,
            // and the method always reports success.
            Opened?.Invoke(this, BaseActionEventData.Empty);
            
            return true;
        }

        public override bool InteractWithObject(IPlayer player, IBase obj)
        {
            return Interact(player);
        }

        public override Serialization.Json.JObject Save()
        {
            Serialization.Json.JObject data = base.Save();
            data.AddField("firstOpen", Serialization.Json.JSerializer.Serialize(FirstOpen));
            data.AddField("opened", Serialization.Json.JSerializer.Serialize(IsOpened));
            return data;
        }

        public override void Load(Serialization.Json.JObject data)
        {
            base.Load(data);
            // Neither GetField result is null-checked, so both firstOpen and opened keys must
            // exist in the saved data.
            bool firstOpen = data.GetField("firstOpen").GetValue<bool>();
            _firstOpen = firstOpen;
                
            bool opened = data.GetField("opened").GetValue<bool>();
            // Only the open state is replayed; a door saved closed keeps its scene state.
            if(opened)
            {
                this.Open();
            }
        }
    }
}
