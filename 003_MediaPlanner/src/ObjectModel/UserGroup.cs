/*
 * User group whose role is recognized by a short string code fixed at construction. Each of the
 * three checks compares that code with one known constant.
 */
namespace MediaPlanner.ObjectModel
{
    public class UserGroup : BusinessEntity
    {
        const string SalesManagersGroupId = "saleman";
        const string ChiefManagersGroupId = "chifman";
        const string TrafficManagersGroupId = "trafman";

        private readonly string stringId;

        private string name;

        public UserGroup()
        { }

        public UserGroup(int id) : this(id, null)
        { }

        /// <summary>
        /// Constructors without a code leave stringId null, so all three checks return false. A
        /// code can match at most one check because the constants differ.
        /// </summary>
        public UserGroup(int id, string stringId) : base(id) { this.stringId = stringId; }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public bool IsSaleManagersGroup() { return stringId == SalesManagersGroupId; }

        public bool IsChiefManagersGroup() { return stringId == ChiefManagersGroupId; }

        public bool IsTrafficManagersGroup() { return stringId == TrafficManagersGroupId; }
    }
}
