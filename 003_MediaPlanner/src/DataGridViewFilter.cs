namespace MediaPlanner
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Collections.Generic;
  using System.Data;
  using System.Text;

  /// <summary>
  /// The DataGridViewFilter is an extension to the .NET DataGridView that allows
  /// filtering of the displayed data based on a pseudo-autofilter where values available
  /// in each column are used to filter out all non-applicable rows.
  /// </summary>
  /// <remarks>
  /// To create a new DataGridViewFilter either select it from the Components tab of the
  /// toolbox or use the System.Windows.Forms.Control.ControlCollection.AddRange method
  /// to add it to the form.  If you use the Forms Designer simply select a
  /// DataGridView s Grid property from the drop down.<br/>
  /// DataGridViewFilter shows the value of a cell by casting it as a string.
  /// If the cell s Value property is null a blank string is used. If a cell s ValueType
  /// property is a IFormattable it will casted formatted using the value of the DataGridView
  /// s DefaultCellStyle.Format property and the thread s current culture.
  /// </remarks>
  public class DataGridViewFilter : System.ComponentModel.Component
  {
    public DataGridViewFilter()
    {
    }

    public DataGridViewFilter(IContainer container)
    {
      container.Add(this);
    }

    /// <summary>
    /// Specifies the current mode of the component.
    /// </summary>
    /// <remarks>
    /// The mode determines what visual display and actions the user is permitted.
    /// The mode can only be changed by calling the NextMode method.
    /// </remarks>
    public enum Mode
    {
      /// <summary>The Grid is in 'normal' mode, i.e. it displays all records normally.</summary>
      Normal = 0,
      /// <summary>The user is allowed to set filters for the grid columns.</summary>
      FilterInput = 1,
      /// <summary>
      /// The grid is showing that subset of records that fit all specified criteria.
      /// The user cannot enter new criteria while the grid is in this mode.
      /// </summary>
      Filtered = 2
    }

    #region Fields (14)

    string originalFilter = "";
    DataGridView grid;
    object originalDS;
    string originalDataMember;
    DataView newDS;
    bool filtered;
    DataGridViewColumn[] originalColumns;
    bool originalReadOnly;
    DataTable filterTable;
    IBindingListView dataSource;
    System.Windows.Forms.DataGridViewSelectionMode originalSelectionMode;
    string newFilter;
    bool inProgress;
    List<SortedDictionary<string, object>> gridValues;

    #endregion Fields

    #region Properties (2)

    /// <summary>
    /// Specifies the Grid the filtering should be applied to
    /// </summary>
    public DataGridView Grid
    {
      get { return grid; }
      set { grid = value; }
    }

    public Mode FilterMode
    {
      get
      {
        // A pending filter table means input is under way, whatever the filtered flag says.
        if (filterTable != null)
        { return Mode.FilterInput; }
        if (!filtered)
        { return Mode.Normal; }
        return Mode.Filtered;
      }
    }

    #endregion Properties

    #region Methods (11)

    /// <summary>
    /// Cycles through the three available modes.
    /// </summary>
    /// <remarks>
    /// The normal action of this component is that the first time this method
    /// is called the grid enters filter mode. The second call ends the filter input
    /// and the grid displays the records that meet the specified criteria.  If
    /// this method is called again the component returns to normal mode, displaying
    /// all records.
    /// </remarks>
    public void NextMode()
    {
      // The cycle is Normal, then FilterInput, then Filtered, then back to Normal.
      switch (FilterMode)
      {
        case Mode.Normal: InputFilter(); break;
        case Mode.FilterInput: AcceptFilter(); break;
        default: RemoveFilter(); break;
      }
    }

    private void Initialize()
    {
      if (grid == null)
      {
        throw new ArgumentNullException("grid", "Grid property isn't initialized");
      }

      // A DataTable or DataSet is an IListSource; its underlying list is what carries Filter and
      // the property descriptors.
      object l = grid.DataSource;
      if (l is IListSource)
      {
        l = ((IListSource)l).GetList();
      }

      // The source must both take a Filter string and describe its properties, since the filter
      // table columns come from those descriptors.
      if (!(l is IBindingListView) || !(l is ITypedList))
      {
        throw new ArgumentException("Grids's DataSource is not IBindingListView or ITypedList");
      }

      dataSource = l as IBindingListView;
    }

    private void InputFilter()
    {
      // Set before anything else so RefreshFilter ignores list-change events raised while the grid
      // is rebound.
      inProgress = true;
      Initialize();
      this.originalDS = this.grid.DataSource;
      this.originalDataMember = this.grid.DataMember;
      this.originalColumns = new DataGridViewColumn[this.grid.Columns.Count];
      foreach (DataGridViewColumn o in grid.Columns)
      {
        DataGridViewColumn clone = (DataGridViewColumn)o.Clone();
        // Clones are stored by display order, so the rebuilt combo columns and the restored
        // columns keep the on-screen order; DisplayIndex values must run from zero to Count minus
        // one without gaps.
        originalColumns[o.DisplayIndex] = clone;
      }
      this.originalFilter = this.dataSource.Filter;
      this.originalReadOnly = grid.ReadOnly;
      this.originalSelectionMode = grid.SelectionMode;

      // Read before the columns are cleared and the grid is rebound, because the drop-down values
      // come from the rows currently shown.
      gridValues = FormGridData();

      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
      grid.SuspendLayout();

      SetupFilterTable();

      this.newDS = this.filterTable.DefaultView;
      this.newDS.AllowDelete = false;
      this.newDS.AllowNew = false;

      // The grid is bound to a one-row table of strings whose cells hold the chosen value per
      // column.
      this.grid.DataSource = this.newDS;
      this.grid.DataMember = null;
      this.grid.ReadOnly = false;
      this.grid.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
      this.grid.Columns.Clear();

      this.grid.CurrentCellDirtyStateChanged += new EventHandler(this.CurrentCellDirtyStateChanged);
      this.grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.EditingControlShowing);
      this.grid.CellValidating += new DataGridViewCellValidatingEventHandler(this.CellValidating);

      DataGridViewComboBoxColumn[] cols = new DataGridViewComboBoxColumn[this.originalColumns.Length];
      for (int i = 0; i < cols.Length; i++)
      {
        DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
        cols[i] = comboColumn;
        DataGridViewColumn original = this.originalColumns[i];
        comboColumn.DataPropertyName = original.DataPropertyName;
        comboColumn.HeaderText = original.HeaderText;
        comboColumn.Width = original.Width;
        comboColumn.Visible = original.Visible;
        comboColumn.AutoSizeMode = original.AutoSizeMode;
        comboColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
        comboColumn.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Info;
        // The leading empty item lets the user clear a column's criterion; empty cells are skipped
        // when the filter is built.
        comboColumn.Items.Add("");
        foreach (string value in gridValues[i].Keys)
        {
          comboColumn.Items.Add(value);
        }
      }

      this.grid.Columns.AddRange(cols);
      this.grid.ResumeLayout(true);
      ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
    }

    /// <summary>
    /// One string column per source property and exactly one row; AcceptFilter reads only row zero.
    /// </summary>
    private void SetupFilterTable()
    {
      string name = ((ITypedList)dataSource).GetListName(null);
      PropertyDescriptorCollection pdc = ((ITypedList)dataSource).GetItemProperties(null);

      filterTable = new DataTable(name);
      foreach (PropertyDescriptor pd in pdc)
      {
        filterTable.Columns.Add(pd.Name, typeof(string));
      }

      DataRow row = filterTable.NewRow();
      filterTable.Rows.Add(row);
    }

    private List<SortedDictionary<string, object>> FormGridData()
    {
      List<SortedDictionary<string, object>> table = new List<SortedDictionary<string, object>>();
      foreach (DataGridViewColumn column in originalColumns)
      {
        SortedDictionary<string, object> list = new SortedDictionary<string, object>();
        // Hidden columns get an empty list, so their drop-downs offer only the blank item.
        if (column.Visible)
        {
          foreach (DataGridViewRow r in this.grid.Rows)
          {
            // Keys are the formatted values shown in the drop-down, each with its raw value, which
            // AcceptFilter compares with the typed column; duplicates collapse and the
            // SortedDictionary orders them ordinally by the current culture comparer.
            string s = Convert.ToString(r.Cells[column.Name].FormattedValue);
            list[s] = r.Cells[column.Name].Value;
          }
        }
        table.Add(list);
      }
      return table;
    }

    /// <summary>
    /// Make the DataGridViewComboBoxes editable.  DGVIEW dosen't normally allow this.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      DataGridViewComboBoxEditingControl comboBox = e.Control as DataGridViewComboBoxEditingControl;
      if (comboBox != null)
      {
        // The style is set only once per editing control, which the grid reuses between cells.
        if (comboBox.DropDownStyle != ComboBoxStyle.DropDown)
        {
          comboBox.DropDownStyle = ComboBoxStyle.DropDown;
          comboBox.AutoCompleteMode = AutoCompleteMode.Append;
          comboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
        }
      }
    }

    /// <summary>
    /// Prevents invalid entries in the filter.  All values in the filtered grid
    /// must exist in the original datasource.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      DataGridViewComboBoxCell cell = this.grid.CurrentCell as DataGridViewComboBoxCell;
      string s = Convert.ToString(e.FormattedValue);
      // An empty entry is always allowed and means no criterion for that column.
      if (string.IsNullOrEmpty(s))
      {
        return;
      }
      // Any text not exactly equal to one of the listed values keeps the user in the cell.
      e.Cancel = !cell.Items.Contains(s);
    }

    private void CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
      DataGridViewComboBoxCell cell = grid.CurrentCell as DataGridViewComboBoxCell;
      string entry = cell.EditedFormattedValue.ToString();
      DataGridViewComboBoxEditingControl comboControl = grid.EditingControl as DataGridViewComboBoxEditingControl;

      if (grid.IsCurrentCellDirty)
      {
        // Committing on each change pushes the selection into the filter row at once, not only
        // when the cell is left.
        grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }

      if (cell != null && comboControl != null)
      {
        // A partial entry is completed to the first item starting with it, e.g. typing "Mo" stores
        // "Monday" if that is listed.
        int index = comboControl.FindString(entry);
        if (index >= 0)
        {
          cell.Value = comboControl.Items[index].ToString();
        }
      }
    }

    /// <summary>
    /// Builds the criteria string for all values in the filtered grid.
    /// </summary>
    private void AcceptFilter()
    {
      // Binding is suspended while columns and data source are swapped back, so the source is not
      // re-read mid-change.
      this.grid.BindingContext[this.dataSource].SuspendBinding();
      this.grid.CurrentCellDirtyStateChanged -= new EventHandler(this.CurrentCellDirtyStateChanged);
      this.grid.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(this.EditingControlShowing);
      this.grid.CellValidating -= new DataGridViewCellValidatingEventHandler(this.CellValidating);

      DataTable temp = filterTable;

      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
      grid.SuspendLayout();
      grid.Columns.Clear();
      // The restored columns are the clones taken in InputFilter, in display order.
      grid.Columns.AddRange(originalColumns);
      grid.SelectionMode = originalSelectionMode;

      // New criteria are ANDed onto whatever filter the source already had, which is put in
      // parentheses first so that an OR in it does not bind to the new criteria.
      string sourceFilter = this.dataSource.Filter ?? "";
      StringBuilder filter = new StringBuilder(sourceFilter);
      DataRow row = temp.Rows[0];
      foreach (DataColumn column in temp.Columns)
      {
        string value = Convert.ToString(row[column]);
        if (!string.IsNullOrEmpty(value))
        {
          // The text chosen is the formatted one; the column is compared with its raw value.
          int index = Array.FindIndex(originalColumns, c => c.DataPropertyName == column.ColumnName);
          object raw;
          if (index >= 0 && gridValues[index].TryGetValue(value, out raw) && raw != null)
            value = Convert.ToString(raw);
          if (filter.Length > 0)
          {
            if (filter.Length == sourceFilter.Length)
              filter.Insert(0, "(").Append(")");
            filter.Append(" AND ");
          }
          // The filter uses the property name in brackets with the value quoted as a string, e.g.
          // [Hour] = '12'; a bracket in the name is escaped, and single quotes are doubled so a
          // value like O'Neil does not end the literal.
          filter.Append("[" + column.ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]");
          filter.Append(" = '");
          filter.Append(value.Replace("'", "''"));
          filter.Append("'");
        }
      }
      newFilter = filter.ToString();
      // Filtered is true only if at least one criterion was added; with no entries the grid
      // returns to Normal mode.
      filtered = newFilter != (this.originalFilter ?? "");
      this.dataSource.Filter = newFilter;
      filterTable = null;
      this.inProgress = false;

      grid.DataSource = this.originalDS;
      grid.DataMember = originalDataMember;
      grid.ReadOnly = originalReadOnly;
      this.grid.ResumeLayout(true);
      ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();

      originalDS = null;
      filterTable = null;
      this.grid.BindingContext[this.dataSource].ResumeBinding();
      this.inProgress = false;
    }

    private void RemoveFilter()
    {
      // Restores the filter that was in force before input began, dropping all added criteria.
      this.dataSource.Filter = this.originalFilter;
      this.filtered = false;
      this.newFilter = this.originalFilter;
    }

    /// <summary>
    /// This method should be called on the ListChanged event of the grid's databinding
    /// when it is running in 'Normal' mode.
    /// </summary>
    public void RefreshFilter()
    {
      // Ignores list changes caused by this component's own rebinding or filter updates.
      if (inProgress)
      {
        return;
      }
      Initialize();
      // Setting Filter raises ListChanged again; the flag stops that from recursing back into
      // here.
      // Before any filter was accepted there is none of this component's to apply, and the
      // source keeps its own.
      inProgress = true;
      if (newFilter != null)
        this.dataSource.Filter = newFilter;
      inProgress = false;
    }

    public bool IsInProgress
    {
      get { return inProgress; }
    }

    #endregion Methods
  }
}
