/*
 * Holds one conflict entry: a short key, a conflict type and an optional description. When no
 * description is set, the description is built from the type by Utils.ConflictToString.
 */
using System;

namespace MediaPlanner
{
    public class ConflictBlock
    {
        private short key;
        private MediaPlanner.ObjectModel.Conflicts type;
        private string fullDescription = String.Empty;

        public ConflictBlock()
        {
        }

        public ConflictBlock(short key, MediaPlanner.ObjectModel.Conflicts type)
        {
            this.key = key;
            this.type = type;
        }

        public ConflictBlock(short key, MediaPlanner.ObjectModel.Conflicts type, string description)
        {
            this.key = key;
            this.type = type;
            this.fullDescription = description;
        }

        public short Key
        {
            get { return key; }
            set { key = value; }
        }

        public MediaPlanner.ObjectModel.Conflicts ConflictType
        {
            get { return type; }
            set { type = value; }
        }

        public string FullDescription
        {
            get
            {
                // A null or empty stored description counts as unset, so setting FullDescription
                // to an empty string brings back the text derived from ConflictType.
                if (!String.IsNullOrEmpty(fullDescription))
                {
                    return fullDescription;
                }
                return Utils.ConflictToString(type);
            }
            set { fullDescription = value; }
        }
    }
}
