using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one ObjectPool per prefab: CreatePooled reuses an object that was given back, or makes a
/// new one, and DestroyPooled gives the object back to the pool it came from.
/// </summary>
public static class ObjectPoolManager
{
    static Dictionary<GameObject, ObjectPool> _pools = new Dictionary<GameObject, ObjectPool>();
    static Dictionary<GameObject, ObjectPool> _owners = new Dictionary<GameObject, ObjectPool>();

    public static GameObject CreatePooled(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        ObjectPool pool;
        // A pool destroyed with its scene is made again.
        if (!_pools.TryGetValue(prefab, out pool) || pool == null)
        {
            pool = new GameObject("ObjectPool (" + prefab.name + ")").AddComponent<ObjectPool>();
            pool.Prefab = prefab;
            _pools[prefab] = pool;
        }

        GameObject obj = pool.Instanciate(position, rotation);
        _owners[obj] = pool;
        return obj;
    }

    /// <summary>
    /// An object that no live pool owns is destroyed instead.
    /// </summary>
    public static void DestroyPooled(GameObject obj)
    {
        ObjectPool pool;
        if (_owners.TryGetValue(obj, out pool) && pool != null)
        {
            pool.Recycle(obj);
            return;
        }

        _owners.Remove(obj);
        Object.Destroy(obj);
    }
}
