/*
 * Waits each frame until PrivateJet sets FindLifeRaft, then after 4 more seconds raises an
 * immediate checklist notification. The notification has a single sticky objective and uses
 * localized terms for its title and description.
 */
using System.Collections;
using System.Collections.Generic;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Intro
{
    public class PrivateJetTutorial : Singleton<PrivateJetTutorial>
    {
        public bool FindLifeRaft = false;

        /// <summary>
        /// Runs once; if FindLifeRaft is never set, the loop keeps polling for the object's
        /// lifetime.
        /// </summary>
        IEnumerator Start()
        {
            while(!FindLifeRaft)
            {
                yield return null;
            }

            yield return new WaitForSeconds(4f);

            var notification = new UI.LocalizedNotification(new UI.Notification());
            notification.Priority = UI.NotificationPriority.Immediate;
            notification.Duration = -1;
            notification.TitleText.SetTerm("NOTIFICATION_OBJECTIVE_NEW_OBJECTIVES_TITLE");

            LocalizedObjective objective = new LocalizedObjective(new Objective(Objective.ObjectiveType.StickyObjective));
            objective.DescriptionText.SetTerm("INTRO_OBJECTIVE_GET_TO_LIFERAFT_DESC");

            var objectiveNotification = new UI.ChecklistNotification(notification);
            objectiveNotification.SetObjectives(new ObjectiveBase[] { objective });
            objectiveNotification.Raise();
        }
    }
}
