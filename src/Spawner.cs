/*
 * On Start, creates one _prefab instance at each listed position and then destroys its own
 * GameObject, so the spawning happens only once.
 */
using Prinelix.Utilities;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField]
    private GameObject _prefab = default;

    [SerializeField]
    private Transform[] _positions = default;
    
    private void Start()
    {
        for (int i = 0; i < _positions.Length; i++)
        {
            Transform t = _positions[i];
            // Only the position is taken from each marker. Every instance gets identity rotation
            // and no parent.
            Instantiate(_prefab, t.position, Quaternion.identity);
        }
        
        gameObject.Destroy();
    }
}
