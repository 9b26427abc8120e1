/*
 * A user with login, full name and description, and the groups it belongs to. Groups can be added
 * only through AddToGroup, which skips a group already in the list, and BelongToPredefinedGroup
 * checks whether any of them is one of the three predefined kinds.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Пользователь хоста и группы, в которые он входит.
    /// </summary>
    public class User : BusinessEntity
    {
        private string login;
        private string fullName;
        private string description;
        private readonly List<UserGroup> groups = new List<UserGroup>();

        public User()
        {
        }

        public User(int id)
            : base(id)
        {
        }

        public string Login
        {
            get { return login; }
            set { login = value; }
        }

        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public IList<UserGroup> Groups
        {
            // Callers get a read-only wrapper over the live list: it shows later AddToGroup calls
            // but cannot be changed through it.
            get { return groups.AsReadOnly(); }
        }

        public void AddToGroup(UserGroup group)
        {
            if (!groups.Contains(group))
                groups.Add(group);
        }

        /// <summary>
        /// True when the user is in one of the predefined groups: sales, chief or traffic managers.
        /// </summary>
        public bool BelongToPredefinedGroup()
        {
            // Stops at the first matching group; a user with no groups gets false.
            foreach (UserGroup group in groups)
            {
                if (group.IsSaleManagersGroup() || group.IsChiefManagersGroup() || group.IsTrafficManagersGroup())
                    return true;
            }
            return false;
        }
    }
}
