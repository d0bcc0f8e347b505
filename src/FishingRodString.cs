/*
 * Plays the bowstring pullback, pullback-release and release animator states by name on the
 * assigned Animator.
 */
using UnityEngine;

public class FishingRodString : MonoBehaviour
{
  public Animator Animator;
  public Vector3 PositionOffset;
  
  public void Pullback()
  {
    this.Animator.Play("BOWSTRING_PULLBACK");
  }

  public void Pullback_Release()
  {
    this.Animator.Play("BOWSTRING_PULLBACK_RELEASE");
  }

  public void Release()
  {
    this.Animator.Play("BOWSTRING_RELEASE");
  }
}
