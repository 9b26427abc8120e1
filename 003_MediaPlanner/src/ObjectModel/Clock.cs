namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Часы сетки вещания (grid_clocks), к которым относятся блоки.
    /// </summary>
    public class Clock : BusinessEntity
    {
        private string name;

        public Clock(int id)
            : base(id)
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
