/*
 * Serializable pair of a spring joint and a rigidbody, editable in Unity's Inspector.
 */
using System;
using UnityEngine;

namespace Prinelix.Crafting
{
    [Serializable]
    public class DraggingJoint
    {
        public SpringJoint Joint;
        public Rigidbody Rigidbody;
    }
}
