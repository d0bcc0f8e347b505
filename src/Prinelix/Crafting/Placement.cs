/*
 * Placement carries a candidate position and rotation. Each PlacementModifier component takes one
 * and returns it adjusted, so the output of one can be passed to the next. The subclasses raycast
 * against terrain, a layer mask or the terrain layer under water to move the placement, and some
 * also change its rotation. Every override mutates and returns the Placement it was given, and
 * when its raycast or connector check fails it returns it unchanged.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Placement
    {
        public Vector3 Position;
        public Quaternion Rotation;
    }

    public class PlacementModifier : MonoBehaviour
    {
        /// <summary>
        /// The base modifier returns the placement untouched.
        /// </summary>
        public virtual Placement Modify(Placement placement, PrinelixRay ray)
        {
            return placement;
        }
    }

    public class PlacementModifier_LimitHeightToTerrain : PlacementModifier
    {
        public override Placement Modify(Placement placement, PrinelixRay ray)
        {
            RaycastHit hitInfo;
            // Casts down from 128 units above the candidate, against the terrain layer only and
            // with unlimited length, so terrain anywhere below that height is found.
            if (Physics.Raycast(placement.Position + Vector3.up * 128, Vector3.down, out hitInfo, Mathf.Infinity, 1 << Layers.TERRAIN))
            {
                Vector3 position = placement.Position;
                // Keeps x and z and sets the height to 0.1 above the terrain hit.
                position.y = hitInfo.point.y + 0.1f;
                placement.Position = position;
            }

            return placement;
        }
    }

    public class PlacementModifier_SnapRotationToConnector : PlacementModifier
    {
        public override Placement Modify(Placement placement, PrinelixRay ray)
        {
            // Requires a Constructing component on the same GameObject.
            Connector constructionConnector = GetComponent<Constructing>().SnappedConnector;
            if (constructionConnector)
            {
                // Multiplies the connector's world rotation onto the current rotation rather than
                // replacing it; with no snapped connector the rotation is kept.
                placement.Rotation *= constructionConnector.transform.rotation;
            }

            return placement;
        }
    }

    public class PlacementModifier_SnapToConstructions : PlacementModifier_SnapToLayer
    {
        public override Placement Modify(Placement placement, PrinelixRay ray)
        {
            // If the ray hits a door's rigidbody on the layer mask, the placement is returned as
            // it is; otherwise the normal layer snap runs.
            Construction_DOOR door = PrinelixPhysics.GetComponentRaycast<Construction_DOOR>(
                    ray.BaseRay,
                    ray.Length,
                    Layermask,
                    Prinelix.Utilities.RaycastHitGetBody.Rigidbody);

            if (door != null)
            {
                return placement;
            }

            return base.Modify(placement, ray);
        }
    }

    public class PlacementModifier_SnapToLayer : PlacementModifier
    {
        [SerializeField]
        LayerMask _layermask;
        [SerializeField]
        Vector3 _axis = Vector3.one;
        [SerializeField]
        float _normalOffset;

        bool _snapped;

        protected LayerMask Layermask
        {
            get
            {
                return _layermask;
            }
        }

        public bool Snapped
        {
            get
            {
                return _snapped;
            }
            protected set
            {
                _snapped = value;
            }
        }

        public override Placement Modify(Placement placement, PrinelixRay ray)
        {
            RaycastHit hitInfo;
            // Snapped is overwritten on every call, hit or miss, so it reflects only the latest
            // check; trigger colliders are ignored.
            _snapped = Physics.Raycast(ray.OriginPoint, ray.Direction, out hitInfo, ray.Length, _layermask.value, QueryTriggerInteraction.Ignore);

            if (_snapped)
            {
                Vector3 bestNormal = hitInfo.normal.Mask(_axis);
                bestNormal.Normalize();

                // Moves the placement to the hit point, pushed out along the raw surface normal by
                // _normalOffset.
                placement.Position = hitInfo.point + (hitInfo.normal * _normalOffset);
                // Replaces the incoming rotation with one that turns this object's forward onto
                // the masked normal.
                placement.Rotation = Quaternion.FromToRotation(transform.forward, bestNormal);
            }

            return placement;
        }
    }

    public class PlacementModifier_SnapToTerrain : PlacementModifier
    {
        [SerializeField]
        LayerMask _layermask;
        [SerializeField]
        Vector3 _snapOffset = new Vector3(0f, 0.1f, 0f);
        [Range(0f, 1f), SerializeField]
        float _snapBias = 0.9f;
        [SerializeField]
        bool _snapRotation = false;

        public override Placement Modify(Placement placement, PrinelixRay ray)
        {
            RaycastHit hitInfo;
            // Casts down from 1 unit above the candidate for at most 10 units, so ground more than
            // 9 units below is missed and the placement stays put.
            if (Physics.Raycast(placement.Position + Vector3.up, Vector3.down, out hitInfo, 10f, _layermask.value, QueryTriggerInteraction.Ignore))
            {
                Vector3 position = placement.Position;
                position.y = hitInfo.point.y;
                // With the default offset, the result sits 0.1 above the hit point.
                position += _snapOffset;
                placement.Position = position;

                if (_snapRotation)
                {
                    // Blends from the current rotation toward one tilted to match the ground
                    // normal: _snapBias 0.9 goes 90% of the way, 0 keeps the rotation and 1 aligns
                    // fully.
                    placement.Rotation = Quaternion.Lerp(placement.Rotation, Quaternion.FromToRotation(transform.up, hitInfo.normal) * placement.Rotation, _snapBias);
                }
            }

            return placement;
        }
    }

    public class PlacementModifier_SnapToWater : PlacementModifier
    {
        [SerializeField]
        float _depth = 0.4f;
        [SerializeField]
        float _offset = 0.4f;

        public override Placement Modify(Placement placement, PrinelixRay ray)
        {
            RaycastHit hitInfo;
            // Casts down from 0.1 above the candidate, up to 10 units, against terrain only to
            // find the seabed height.
            if (Physics.Raycast(new Ray(placement.Position + Vector3.up * 0.1f, Vector3.down), out hitInfo, 10, 1 << Layers.TERRAIN))
            {
                // Floats only when the terrain hit is at or below -_depth; with the default 0.4,
                // ground at y = -0.3 is too shallow and the placement is unchanged.
                if (hitInfo.point.y <= -_depth)
                {
                    Vector3 position = placement.Position;
                    // The height follows the ocean wave surface at this x and z, plus _offset.
                    position.y = Ceto.Ocean.Instance.QueryWaves(position.x, position.z) + _offset;
                    // Adds a sway of up to 2 degrees about x and z with a one-second period, taken
                    // from Time.time so it changes on each call.
                    float _xRot = Mathf.Cos(Time.time * Mathf.PI * 2) * 2;
                    float _yRot = Mathf.Sin(Time.time * Mathf.PI * 2) * 2;
                    placement.Position = position;
                    placement.Rotation *= Quaternion.Euler(new Vector3(_yRot, 0, _xRot));

                }
            }

            return placement;
        }
    }
}
