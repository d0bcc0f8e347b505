/*
 * A serializable mesh and material pair with no behaviour of its own.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    [Serializable]
    public class Renderable
    {
        public Mesh Mesh;
        public Material Material;
    }
}
