namespace Prinelix
{
    public static class IDoorMixins
    {
        /// <summary>
        /// Finishes an open or close that is in progress: the open state flips and each door leaf
        /// gets the owner's layer. Does nothing when no move is under way.
        /// </summary>
        public static void SetDoorState(this IDoor door)
        {
            if (door.IsOpening)
            {
                door.IsOpened = !door.IsOpened;
                door.IsOpening = false;
                for (int i = 0; i < door.Doors.Length; i++)
                {
                    Door d = door.Doors[i];
                    d.gameObject.layer = door.gameObject.layer;
                }
            }
        }
    }
}
