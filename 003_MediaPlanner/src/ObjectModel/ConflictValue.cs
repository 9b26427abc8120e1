using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A conflict kind with a flag telling whether it is checked. Kept in the settings through
    /// BinaryFormatter, so it is serializable.
    /// </summary>
    [Serializable]
    public class ConflictValue
    {
        private Conflicts conflict;
        private bool check;

        public ConflictValue()
        {
        }

        public ConflictValue(Conflicts conflict)
        {
            this.conflict = conflict;
        }

        public ConflictValue(Conflicts conflict, bool check)
        {
            this.conflict = conflict;
            this.check = check;
        }

        public Conflicts Conflict
        {
            get { return conflict; }
            set { conflict = value; }
        }

        public bool Check
        {
            get { return check; }
            set { check = value; }
        }

        public virtual string Name
        {
            get { return conflict.ToString(); }
        }
    }
}
