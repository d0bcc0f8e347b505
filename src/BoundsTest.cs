/*
 * Draws a test gizmo for oriented-box overlap. On each gizmo pass it builds an oriented box from
 * this transform and its box collider's size, and marks the box's eight corners with green
 * spheres. It then logs a message for each other box collider within 3 units whose own box
 * intersects it.
 */
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class BoundsTest : MonoBehaviour
{
    public Bounds bounds;

    [SerializeField]
    private BoxCollider _collider;

    private Vector3[] _points = new Vector3[8];

    private void OnDrawGizmos()
    {
        Prinelix.OOBB oobb = new Prinelix.OOBB(transform, _collider.size);

        float xExtents = oobb.Size.x / 2;
        float yExtents = oobb.Size.y / 2;
        float zExtents = oobb.Size.z / 2;

        // Corners are listed in local space, each axis at plus or minus half the box size, with x
        // flipping fastest, then y, then z.
        _points[0] = new Vector3(+xExtents, +yExtents, +zExtents);
        _points[1] = new Vector3(-xExtents, +yExtents, +zExtents);
        _points[2] = new Vector3(+xExtents, -yExtents, +zExtents);
        _points[3] = new Vector3(-xExtents, -yExtents, +zExtents);

        _points[4] = new Vector3(+xExtents, +yExtents, -zExtents);
        _points[5] = new Vector3(-xExtents, +yExtents, -zExtents);
        _points[6] = new Vector3(+xExtents, -yExtents, -zExtents);
        _points[7] = new Vector3(-xExtents, -yExtents, -zExtents);

        Gizmos.color = Color.green;

        Vector3[] points = new Vector3[8];

        for (int i = 0;  i < _points.Length; i++)
        {
            // TransformPoint applies this transform's position, rotation and scale, so the spheres
            // land on the world-space corners.
            points[i] = transform.TransformPoint(_points[i]);
        }

        foreach (Vector3 point in points)
        {
            Gizmos.DrawSphere(point, 0.2f);
        }

        Gizmos.color = Color.white;

        Test(oobb);
    }

    public void Test(Prinelix.OOBB oobb)
    {
        // Only box colliders that a radius-3 sphere around this position finds are tested, using
        // the default layer mask, and this object's own collider is excluded.
        var boxColliders = Physics.OverlapSphere(transform.position, 3).Where(c => c != _collider && c is BoxCollider).Cast<BoxCollider>();

        foreach (BoxCollider collider in boxColliders)
        {
            Prinelix.OOBB other = new Prinelix.OOBB(collider.transform, collider.size);

            if (other.Intersects(oobb))
            {
                Debug.Log("INTERSECTING!!");
            }
        }
    }
}
