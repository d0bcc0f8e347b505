/*
 * Extension methods that swing a door's leaves with LeanTween and settle its open state once all
 * of them have finished.
 */
namespace Prinelix
{
    public static class IDoorMixins
    {
        /// <summary>
        /// Starts swinging every leaf open, or shut when the door is open; SetDoorState settles
        /// the state once the last leaf has stopped. A door already moving ignores the call.
        /// </summary>
        public static void Open(this IDoor door)
        {
            if (door.IsOpening)
            {
                return;
            }

            door.IsOpening = true;

            // The direction comes from the state before the swing, and moving counts the leaves
            // still tweening; every completion callback shares this one counter.
            bool opening = !door.IsOpened;
            int moving = door.Doors.Length;
            if (moving == 0)
            {
                door.SetDoorState();
                return;
            }

            for (int i = 0; i < door.Doors.Length; i++)
            {
                Door d = door.Doors[i];
                // Each leaf's RotateDoor receives values from 0 to its range of motion when
                // opening, and back to 0 when closing, with that leaf's own duration and easing.
                LeanTween.value(d.gameObject, d.RotateDoor,
                        opening ? 0f : d.RangeOfMotion,
                        opening ? d.RangeOfMotion : 0f,
                        opening ? d.OpeningDuration : d.ClosingDuration)
                    .setEase(opening ? d.OpeningEaseType : d.ClosingEaseType)
                    .setOnComplete(() =>
                    {
                        moving--;
                        // Only the last leaf to finish settles the state; with two leaves, the
                        // first completion leaves 1 and the second reaches 0.
                        if (moving == 0)
                        {
                            door.SetDoorState();
                        }
                    });
            }
        }

        public static void SetDoorState(this IDoor door)
        {
            // The call is ignored unless a swing is in progress, so a repeated call cannot flip
            // the state twice.
            if (door.IsOpening)
            {
                door.IsOpened = !door.IsOpened;
                door.IsOpening = false;
                for (int i = 0; i < door.Doors.Length; i++)
                {
                    Door d = door.Doors[i];
                    // Each leaf is put back on the door's layer.
                    d.gameObject.layer = door.gameObject.layer;
                }
            }
        }
    }
}
