/*
 * Collects deferred, post and physical load actions while installed as LevelLoader.CurrentLoader;
 * SlotStorage.Load adds its pushes to DeferredLoading.
 */
using System;
using System.Collections.Generic;

namespace Prinelix.Crafting
{
    public class StorageLoader : ILoader
    {
        private List<Action> _deferredLoading = new List<Action>();
        private List<Action> _postLoading = new List<Action>();
        private List<Action> _physicalLoading = new List<Action>();
        
        public IList<Action> DeferredLoading => _deferredLoading;
        public IList<Action> PostLoading => _postLoading;
        public IList<Action> PhysicalLoading => _physicalLoading;

        public bool IsLoading { get; set; }
    }
}
