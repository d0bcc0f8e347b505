using UnityEngine;
using Prinelix;
using System;
using Prinelix.Crafting;
using Prinelix.UI;
using Rewired.Utils;
using UnityEngine.UI;

public static class ExtensionMethods
{
    /// <summary>
    /// Finds a transform via recursion
    /// </summary>
    public static Transform FindInChildren(this Transform transform, string name)
    {
        // Depth-first: a child's whole subtree is searched before its later siblings, so with
        // duplicate names the deepest-first match along that order is returned.
        for (int i = 0, count = transform.childCount; i < count; i++)
        {
            Transform child = transform.GetChild(i);

            if (child.name == name)
            {
                return child;
            }

            Transform nextTransform = child.FindInChildren(name);

            if (nextTransform != null)
            {
                return nextTransform;
            }
        }

        return null;
    }

    /// <summary>
    /// Calculates a temp formatted in Celsius
    /// </summary>
    public static float ToCelsius(this float fahrenheit)
    {
        // 0.555555 approximates 5/9; for example 212 F gives about 100 C.
        return (fahrenheit - 32) * 0.555555f;
    }

    /// <summary>
    /// Sets multiple colliders at once
    /// </summary>
    public static void EnableColliders(this Collider[] colliders, bool enabled, bool isTrigger)
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            // A null entry in the array throws.
            colliders[i].enabled = enabled;
            colliders[i].isTrigger = isTrigger;
        }
    }

    /// <summary>
    /// Copies the transform values (position, rotation) of one transform 
    /// to another, including child transforms.  Skips transforms in source
    /// that do not have the same named transform in Destination.
    /// DOES NOT create transforms that do not exist in destination. \o/
    /// </summary>
    public static void CopyTransformsToRecursive(this Transform source, Transform destination)
    {
        destination.position = source.position;
        destination.rotation = source.rotation;

        foreach (Transform child in destination)
        {
            // Transform.Find looks only at direct children of the source, so both hierarchies must
            // have the same shape at each level.
            Transform next = source.Find(child.name);

            if (next)
            {
                CopyTransformsToRecursive(next, child);
            }
        }
    }

    public static void CopyProjectiles(this Transform source, Transform destination, IBase owner)
    {
        foreach (Transform child in destination)
        {
            Transform next = source.Find(child.name);

            if (next)
            {
                // Projectiles are only moved from bones on the projectile hitbox layer, or from
                // the root source itself.
                if (next.gameObject.layer == Layers.PROJECTILE_HITBOXES || next == source)
                {
                    foreach (ProjectileObject projectile in next.GetComponentsInChildren<ProjectileObject>())
                    {
                        projectile.transform.parent = null;
                        projectile.TransformParent = child;
                        projectile.Parent();
                        projectile.ProjectileMovement.Attached = owner;
                    }
                }

                // Recurses even when the bone is not a hitbox, so deeper hitbox bones are still
                // reached.
                CopyProjectiles(next, child, owner);
            }
        }
    }

    public static void SimpleCopyProjectiles(this Transform source, IBase destination)
    {
        // Iterates backwards because detaching projectiles changes child indices.
        for (int i = source.childCount - 1; i >= 0; i--)
        {
            Transform child = source.GetChild(i);

            foreach (ProjectileObject projectile in child.GetComponentsInChildren<ProjectileObject>())
            {
                projectile.transform.parent = null;
                // Every projectile goes onto the destination root, whatever bone it was stuck in.
                projectile.TransformParent = destination.transform;
                projectile.Parent();
                projectile.ProjectileMovement.Attached = destination;
            }

            // GetComponentsInChildren already covers the subtree, so the recursion revisits nested
            // projectiles; each ends up parented to the destination the same way.
            SimpleCopyProjectiles(child, destination);
        }
    }

    /// <summary>
    /// Frees the projectiles stuck anywhere under this transform, so they are not stored or
    /// destroyed with the object: each goes back to the world container with its physics reset.
    /// A projectile that is this transform itself is left alone.
    /// </summary>
    public static void CheckForProjectilesInChildren(this Transform transform)
    {
        foreach (ProjectileObject projectile in transform.GetComponentsInChildren<ProjectileObject>(true))
        {
            if (projectile.transform == transform)
            {
                continue;
            }

            projectile.transform.parent = null;
            projectile.TransformParent = null;
            projectile.Parent();
            projectile.ProjectileMovement.Attached = null;
            projectile.Reset();
        }
    }

    /// <summary>
    /// Destroys the projectiles stuck anywhere under this transform (at the end of the frame).
    /// A projectile that is this transform itself is left alone.
    /// </summary>
    public static void DestroyProjectilesInChildren(this Transform transform)
    {
        foreach (ProjectileObject projectile in transform.GetComponentsInChildren<ProjectileObject>(true))
        {
            if (projectile.transform == transform)
            {
                continue;
            }

            UnityEngine.Object.Destroy(projectile.gameObject);
        }
    }

    /// <summary>
    /// Extension method to describe if a constraint contains a certain flag
    /// </summary>
    /// <param name="value">The value being compared</param>
    /// <param name="flag">The flag to check for</param>
    /// <returns>True/false based on bitwise operator</returns>
    public static bool HasConstraint(this UsingConstraint value, UsingConstraint flag)
    {
        return (value & flag) != 0;
    }

    /// <summary>
    /// Convert a version number to a padded version
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    public static string ToPaddedString(this Version version)
    {
        // For example version 1.2.3 becomes "1.02.03".
        return string.Format("{0}.{1:00}.{2:00}", version.Major, version.Minor, version.Build);
    }

    /// <summary>
    /// Extension method to simplify setting a navigation target
    /// </summary>
    public static void SetNavigation<T>(this T component, NavigationDirection direction, T element) where T : Component
    {
        Selectable selectable = component == null ? null : component.GetComponent<Selectable>();
        // Does nothing if either side has no Selectable.
        if (selectable == null) return;

        Selectable selectableElement = element == null ? null : element.GetComponent<Selectable>();
        if (selectableElement == null) return;

        Navigation navigation = selectable.navigation;
        // Forces Explicit mode, which discards any automatic navigation on this selectable.
        navigation.mode = Navigation.Mode.Explicit;

        switch (direction)
        {
            case NavigationDirection.Left:
                navigation.selectOnLeft = selectableElement;
                break;
            case NavigationDirection.Right:
                navigation.selectOnRight = selectableElement;
                break;
            case NavigationDirection.Up:
                navigation.selectOnUp = selectableElement;
                break;
            case NavigationDirection.Down:
                navigation.selectOnDown = selectableElement;
                break;
        }

        // Navigation is a struct copy, so it must be written back to take effect.
        selectable.navigation = navigation;
    }

    /// <summary>
    /// Expresses a rect given in the local space of one transform in the local space of another
    /// (through world space); the result spans the two moved corners.
    /// </summary>
    public static Rect TransformRect(this Rect rect, Transform from, Transform to)
    {
        Vector3 min = to.InverseTransformPoint(from.TransformPoint(rect.min));
        Vector3 max = to.InverseTransformPoint(from.TransformPoint(rect.max));
        return new Rect(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Abs(max.x - min.x), Mathf.Abs(max.y - min.y));
    }

    public static void FocusElement(this IScrollviewViewAdapter scrollview, Transform selectable)
    {
        RectTransform rt = (RectTransform)scrollview.transform;
        RectTransform selectableTransform = (RectTransform)selectable;
        // The child rect is expressed in the scroll view's space so both rects can be compared
        // directly.
        Rect childRect = selectableTransform.rect.TransformRect(selectableTransform, rt);
        Rect parentRect = rt.rect;
        Rect view = rt.rect;

        if (MathTools.RectContains(view, childRect)) return;

        Vector2 offsetToChild;

        // An element bigger than the view cannot be fully shown, so the content is left where it
        // is.
        if (!GetOffsetToContainRect(view, childRect, out offsetToChild)) return;

        RectTransform scrollRT = (RectTransform)scrollview.Content.Transform;
        Vector2 newPos = scrollRT.anchoredPosition;
        // Keeps the content offset between 0 and the size difference between view and content.
        newPos.x = Mathf.Clamp(newPos.x + offsetToChild.x, 0, Mathf.Abs(parentRect.width - scrollRT.sizeDelta.x));
        newPos.y = Mathf.Clamp(newPos.y + offsetToChild.y, 0, Mathf.Abs(parentRect.height - scrollRT.sizeDelta.y));
        scrollRT.anchoredPosition = newPos;
    }

    public static bool GetOffsetToContainRect(Rect container, Rect child, out Vector2 offset)
    {
        offset = Vector2.zero;

        // No offset is possible when the child is larger in either dimension.
        if (container.width < child.width)
        {
            // too wide for container
            return false;
        }

        if (container.height < child.height)
        {
            // too tall for container
            return false;
        }

        // Each side adds its own shift; since the child fits, at most one side per axis can be out
        // of range.
        if (child.xMin < container.xMin)
        {
            // too left
            offset.x += container.xMin - child.xMin;
        }

        if (child.yMin < container.yMin)
        {
            // too low
            offset.y += container.yMin - child.yMin;
        }

        if (child.xMax > container.xMax)
        {
            // too right
            offset.x += container.xMax - child.xMax;
        }

        if (child.yMax > container.yMax)
        {
            // too high
            offset.y += container.yMax - child.yMax;
        }

        return true;
    }
}
