/*
 * Keeps the column widths and visibility of every DataGridView under a parent control and stores
 * them as one setting per grid through the component's DataAccessor. The constructor first applies
 * the stored layout and then subscribes to each grid's column width and visibility events. Each
 * change marks the grid as modified and restarts a 10-second timer, and the timer's tick saves the
 * modified grids. SaveSettings writes only the marked grids and then clears the marks. Dispose
 * runs on the form's FormClosing when the parent is a Form; it saves once more, detaches the
 * handlers and releases the timer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Wintellect.PowerCollections;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    internal class GridSettings : IDisposable
    {
        /// <summary>
        /// Holds one entry per column; ApplySettings matches it back to a grid column by Name.
        /// </summary>
        [Serializable]
        private struct GridColumnSetting
        {
            public string Name;
            public int Width;
            public bool Visible;
        }
        MediaPlannerControl component;
        Control parentControl;
        /// <summary>
        /// Caches settings by the path from GetName, so repeated lookups reuse the same Setting
        /// object instead of reading it from the database again.
        /// </summary>
        Dictionary<string, Setting<GridColumnSetting[]>> settings = new Dictionary<string, Setting<GridColumnSetting[]>>();
        /// <summary>
        /// Grids with unsaved column changes; the event handlers add to it and SaveSettings empties
        /// it.
        /// </summary>
        Set<DataGridView> modifiedGrids = new Set<DataGridView>();
        bool disposed;
        
        /// <summary>
        /// The timer delays saving; it is null after Dispose, which is why every handler checks it
        /// first.
        /// </summary>
        Timer timer;
        /// <summary>
        /// Инициализирует экземпляр класса GridSettings.
        /// </summary>
        public GridSettings(MediaPlannerControl component, Control parentControl)
        {
            this.component = component;
            this.parentControl = parentControl;
            // Stored settings are applied before the handlers are attached, so the widths set here
            // do not mark any grid as modified.
            ApplySettings();
            
            foreach (DataGridView grid in GetGrids())
            {
                grid.ColumnStateChanged += new DataGridViewColumnStateChangedEventHandler(grid_ColumnStateChanged);
                grid.ColumnWidthChanged += new DataGridViewColumnEventHandler(grid_ColumnWidthChanged);
            }
            if (parentControl is Form)
            {
                ((Form)parentControl).FormClosing += new FormClosingEventHandler(GridSettings_FormClosing);
            }
            // The timer is created stopped and only starts after the first column change.
            timer = new Timer();
            timer.Interval = 10000;
            timer.Tick += new EventHandler(timer_Tick);
            
        }

        void timer_Tick(object sender, EventArgs e)
        {
            if (timer != null)
            {
                // Stopping the timer makes each tick fire once; the next column change starts it
                // again.
                timer.Stop();
            }
            SaveSettings();
        }
        void GridSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            Dispose();
        }

        private void grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Stopping and then restarting resets the interval, so a drag that fires many width
            // changes leads to one save 10 seconds after the last one.
            if (timer != null)
            {
                timer.Stop();
            }
            modifiedGrids.Add((DataGridView)sender);
            if (timer != null)
            {
                timer.Start();
            }
        }

        private void grid_ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            // Only visibility changes count; other column state changes are ignored.
            if (e.StateChanged == DataGridViewElementStates.Visible)
            {
                if (timer != null)
                {
                    timer.Stop();
                }
                modifiedGrids.Add((DataGridView)sender);
                if (timer != null)
                {
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Применяет к гридам сохраненные установки.
        /// </summary>
        public void ApplySettings()
        {
            // Emptying the cache makes GetSetting read each grid's setting from the database
            // again.
            settings.Clear();
            foreach (DataGridView grid in GetGrids())
            {
                // Autosizing is turned off so that the grid does not recompute the widths assigned
                // below.
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                // A grid with unsaved changes keeps its current layout instead of being
                // overwritten by stored values.
                if (!modifiedGrids.Contains(grid))
                {
                    Setting<GridColumnSetting[]> st = GetSetting(GetName(grid));
                    if (!st.IsNew() && st.Value != null)
                    {
                        GridColumnSetting[] cols = st.Value;
                        foreach (GridColumnSetting cs in cols)
                        {
                            // Stored columns that no longer exist in the grid are skipped, and
                            // grid columns with no stored entry keep their current state.
                            DataGridViewColumn col = grid.Columns[cs.Name];
                            if (col != null)
                            {

                                col.Visible = cs.Visible;
                                col.Width = cs.Width;
                            }
                        }
                        modifiedGrids.Remove(grid);
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет установки для гридов, которые были изменены, в базу данных.
        /// </summary>
        public void SaveSettings()
        {

            foreach (DataGridView grid in GetGrids())
            {
                if (modifiedGrids.Contains(grid))
                {
                    // Every column is captured in Columns order, hidden ones included, so their
                    // visibility can be restored later.
                    GridColumnSetting[] cols = new GridColumnSetting[grid.Columns.Count];
                    int i = 0;
                    foreach (DataGridViewColumn col in grid.Columns)
                    {
                        cols[i].Name = col.Name;
                        cols[i].Width = col.Width;
                        cols[i].Visible = col.Visible;
                        i++;
                    }
                    string name = GetName(grid);
                    Setting<GridColumnSetting[]> stt = GetSetting(name);
                    stt.Value = cols;
                    // A newly created setting is cached, so the next GetSetting for this name
                    // returns it and does not build another placeholder.
                    if (stt.IsNew())
                    {
                        settings[name] = stt;
                    }
                    component.DataAccessor.UpdateSetting(stt);
                }
            }
            // Clearing after the loop sets HasChanges back to false.
            modifiedGrids.Clear();
        }

        /// <summary>
        /// ИСтина, если есть изменения, которые необходимо сохранить.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                // True from the first column change until the next SaveSettings.
                return modifiedGrids.Count > 0;
            }
        }

        /// <summary>
        /// Строит имя контрола по его месторасположению в иерархии контролов, корневым контролом является тот, на котором построен грид.
        /// Например, имя грида, расположенного на вкладке page2 панели panel2 будет gs::mainControl.panel2.page2.
        /// </summary>
        private string GetName(DataGridView grid)
        {
            // The loop walks up from the grid to parentControl and uses AccessibleName when Name
            // is empty; the stack turns the order around so it runs from the root. For example,
            // grid1 on page2 inside panel2 of mainControl gives
            // gs::mainControl.panel2.page2.grid1, and levels that have neither name are skipped.
            Stack<string> stack = new Stack<string>();
            Control curr = grid;
            while (curr != parentControl && curr != null)
            {
                stack.Push(string.IsNullOrEmpty(curr.Name) ? curr.AccessibleName : curr.Name);
                curr = curr.Parent;
            }
            StringBuilder data = new StringBuilder("gs::");
            data.Append(parentControl.Name);
            while (stack.Count > 0)
            {
                string name = stack.Pop();
                if (!string.IsNullOrEmpty(name))
                {
                    data.Append(".");
                    data.Append(name);
                }
            }
            return string.Format(data.ToString());
        }

        /// <summary>
        /// Возвращает установку из базы данных, или создает новую.
        /// </summary>
        /// <param name="name">Имя установки.</param>
        private Setting<GridColumnSetting[]> GetSetting(string name)
        {
            Setting<GridColumnSetting[]> stt;
            // A cached setting is returned first, before any database read.
            if (settings.TryGetValue(name, out stt))
            {
                return stt;
            }
            stt = component.DataAccessor.GetSetting<GridColumnSetting[]>(name);
            // When nothing is stored, a disabled placeholder with id -1 and a null value is built;
            // only settings whose IsNew() is false are cached here.
            if (stt == null)
            {
                stt = new Setting<GridColumnSetting[]>(-1, name);
                stt.Enabled = false;
                stt.Value = null;
            }
            if (!stt.IsNew())
            {
                settings[name] = stt;
            }
            return stt;
        }

        private IEnumerable<DataGridView> GetGrids()
        {
            // The method yields lazily, so each enumeration calls Utils.GetControls again on
            // parentControl.
            foreach (Control ctl in Utils.GetControls(parentControl))
            {
                if (ctl is DataGridView)
                {
                    yield return (DataGridView)ctl;
                }
            }
            
        }

        #region IDisposable Members

        /// <summary>
        /// Освобождает объект GridSettings.
        /// </summary>
        public void Dispose()
        {
            // Pending changes are saved before the handlers and the timer are released.
            SaveSettings();
            if (!disposed)
            {
                foreach (DataGridView grid in GetGrids())
                {
                    // Unsubscribing with new delegate instances works because delegates compare
                    // equal by target and method.
                    grid.ColumnStateChanged -= new DataGridViewColumnStateChangedEventHandler(grid_ColumnStateChanged);
                    grid.ColumnWidthChanged -= new DataGridViewColumnEventHandler(grid_ColumnWidthChanged);
                }
                if (parentControl is Form)
                {
                    ((Form)parentControl).FormClosing -= new FormClosingEventHandler(GridSettings_FormClosing);
                }
                // The field is set to null after disposal so the handlers' null checks skip the
                // timer.
                timer.Dispose();
                timer = null;
                disposed = true;
            }
        }

        #endregion
    }
}
