/*
 * Updates a projection from a camera and its CameraData, and exposes double, flipped and tight-fit
 * flags.
 */
using UnityEngine;

namespace Ceto {

    public interface IProjection {
        void UpdateProjection(Camera cam, CameraData data);

        bool IsDouble { get; }
        bool IsFlipped { get; }

        bool TightFit { get; set; }
    }

}
