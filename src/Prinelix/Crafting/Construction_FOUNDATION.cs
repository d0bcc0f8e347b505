/*
 * Provides the base building piece, exposing a geometry centre and reporting health as its
 * attribute value. After base setup it widens the inherited proximity distance by 0.3, which the
 * floor subtype takes back off.
 */
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Construction_FOUNDATION : Constructing, IHaveAttribute
    {
        #region Variables

        [SerializeField]
        Transform _geometryCenter;

        [Header("ATTRIBUTE")]
        [SerializeField]
        IconType _type = IconType.Construction;

        #endregion

        #region Properties

        public Transform GeometryCenter
        {
            get
            {
                // Falls back to this object's transform when none is assigned, and keeps that
                // choice for later calls.
                if (!_geometryCenter)
                {
                    _geometryCenter = transform;
                }
                return _geometryCenter;
            }
        }

        #endregion

        #region MonoBehaviour Callbacks

        protected override void Awake()
        {
            base.Awake();
            // Applied after base.Awake, so it adjusts the value the base has already set up.
            ProximityDistance += 0.3f;
        }

        #endregion

        #region Construction

        public override void Damage(float damage, IBase damager)
        {
            base.Damage(damage, damager);
        }

        #endregion

        #region Attribute

        IconType IHaveAttribute.Type
        {
            get { return _type; }
        }

        float IHaveAttribute.GetValue()
        {
            return HealthPoints / MaximumHealthPoints;
        }

        #endregion
    }
}
