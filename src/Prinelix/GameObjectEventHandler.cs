/*
 * Callback signature for events that pass a single Unity GameObject.
 */
using UnityEngine;

namespace Prinelix
{
    public delegate void GameObjectEventHandler(GameObject go);
}
