using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Hands out inactive instances of the prefab before making new ones. Pooled objects sit
/// deactivated under this object until they are handed out again.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    GameObject prefab;
    Queue<GameObject> pool;

    public GameObject Prefab { get { return prefab; } set { prefab = value; } }
    public int Count { get { return pool.Count; } }

    #region Unity Overrides

    public void Awake()
    {
        pool = new Queue<GameObject>();
    }

    #endregion

    /// <summary>
    /// An empty pool needs Prefab set, or Instantiate has nothing to copy. The queue is FIFO, so
    /// the object recycled longest ago comes back first.
    /// </summary>
    public GameObject Instanciate(Vector3 position, Quaternion rotation)
    {
        GameObject obj;

        // If theres nothing to recycle, create a new object
        if (pool.Count < 1)
        {
            obj = GameObject.Instantiate(prefab, position, rotation) as GameObject;
        }
        else // Recycle an object from the pool
        {
            obj = pool.Dequeue();
            obj.transform.parent = null;
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(true);

            // Reset to prefab check
            obj.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
        }

        return obj;
    }
    
    /// <summary>
    /// Nothing checks for duplicates. Recycling the same object twice queues it twice, and two
    /// later calls would hand out the same instance.
    /// </summary>
    public void Recycle(GameObject obj)
    {
        // Deactivate the object and set the pool as the parent
        obj.SetActive(false);
        obj.transform.parent = gameObject.transform;

        pool.Enqueue(obj);
    }
}
