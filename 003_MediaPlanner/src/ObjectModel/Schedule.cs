namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Сетка вещания (расписание) хоста.
    /// </summary>
    public class Schedule : BusinessEntity
    {
        private string name;
        private string path;
        private int? disabled;

        public Schedule()
        {
        }

        public Schedule(int id)
            : base(id)
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// The host's flag; null when the column is empty.
        /// </summary>
        public int? Disabled
        {
            get { return disabled; }
            set { disabled = value; }
        }
    }
}
