using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// One member of a BoidFlock; the flock files it into a cell by the x and y of its position.
    /// </summary>
    public class Boid
    {
        public Vector2 Position { get; set; }
    }
}
