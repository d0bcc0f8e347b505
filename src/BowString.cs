/*
 * Wraps an Animator so callers can play the bowstring's pullback, pullback-release and release
 * states by their state names.
 */
using UnityEngine;

public class BowString : MonoBehaviour
{
    public Animator Animator;
    public Vector3 PositionOffset;

    public void Pullback()
    {
        Animator.Play("BOWSTRING_PULLBACK");
    }

    public void Pullback_Release()
    {
        Animator.Play("BOWSTRING_PULLBACK_RELEASE");
    }

    public void Release()
    {
        Animator.Play("BOWSTRING_RELEASE");
    }
}
