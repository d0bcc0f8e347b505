/*
 * Adds an extension method that runs a deferred Action, logging instead of throwing when the
 * action is null or raises an exception.
 */
using System;
using Prinelix.Serialization.Json;
using Object = UnityEngine.Object;

namespace Prinelix.Serialization
{
    public static class LoadingActionUtilities
    {
        public static void ExecuteDeferredAction(this Action action)
        {
            if (action == null)
            {
                UnityEngine.Debug.LogError($"LoadingActionUtilities::ExecuteDeferredAction:: Action is null.");
                return;
            }
            try
            {
                // The exception is swallowed after logging, so the caller goes on as if the action
                // had finished.
                action();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError($"LoadingActionUtilities::ExecuteDeferredAction:: {e}");
            }
        }
    }
}
