using System.Collections.Generic;

namespace LE_LevelEditor.Events
{
    /// <summary>
    /// Listeners fill LevelMetaData while the event is raised, and the collector reads it back
    /// afterwards.
    /// </summary>
    public class LE_CollectMetaDataEvent : System.EventArgs
    {
        private readonly Dictionary<string, string> m_levelMetaData = new Dictionary<string, string>();

        public LE_CollectMetaDataEvent()
        {
        }

        /// <summary>
        ///     The dictionary of meta data that has been collected
        /// </summary>
        public Dictionary<string, string> LevelMetaData => m_levelMetaData;

        /// <summary>
        ///     Returns an array of key-value pairs.
        ///     The key value pairs are the actual meta data that is collected from the event
        /// </summary>
        /// <returns>An array of key value pairs which define the collected meta data</returns>
        public KeyValuePair<string, string>[] GetCollectedMetaData()
        {
            // Returns a snapshot array in the dictionary's enumeration order. An empty dictionary
            // gives an empty array.
            var returnValues = new KeyValuePair<string, string>[m_levelMetaData.Count];
            var index = 0;
            foreach (var pair in m_levelMetaData)
            {
                returnValues[index] = pair;
                index++;
            }

            return returnValues;
        }
    }
}
