/*
 * Business entity that holds an organization's name and its covenantee. It can be built empty or
 * with an id that is passed to the base entity.
 */
namespace MediaPlanner.ObjectModel
{
    public class Organization : BusinessEntity
    {
        private string name;
        private Covenantee covenantee;

        public Organization()
        {
        }

        public Organization(int id)
            : base(id)
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Covenantee Covenantee
        {
            get { return covenantee; }
            set { covenantee = value; }
        }
    }
}
