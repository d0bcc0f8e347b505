/*
 * Arrow projectile fired by the bow. Loading runs the base load, then adds an action to the level
 * loader's deferred loading list.
 */
using System;
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Prinelix.Crafting
{
  public class Interacting_ARROW : ProjectileObject
  {
    public override void Load(JObject data)
    {
      base.Load(data);
      LevelLoader.CurrentLoader.DeferredLoading.Add((System.Action) (() =>
      {
        if (IsPickedUp || !(transform.position.y < 0f))
          return;
      }));
    }
  }
}
