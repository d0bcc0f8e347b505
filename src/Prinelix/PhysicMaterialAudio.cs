/*
 * Pairs a physics material with clips for sounds on that material.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    [Serializable]
    public class PhysicMaterialAudio
    {
        public PhysicMaterial Material;
        public AudioClip[] Clips = null;
    }
}
