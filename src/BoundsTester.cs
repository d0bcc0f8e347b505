/*
 * Every frame, wraps this object's transform and collider size in an OOBB, gathers other box
 * colliders within radius 3 on the layer mask, and logs each one whose OOBB Intersects it.
 */
using System.Linq;
using UnityEngine;

#pragma warning disable CS0649

public class BoundsTester : MonoBehaviour {

	[SerializeField]
	private BoxCollider _collider;

	[SerializeField]
	private LayerMask _layermask;

	public BoundsTester() {

	}

	public void Update() {

		Prinelix.OOBB source = new Prinelix.OOBB(this.transform, _collider.size);

		var targets = Physics.OverlapSphere(this.transform.position, 3, _layermask)
			.Where(c => (c != _collider) && (c is BoxCollider))
			.Cast<BoxCollider>();
		
		foreach( var c in targets ) {
			Prinelix.OOBB target = new Prinelix.OOBB(c.transform, c.size);
			if (target.Intersects(source)) {
				Debug.Log("INTERSECTING!!");
			}
		}
	}
}
