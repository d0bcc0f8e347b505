using UnityEngine;


namespace Prinelix
{
    /// <summary>
    /// This class holds the settings of the flock.
    /// It controls how the flock will be shaped.
    /// Simulation algorithm requires a target object
    /// that boids will be following, if not following
    /// that object then flock will be chaotic.
    /// </summary>
    [System.Serializable]
    public class FlockSettings
    {
        /// <summary>
        /// Maximum boid count on each flock.
        /// </summary>
        public const int MAX_FLOCK_COUNT = 100;

        /// <summary>
        /// Boundaries of the flock, there are two options for bounds;
        /// Radius or a Cube.
        /// </summary>
        public BoundsType BoundsType;

        /// <summary>
        /// Boid count, this one is not exact count. Count may vary depends on the flock settings.
        /// </summary>
        [Range(1, 100)] public int FlockCount = 1;

        /// <summary>
        /// Bounds radius of the flock.
        /// </summary>
        public float BoundsRadius = 1f;

        /// <summary>
        /// Simulation cell count to track which boid needs
        /// to follow which algorithms.
        /// </summary>
        public int SimulationCells = 1;

        /// <summary>
        /// Timestep of the simulation.
        /// </summary>
        public int SimulationTimestep = 10;


        /// <summary>
        /// Maximum speed of the individual boid.
        /// </summary>
        public float MaxSpeed = 2f;

        /// <summary>
        /// Maximum amount of change that can be applied for each calculation.
        /// Adjusting this value can smother the flock rotation.
        /// </summary>
        public float MaxSteer = 0.03f;
        
        /// <summary>
        /// The distance that boid can check the others to avoid a collision.
        /// </summary>
        public float AvoidanceDistance = 0.2f;
    
        /// <summary>
        /// The distance that boid can check the others to calculate
        /// its position scaled on the others.
        /// </summary>
        public float AllignmentDistance = 0.35f;

        /// <summary>
        /// The distance that boid can check the others to calculate
        /// its position between the others.
        /// </summary>
        public float CohesionDistance = 1f;
        
        /// <summary>
        /// Influence of the such value on the whole flock.
        /// </summary>
        [Range(0f, 1f)] public float AvoidanceWeight = 1f;

        /// <summary>
        /// Influence of the such value on the whole flock.
        /// </summary>
        [Range(0f, 1f)] public float AllignmentWeight = 0.5f;

        /// <summary>
        /// Influence of the such value on the whole flock.
        /// </summary>
        [Range(0f, 1f)] public float CohesionWeight = 0.1f;

        /// <summary>
        /// Influence of the such value on the whole flock.
        /// </summary>
        [Range(0f, 1f)] public float BoundsWeight = 1f;
    }
}
