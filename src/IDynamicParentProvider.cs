/*
 * Single-method contract that returns a Transform from GetParent.
 */
using UnityEngine;

public interface IDynamicParentProvider
{
    Transform GetParent();
}
