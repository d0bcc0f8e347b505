/*
 * Trigger volume that records itself as the entering player's active ledge and clears that record
 * when the player leaves.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Player_Ledge : MonoBehaviour
{
	public Transform LandPos;
    public bool IsRaft = false;

    private void OnTriggerEnter(Collider collided){
        if(collided.CompareTag("Player")){
			Prinelix.Player hit = collided.GetComponent<Prinelix.Player>();
			if(hit != null)
				hit.Movement.activeLedge = this;
		}
      }

    private void OnTriggerExit(Collider collided){
        if(collided.CompareTag("Player"))
		{
			Prinelix.Player hit = collided.GetComponent<Prinelix.Player>();
			// Clears the ledge only if it is still the active one, so leaving does not wipe a
			// ledge entered meanwhile.
			if(hit != null && hit.Movement.activeLedge == this)
				hit.Movement.activeLedge = null;
		}
      }
}
