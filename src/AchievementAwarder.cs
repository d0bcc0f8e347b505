/*
 * Raises one achievement unlock event, carrying this object's position, the first time AwardTrophy
 * is called.
 */
using UnityEngine;
using Prinelix.Events;

public class AchievementAwarder : MonoBehaviour {
	[SerializeField]
	private EAchievement _achievement;

	private bool _awarded;

	public void AwardTrophy () {
		if (!_awarded) {
			EventManager.RaiseEvent(new AchievementUnlockEvent(_achievement, transform.position));
			_awarded = true;
		}
	}
}
