// Stand-in for DynamicBone (Dynamic Bone asset): the spring-bone component; no simulation.
using UnityEngine;

/// <summary>
/// Lets a bone chain swing with motion; src only switches it on and off.
/// </summary>
public class DynamicBone : MonoBehaviour
{
}
