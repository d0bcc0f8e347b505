/*
 * Base component for views that show an IHaveAttribute in world space until they are hidden.
 */
using UnityEngine;

public abstract class WorldSpaceAttributeViewBase : MonoBehaviour
{
    public abstract void Show(IHaveAttribute attribute);
    public abstract void Hide();
}
