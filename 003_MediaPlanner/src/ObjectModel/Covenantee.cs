/*
 * Holds a customer's data as plain settable fields with no checks or derived values. One
 * constructor passes an id to the base entity, and the other leaves the base's default.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Заказчик (рекламодатель) с ответственным менеджером.
    /// </summary>
    public class Covenantee : BusinessEntity
    {
        private string name;
        private string contacts;
        private string agency;
        /// <summary>
        /// Refers to a User object rather than an id, and stays null until it is set.
        /// </summary>
        private User responsibleManager;
        /// <summary>
        /// Neither timestamp is updated here: setting Name or any other property leaves
        /// ModificationTime unchanged, so callers set both times themselves.
        /// </summary>
        private DateTime insertionTime;
        private DateTime modificationTime;

        public Covenantee()
        {
        }

        public Covenantee(int id)
            : base(id)
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Contacts
        {
            get { return contacts; }
            set { contacts = value; }
        }

        public string Agency
        {
            get { return agency; }
            set { agency = value; }
        }

        public User ResponsibleManager
        {
            get { return responsibleManager; }
            set { responsibleManager = value; }
        }

        public DateTime InsertionTime
        {
            get { return insertionTime; }
            set { insertionTime = value; }
        }

        public DateTime ModificationTime
        {
            get { return modificationTime; }
            set { modificationTime = value; }
        }
    }
}
