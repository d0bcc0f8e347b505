/*
 * Serialized entry naming a track type, its clip, and whether it loops; looping defaults to on.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    [Serializable]
    public class Track
    {
        #region Fields
        public TrackType Type = TrackType.None;

        public AudioClip Clip = null;

        public bool Loop = true;
        #endregion
    }
}
