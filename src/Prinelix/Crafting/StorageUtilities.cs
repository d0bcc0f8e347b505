/*
 * Loads a SlotStorage from JSON outside a level load. It waits until no level load is running,
 * then installs a fresh StorageLoader as the current loader so the actions queued by
 * SlotStorage.Load are collected locally. It runs those actions phase by phase and then puts the
 * previous loader back.
 */
using System.Collections.Generic;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Obfuscated;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using MEC;
using UnityEngine;

namespace Prinelix.Crafting
{
    public static class StorageUtilities
    {
        public static void LoadStorage(SlotStorage storage, JObject data)
        {
            Timing.RunCoroutine(Load_Sequence(storage, data));
        }
        
        private static IEnumerator<float> Load_Sequence(SlotStorage storage, JObject data)
        {
            // Waits frame by frame, so the level's own loader is never replaced in the middle of a
            // level load.
            while (LevelLoader.IsLoading())
            {
                yield return 0;
            }
            
            Load(storage, data);
        }
        
        private static void Load(SlotStorage storage, JObject data)
        {
            ILoader orig = LevelLoader.CurrentLoader;
            var storageLoader = new StorageLoader();
            LevelLoader.CurrentLoader = storageLoader;

            storage.Load(data);

            // Count is read again on each pass, so actions queued while a phase runs also run in
            // that phase. Phases run in this order: deferred, then post, then physical.
            for (int i = 0; i < storageLoader.DeferredLoading.Count; i++)
            {
                System.Action action = storageLoader.DeferredLoading[i];
                LoadingActionUtilities.ExecuteDeferredAction(action);
            }

            for (int i = 0; i < storageLoader.PostLoading.Count; i++)
            {
                System.Action action = storageLoader.PostLoading[i];
                LoadingActionUtilities.ExecuteDeferredAction(action);
            }

            for (int i = 0; i < storageLoader.PhysicalLoading.Count; i++)
            {
                System.Action action = storageLoader.PhysicalLoading[i];
                LoadingActionUtilities.ExecuteDeferredAction(action);
            }

            LevelLoader.CurrentLoader = orig;
        }
    }
}
