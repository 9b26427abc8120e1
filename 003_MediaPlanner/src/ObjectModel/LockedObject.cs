/*
 * A plain record of a locked object: its id, name, owner and lock start time as text.
 */
namespace MediaPlanner.ObjectModel
{
    public struct LockedObject
    {
        public int Id;
        public string Name;
        public string Owner;
        public string BeginDateLocked;
    }
}
