/*
 * Breaks an object into a ring of prefab pieces, either after a hard enough collision or when
 * Split() is called, and then destroys the original. Manual mode ignores collisions, Force mode
 * refuses Split(), and Any allows both. CanSplit makes the split happen at most once. The pieces
 * are spaced at equal angles around _splittingAxis and may be pushed outward by an impulse that
 * weakens with distance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using Prinelix;
using Prinelix.Utilities;

namespace Prinelix {

public class Splitting : MonoBehaviour {

	#region ENUMS

	private enum SplittingMode {

		Manual,
		Force,
		Any
	}

	private enum SplittingType {

		Radial,
		Stack
	}

	private enum SplittingAxisSpace {

		Local,
		World
	}

	private enum SplittingPrefabForward {

		Parent,
		Radius
	}

	#endregion

    public BaseActionUnityEvent Splat;
    
    [SerializeField, PREFAB_PROCESSOR_GetComponent] private Rigidbody _rigidbody;

    [SerializeField] private SplittingAxisSpace _splittingAxisSpace;

    [SerializeField] private SplittingPrefabForward _splittingPrefabForward;

    [SerializeField] private SplittingMode _splittingMode;
    [SerializeField] private float _splittingImpactForce;

    [SerializeField, FormerlySerializedAs("_splittingRadius")] private float _splittingDistance = 0.5f;

    [SerializeField] private Vector3 _splittingAxis = new Vector3(0f, 1f, 0f);

    [SerializeField] private bool _splittingExplosion = true;
    [SerializeField] private bool _logAxisFix;

	private float _impulse;
	private float _explosionRadius = 0.5f;

	public bool CanSplit { get; private set; } = true;

	[SerializeField]
	private SplittingPrefab[] _splittingPrefabs;

	#region UNITY

	private void OnCollisionEnter(Collision collision) {

		if (_splittingMode == SplittingMode.Manual || CanSplit == false) {

			return;
		}

		// For example, a relative speed of 16 above the threshold splits the object with an
		// impulse of 4, the square root.
		_impulse = collision.relativeVelocity.magnitude;

		if (_impulse > _splittingImpactForce) {

			Split(Mathf.Sqrt(_impulse));
		}
	}

    #endregion

    #region PRIVATE

    public bool Split() {

		if (_splittingMode == SplittingMode.Force || CanSplit == false) {

			return false;
		}

        // A manual split always uses a fixed impulse of 3.
        Split(3);

        return true;
	}

    private void Split(float impulse) {

		// Cleared before the null check, so an object with no prefab array loses the ability to
		// split but is not destroyed.
		CanSplit = false;

        if (_splittingPrefabs == null) {
            
            return;
        }

var totalPrefabs = _splittingPrefabs.Sum(prefab => prefab.Quantity);
var splittingAxisSpace = _splittingAxisSpace == SplittingAxisSpace.Local ? transform.rotation : Quaternion.identity;
// Each component is inverted after clamping, so the default (0,1,0) gives (1,0,1). Rotating that
// offset about Y puts the pieces on a circle of radius distance·√2.
var splittingAxis = new Vector3(1 - Mathf.Clamp01(_splittingAxis.x), 1 - Mathf.Clamp01(_splittingAxis.y), 1 - Mathf.Clamp01(_splittingAxis.z));

int iteration = 0;

        for (int i = 0; i < _splittingPrefabs.Length; i++) {

			for (int j = 0; j < _splittingPrefabs[i].Quantity; j++) {

				#region RADIAL

				// The pieces are spaced evenly across all prefabs; for example, 4 pieces sit at 0,
				// 90, 180 and 270 degrees.
				float angle = 360f / totalPrefabs * (iteration++);
				var rotationalAxis = splittingAxisSpace * (Quaternion.AngleAxis(angle, _splittingAxis) * splittingAxis * _splittingDistance);
				var nextPartPosition = transform.position + rotationalAxis;
				var result = Instantiate(_splittingPrefabs[i].Prefab, nextPartPosition, Quaternion.identity);

				// Parent copies the original's facing, while Radius points each piece back toward
				// the centre.
				result.transform.forward = _splittingPrefabForward == SplittingPrefabForward.Parent ? transform.forward : (transform.position - nextPartPosition).normalized;

                if (_logAxisFix) {

                    // This replaces the facing above with the parent's up direction.
                    result.transform.forward = Quaternion.FromToRotation(transform.forward, transform.up) * transform.forward;
                }

if (result.rigidbody != null) {

							result.rigidbody.velocity = Vector3.zero;

                            if (_splittingExplosion) {

                                if (totalPrefabs > 1) {

                                    var axis = result.transform.position - transform.position;
                                    // The push direction is tilted upward by adding the world up
                                    // vector to the outward offset.
                                    var forcePosition = (Vector3.up + axis).normalized;

                                    float distance = axis.magnitude;
                                    // With the defaults, the radius is √2·0.5+0.5 ≈ 1.21. A piece
                                    // at about 0.71 then gets roughly 0.41 of the impulse.
                                    float explosionRadius = splittingAxis.magnitude * _splittingDistance + _explosionRadius;

                                    // Only pieces within the explosion radius, which reaches past the
                                    // ring the pieces sit on, are pushed, and force falls off linearly
                                    // to zero at its edge.
                                    if (distance < explosionRadius) {

                                        result.rigidbody.AddForce(forcePosition * impulse * (1f - (distance / explosionRadius)), ForceMode.Impulse);
                                    }
                                } else {

                                    // A single piece is simply tossed straight up.
                                    result.rigidbody.AddForce(Vector3.up * impulse, ForceMode.Impulse);
                                }
                            }
						}
				#endregion

                }
            }

            Splat?.Invoke(null, BaseActionEventData.Empty);
			Prinelix.Utilities.BravaNia.Destroy(gameObject);
    }
#endregion

[System.Serializable]
public sealed class SplittingPrefab {

    /// <summary>
    /// Number of copies of Prefab to spawn; a value of zero spawns none.
    /// </summary>
    public int Quantity = 0;
    public InteractiveObject Prefab;
}
}
}
