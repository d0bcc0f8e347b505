using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// A rope hanging between two ends, such as an anchor line: its points fall under gravity by
    /// Verlet integration and are pulled back to their segment length, with the end points held to
    /// the two transforms. It simulates only while its object is active.
    /// </summary>
    public class VerletLine : MonoBehaviour
    {
        /// <summary>
        /// Passes of the length constraint per step; more passes give a stiffer rope.
        /// </summary>
        private const int CONSTRAINT_ITERATIONS = 10;

        [SerializeField]
        private Transform _start = null;

        [SerializeField]
        private Transform _end = null;

        [SerializeField]
        private int _segments = 10;

        /// <summary>
        /// Rope length as a multiple of the distance between the ends when the rope is laid out;
        /// above 1 the rope sags.
        /// </summary>
        [SerializeField]
        private float _slack = 1.1f;

        private Vector3[] _points;
        private Vector3[] _previousPoints;
        private float _segmentLength;

        private void OnEnable()
        {
            // Laid out straight between the ends each time the rope is shown.
            _points = new Vector3[_segments + 1];
            _previousPoints = new Vector3[_segments + 1];
            for (int i = 0; i <= _segments; i++)
            {
                _points[i] = Vector3.Lerp(_start.position, _end.position, i / (float)_segments);
                _previousPoints[i] = _points[i];
            }

            _segmentLength = Vector3.Distance(_start.position, _end.position) * _slack / _segments;
        }

        private void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            Vector3 gravityStep = Physics.gravity * dt * dt;

            for (int i = 1; i < _segments; i++)
            {
                Vector3 current = _points[i];
                _points[i] += (current - _previousPoints[i]) + gravityStep;
                _previousPoints[i] = current;
            }

            for (int iteration = 0; iteration < CONSTRAINT_ITERATIONS; iteration++)
            {
                _points[0] = _start.position;
                _points[_segments] = _end.position;

                for (int i = 0; i < _segments; i++)
                {
                    Vector3 delta = _points[i + 1] - _points[i];
                    float distance = delta.magnitude;
                    if (distance <= 0f)
                    {
                        continue;
                    }

                    // Each end of the segment moves half the error, except a held end point.
                    Vector3 correction = delta * ((distance - _segmentLength) / distance);
                    if (i == 0)
                    {
                        _points[i + 1] -= correction;
                    }
                    else if (i + 1 == _segments)
                    {
                        _points[i] += correction;
                    }
                    else
                    {
                        _points[i] += correction * 0.5f;
                        _points[i + 1] -= correction * 0.5f;
                    }
                }
            }
        }
    }
}
