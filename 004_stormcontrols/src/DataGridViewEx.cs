namespace storm.controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// DataGridView that finds and selects rows by their index.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        private BindingSource boundSource;

        /// <summary>
        /// When the grid is bound to a BindingSource, a new list given to that source binds the
        /// grid again, so that bound columns read the new list's properties (Mono does not bind
        /// the columns again when the source's list changes).
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            if (boundSource != null)
                boundSource.DataSourceChanged -= BoundSource_DataSourceChanged;
            boundSource = DataSource as BindingSource;
            if (boundSource != null)
                boundSource.DataSourceChanged += BoundSource_DataSourceChanged;
            base.OnDataSourceChanged(e);
        }

        private void BoundSource_DataSourceChanged(object sender, EventArgs e)
        {
            object source = DataSource;
            DataSource = null;
            DataSource = source;
        }

        /// <summary>
        /// Returns the lowest index of the selected rows.
        /// </summary>
        /// <returns>Row index, or -1 when no row is selected.</returns>
        public int GetFirstSelectedRowIndex()
        {
            int result = -1;
            foreach (DataGridViewRow row in SelectedRows)
            {
                if (result == -1 || row.Index < result)
                    result = row.Index;
            }
            return result;
        }

        /// <summary>
        /// Makes the row the only selected one and its first shown cell the current cell; an index
        /// outside the rows, or of a hidden row, changes nothing.
        /// </summary>
        /// <param name="index">Row index.</param>
        public void SelectRow(int index)
        {
            if (index < 0 || index >= Rows.Count || !Rows[index].Visible)
                return;

            DataGridViewRow row = Rows[index];
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (cell.Visible)
                {
                    CurrentCell = cell;
                    break;
                }
            }
            ClearSelection();
            row.Selected = true;
        }
    }
}
