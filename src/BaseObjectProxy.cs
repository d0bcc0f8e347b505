/*
 * Holds references to a mesh filter and a mesh renderer.
 */
using UnityEngine;

public class BaseObjectProxy : MonoBehaviour
{
    public MeshFilter MeshFilter;

    public MeshRenderer MeshRenderer;
}
