/*
 * Name/value pair attached to an organization and stored as a business entity. It can be built
 * empty or with an id.
 */
namespace MediaPlanner.ObjectModel
{
    internal class OrganizationAttribute : BusinessEntity
    {
        private Organization organization;
        private string name;
        private string value;

        public OrganizationAttribute()
        {
        }

        public OrganizationAttribute(int id)
            : base(id)
        {
        }

        public Organization Organization
        {
            get { return organization; }
            set { organization = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Value
        {
            get { return value; }
            // Inside the setter, value is the incoming argument, so the field has to be reached as
            // this.value.
            set { this.value = value; }
        }
    }
}
