namespace storm.controls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// Implementation of DataGridViewColumn, which contains DataGridViewHeaderCellEx.
    /// </summary>
    public class DataGridViewTextBoxColumnEx : DataGridViewTextBoxColumn, IFilterColumn
    {
        private FilterType filterType;

        /// <summary>
        /// Class ctor. That sets domain column type, and column header cell type to the type
        /// defined in the DataGridViewHeaderCellEx class.
        /// </summary>
        public DataGridViewTextBoxColumnEx()
            : base()
        {
            // The header cell is replaced in the constructor so that the filter UI exists before
            // the column is added to a grid.
            HeaderCell = new DataGridViewHeaderCellEx();

            ((DataGridViewHeaderCellEx)HeaderCell).FilterUsed += new EventHandler(DataGridViewTextBoxColumnEx_FilterUsed);
        }

        void DataGridViewTextBoxColumnEx_FilterUsed(object sender, EventArgs e)
        {
            // Re-raises the header cell's event with this column as sender, so subscribers see the
            // column rather than its header cell.
            if (FilterUsed != null)
                FilterUsed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised when column filtering is changed.
        /// </summary>
        public event EventHandler FilterUsed;

        /// <summary>
        /// <see cref="IFilterColumn.IsFilter"/>.
        /// </summary>
        public bool IsFilter
        {
            get { return ((DataGridViewHeaderCellEx)HeaderCell).IsFilter; }
        }

        /// <summary>
        /// <see cref="IFilterColumn.ClearFilter"/>.
        /// </summary>
        public void ClearFilter()
        {
            ((DataGridViewHeaderCellEx)HeaderCell).ClearFilter();
        }

        /// <summary>
        /// <see cref="IFilterColumn.FilterType"/>
        /// </summary>
        [DefaultValue(FilterType.None)]
        public FilterType FilterType
        {
            get { return filterType; }
            set
            {
                // Assigning the current value is ignored, so FilterChanged fires only on a real
                // change and listeners cannot loop on re-assignment.
                if (filterType == value)
                    return;

                filterType = value;

                if (this.FilterChanged != null)
                    this.FilterChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised when FilterType value changes.
        /// </summary>
        public event EventHandler FilterChanged;

        /// <summary>
        /// Clone this instance, propagating settings.
        /// </summary>
        /// <returns>Cloned column.</returns>
        public override object Clone()
        {
            // The cast holds because the base Clone creates an instance of the runtime type.
            DataGridViewTextBoxColumnEx cloned = (DataGridViewTextBoxColumnEx)base.Clone();

            // The base clone copies standard column settings only, so the private filter type has
            // to be copied by hand; it is set directly on the field, so FilterChanged is not
            // raised on the clone.
            cloned.filterType = filterType;
            // The base clone puts in a clone of the header cell, whose FilterUsed the clone hooks
            // as its constructor does.
            ((DataGridViewHeaderCellEx)cloned.HeaderCell).FilterUsed += new EventHandler(cloned.DataGridViewTextBoxColumnEx_FilterUsed);

            return cloned;
        }
    }
}
