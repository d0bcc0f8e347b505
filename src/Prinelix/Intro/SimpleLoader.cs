/*
 * ILoader implementation that holds three action lists, deferred, post and physical, each exposed
 * as an IList so callers can add work to it. IsLoading is a plain flag that callers set. Nothing
 * in this class runs the queued actions.
 */
using System;
using System.Collections.Generic;

namespace Prinelix.Intro
{
    public class SimpleLoader : ILoader
    {
        private List<Action> _deferredLoading = new List<Action>();
        private List<Action> _postLoading = new List<Action>();
        private List<Action> _physicalLoading = new List<Action>();

        public bool IsLoading { get; set; }
        
        public IList<Action> DeferredLoading => _deferredLoading;
        public IList<Action> PostLoading => _postLoading;
        public IList<Action> PhysicalLoading => _physicalLoading;

    }
}
