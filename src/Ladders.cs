/*
 * Trigger volume that makes itself the player's active ladder on entry and clears that link on
 * exit.
 */
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

public class Ladders : MonoBehaviour
{
    public bool isTree;
    public Transform LandPos;

    [HideInInspector]
    public BoxCollider LadderCollider;

    private void Awake()
    {
        LadderCollider = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider collided)
    {
        // Non-player colliders are ignored; an empty interface lookup is tolerated by SetLadder
        // and ResetLadder.
        if (!collided.CompareTag("Player"))
        {
            return;
        }
        IPlayer player = BravaNia.GetInterface<IPlayer>(collided);
        SetLadder(player);
    }

    private void OnTriggerExit(Collider collided)
    {
        if (!collided.CompareTag("Player"))
        {
            return;
        }
        IPlayer player = BravaNia.GetInterface<IPlayer>(collided);
        ResetLadder(player);
    }

    private void SetLadder(IPlayer player)
    {
        if (BravaNia.IsNullOrDestroyed(player))
        {
            return;
        }
        player.Movement.activeLadder = this;
    }

    private void ResetLadder(IPlayer player)
    {
        if (BravaNia.IsNullOrDestroyed(player))
        {
            return;
        }
        // Only the active ladder clears the link, so exiting an overlapping older ladder leaves a
        // newer one set.
        if (player.Movement.activeLadder == this)
        {
            if (player.Movement.ClimbingLadder)
            {
                // A climbing player is pushed one unit backward plus an upward nudge scaled by
                // frame time.
                player.Movement.CharacterController.Move((-player.Movement.transform.forward * 1) + player.Movement.transform.up * 0.2f * Time.deltaTime);
            }
            player.Movement.activeLadder = null;
            player.Movement.ClimbingLadder = false;
        }
    }
}
