using UnityEngine;

/// <summary>
/// One collision shape of the building ghost; the ghost turns on the shape whose type matches the
/// item being placed.
/// </summary>
public class GhostCollider : MonoBehaviour
{
    /// <summary>
    /// Shape kinds a craftable can ask the ghost for. Box is sized to the item's ghost mesh.
    /// </summary>
    public enum ColliderType
    {
        Box,
        WALL_HALF
    }

    [SerializeField]
    private ColliderType _type;

    [Prinelix.PREFAB_PROCESSOR_GetComponent, SerializeField]
    private Collider _collider;

    public ColliderType Type { get { return _type; } }

    /// <summary>
    /// Falls back to the collider on this object when none is assigned.
    /// </summary>
    public Collider Collider
    {
        get
        {
            if (_collider == null)
            {
                _collider = GetComponent<Collider>();
            }

            return _collider;
        }
    }
}
