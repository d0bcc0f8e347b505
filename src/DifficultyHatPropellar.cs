/*
 * Spins the hat propeller around its local Y axis at 80 degrees per second.
 */
using UnityEngine;
using System; // IComparable
using Prinelix.Events;

public class DifficultyHatPropellar : MonoBehaviour
{
    [SerializeField]
    private Transform _hatPropellar;
    private void Update()
    {
        float SPD = 80 * Time.deltaTime;
        _hatPropellar.transform.Rotate(0, SPD, 0);
    }
}
