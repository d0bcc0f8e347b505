/*
 * Squashes the object's X and Z scale with a punch-eased tween when it is damaged, sized by the
 * damage value.
 */
using Prinelix;
using UnityEngine;

public class ObjectDamageEffect : MonoBehaviour {
    public void Damaged(IBase sender, IBaseActionEventData data) {
        PlayDamageAnimation(data.Value);
    }

    public void PlayDamageAnimation(float damage) {
        var t = damage * 0.01f;
        LeanTween.value(gameObject, DamageAnimation, 1, -t, 0.5f).setEase(LeanTweenType.punch);
    }

    private void DamageAnimation(float val) {
        transform.localScale = new Vector3(val, 1, val);
    }
}
