using LE_LevelEditor.Core;

namespace LE_LevelEditor.Events
{
    /// <summary>
    ///     This is the main event interface that the tools can listen to.
    /// </summary>
    public static class LE_EventInterface
    {
        /// <summary>
        /// These are public fields, so '=' from any caller replaces every listener, not just its
        /// own.
        /// </summary>
        public static System.EventHandler OnLoadedLevelInEditor;
        public static System.EventHandler OnChangeLevelData;
        public static System.EventHandler<LE_ObjectPlacedEvent> OnObjectPlaced;
        public static System.EventHandler<LE_ObjectDragEvent> OnObjectDragged;
        public static System.EventHandler<LE_TerrainCreatedEvent> OnTerrainCreated;

        /// <summary>
        ///     Unregisters all event listeners
        /// </summary>
        public static void UnregisterAll()
        {
            // Static fields live as long as the app domain, so listeners stay registered until
            // they are cleared here.
            OnLoadedLevelInEditor = null;
            OnChangeLevelData = null;
            OnObjectPlaced = null;
            OnObjectDragged = null;
            OnTerrainCreated = null;
        }

        /// <summary>
        ///     Should be called any time something in the level changes
        /// </summary>
        public static void LevelDataChanged(object p_object)
        {
            // The null check is needed because invoking a delegate with no listeners throws.
            if (OnChangeLevelData != null) OnChangeLevelData(p_object, System.EventArgs.Empty);
        }
    }
}
