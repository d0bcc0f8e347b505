/*
 * Poisons any Player-tagged collider entering this object's trigger, unless Start found wildlife
 * set to passive or removed.
 */
using UnityEngine;
using Prinelix;

public class SeaUrchins : MonoBehaviour
{
	private bool _canAttack = true;

	private void Start()
	{
		if (Options.CustomSettings.Wildlife == GameWildlife.PASSIVE || Options.CustomSettings.Wildlife == GameWildlife.REMOVED)
			_canAttack = false;
	}

	private void OnTriggerEnter(Collider collided)
	{
		if (_canAttack == false)
			return;

		if (collided.gameObject.CompareTag("Player"))
		{
			collided.GetComponent<IPlayer>().Statistics.ApplyStatusEffect(StatusEffect.POISON);
		}
	}
}
