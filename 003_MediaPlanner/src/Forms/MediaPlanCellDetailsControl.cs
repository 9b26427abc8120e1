/*
 * Lists the spots of one grid cell and lets the user mark them released. ShowDetails stores the
 * cell and rebuilds the list from the block's phonogram references that fall within the view's
 * version range. It also writes a header with the block's time and name and, optionally, its
 * occupied and free seconds. Mouse clicks go through ClickActionBindings to open the spot menu or
 * set the released flag. SetReleased writes the flag and time into the reference, redraws and
 * raises ChangeSpotProps. Selecting a spot selects the same phonogram in SyncControls, and
 * AddTrailer only reports a press of the add button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using storm.controls.planningGrid;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Shows one cell of the planning grid: its block, and every spot placed in it with the plan it
    /// belongs to. The media plan editor shows three of them, for the active row and the rows
    /// before and after it.
    /// </summary>
    public class MediaPlanCellDetailsControl : UserControl
    {
        private readonly Label headerLabel = new Label();
        private readonly ListView spotsList = new ListView();
        private readonly Button addButton = new Button();
        private readonly ContextMenuStrip spotMenu = new ContextMenuStrip();
        /// <summary>
        /// Filled by the owner. While it is empty, clicks trigger no action here, although a left
        /// double click can still open another plan.
        /// </summary>
        private readonly List<ClickActionBinding> clickActionBindings = new List<ClickActionBinding>();

        private MediaGridView mediaGridView;
        /// <summary>
        /// Empty until ShowDetails is called, so Block is null and the add button stays disabled.
        /// </summary>
        private CellLocation cellLocation = CellLocation.Empty;
        private bool viewOnly;
        private bool showAir;
        private bool showBlockOccupation = true;
        /// <summary>
        /// Last value passed to UpdateButtonState, kept so that ViewOnly and ShowDetails can
        /// recompute the button without the owner passing it again.
        /// </summary>
        private bool buttonEnabled = true;
        private MediaPlanCellDetailsControl[] syncControls;

        /// <summary>
        /// Raised by the add button: the editor places the selected phonogram in the cell.
        /// </summary>
        public event EventHandler AddTrailer;

        /// <summary>
        /// Raised after a spot of the cell was changed here.
        /// </summary>
        public event EventHandler ChangeSpotProps;

        public MediaPlanCellDetailsControl()
        {
            headerLabel.Dock = DockStyle.Top;
            headerLabel.Height = 18;
            headerLabel.TextAlign = ContentAlignment.MiddleLeft;
            headerLabel.BackColor = SystemColors.ControlLight;

            addButton.Dock = DockStyle.Right;
            addButton.Width = 24;
            addButton.Text = "+";
            // The button only raises AddTrailer; placing the spot is left to whoever handles the
            // event.
            addButton.Click += delegate { if (AddTrailer != null) AddTrailer(this, EventArgs.Empty); };

            spotsList.Dock = DockStyle.Fill;
            spotsList.View = View.Details;
            spotsList.FullRowSelect = true;
            spotsList.HideSelection = false;
            spotsList.HeaderStyle = ColumnHeaderStyle.None;
            // Four unnamed columns, matching the sub-items ShowDetails adds: plan identifier, plan
            // name with text, duration, and release state.
            spotsList.Columns.Add("", 30);
            spotsList.Columns.Add("", 120);
            spotsList.Columns.Add("", 40);
            spotsList.Columns.Add("", 80);
            // Single clicks are resolved only through ClickActionBindings; a double click goes
            // there too before the open-plan check.
            spotsList.MouseClick += delegate(object sender, MouseEventArgs e) { PerformClick(false, e); };
            spotsList.MouseDoubleClick += spotsList_MouseDoubleClick;
            spotsList.SelectedIndexChanged += spotsList_SelectedIndexChanged;

            // Both menu items act on the selected spot through SetReleased, which rechecks
            // ViewOnly and the view's ReadOnly.
            spotMenu.Items.Add(Resources.Str_SetPhonogramReleased, null, delegate { SetReleased(true); });
            spotMenu.Items.Add(Resources.Str_SetPhonogramNotReleased, null, delegate { SetReleased(false); });

            Controls.Add(spotsList);
            Controls.Add(addButton);
            Controls.Add(headerLabel);
        }

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MediaPlannerControl Component { get; set; }

        /// <summary>
        /// The view whose cells are shown.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MediaGridView MediaGridView
        {
            get { return mediaGridView; }
            set { mediaGridView = value; }
        }

        /// <summary>
        /// Colour of a version's spots.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<int, Color> ColorFunc { get; set; }

        /// <summary>
        /// Opens the plan of a spot that is double-clicked.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public Action<MediaPlan> OpenMediaPlanDelegate { get; set; }

        /// <summary>
        /// The details controls shown together; a spot chosen in one is chosen in the others.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public MediaPlanCellDetailsControl[] SyncControls
        {
            get { return syncControls; }
            set { syncControls = value; }
        }

        /// <summary>
        /// Clicks on the spots and the actions they perform.
        /// </summary>
        [Browsable(false)]
        public List<ClickActionBinding> ClickActionBindings
        {
            get { return clickActionBindings; }
        }

        /// <summary>
        /// The cell shown, in real coordinates of the view.
        /// </summary>
        [Browsable(false)]
        public CellLocation CellLocation
        {
            get { return cellLocation; }
        }

        [DefaultValue(false)]
        public bool ViewOnly
        {
            get { return viewOnly; }
            set
            {
                viewOnly = value;
                // Recomputes the add button at once from the last enabled value.
                UpdateButtonState(buttonEnabled);
            }
        }

        /// <summary>
        /// Shows when each spot was released.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowAir
        {
            get { return showAir; }
            set
            {
                showAir = value;
                // Redraws the current cell so that release times appear or disappear.
                ShowDetails(cellLocation);
            }
        }

        /// <summary>
        /// Shows the occupied and free seconds of the block in the header.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowBlockOccupation
        {
            get { return showBlockOccupation; }
            set
            {
                showBlockOccupation = value;
                // Redraws so that the header gains or loses the occupied/free figures.
                ShowDetails(cellLocation);
            }
        }

        #endregion

        /// <summary>
        /// The add button is enabled when a phonogram is chosen and the cell may be edited.
        /// </summary>
        public void UpdateButtonState(bool enabled)
        {
            buttonEnabled = enabled;
            // For example, with enabled true and viewOnly false but no cell shown, the button
            // stays disabled because Block is null.
            addButton.Enabled = enabled && !viewOnly && Block != null;
        }

        private GridBlock Block
        {
            get
            {
                // Null while no view is set or no cell is shown. Note that GetBlock takes the
                // column first and then the row.
                if (mediaGridView == null || cellLocation == CellLocation.Empty)
                    return null;
                return mediaGridView.GetBlock(cellLocation.Column, cellLocation.Row);
            }
        }

        /// <summary>
        /// Shows a cell, given in real coordinates of the view; <see cref="CellLocation.Empty"/>
        /// shows nothing.
        /// </summary>
        public void ShowDetails(CellLocation location)
        {
            cellLocation = location;
            spotsList.BeginUpdate();
            spotsList.Items.Clear();
            GridBlock block = Block;
            if (block == null)
            {
                headerLabel.Text = string.Empty;
            }
            else
            {
                // Sums the durations of the listed spots only, so references that are skipped do
                // not count as occupied.
                int occupied = 0;
                foreach (ReferenceSet<Phonogram>.ReferenceItem item in block.Phonograms)
                {
                    if (item.Value == null)
                        continue;
                    // A reference with no version counts as the manager version. References
                    // outside the view's FromVersion..ToVersion range are neither listed nor
                    // counted.
                    int version = item["version"] == null ? MediaPlanBlockVersion.VERSION_MANAGER : Convert.ToInt32(item["version"]);
                    if (version < mediaGridView.FromVersion || version > mediaGridView.ToVersion)
                        continue;
                    occupied += item.Value.Duration;
                    ListViewItem row = new ListViewItem(item.Value.PlanIdentifier);
                    row.SubItems.Add(item.Value.MediaPlanName + ": " + item.Value.Text);
                    row.SubItems.Add(item.Value.Duration.ToString());
                    object released = item["released"];
                    // A missing or DBNull released value leaves the state blank; otherwise the
                    // released or not-released text is shown.
                    string state = released == null || released == DBNull.Value ? string.Empty :
                        Convert.ToBoolean(released) ? Resources.Str_PhonogramReleased : Resources.Str_PhonogramNotReleased;
                    // With ShowAir on, the stored release time in short time format is appended;
                    // with no release date nothing is added.
                    if (showAir && item["release_date"] != null && item["release_date"] != DBNull.Value)
                        state += " " + Convert.ToDateTime(item["release_date"]).ToShortTimeString();
                    row.SubItems.Add(state);
                    // The tag keeps the reference itself, so that SelectedItem, SetReleased and
                    // the sync handler can reach its values.
                    row.Tag = item;
                    if (ColorFunc != null)
                        row.ForeColor = ColorFunc(version);
                    spotsList.Items.Add(row);
                }
                // Hours are the whole hours of DayOffset, so an offset of 25.5 hours shows as
                // 25:30 rather than wrapping to the next day.
                string header = string.Format("{0:dd.MM} {1:00}:{2:00} {3}", block.Date,
                    (int)block.DayOffset.TotalHours, block.DayOffset.Minutes, block.Name);
                if (showBlockOccupation)
                    header += string.Format(" ({0}/{1})", occupied, block.Duration / 1000 - occupied);
                headerLabel.Text = header;
            }
            spotsList.EndUpdate();
            // Re-evaluates the add button, because the cell shown, and therefore Block, may have
            // changed.
            UpdateButtonState(buttonEnabled);
        }

        private ReferenceSet<Phonogram>.ReferenceItem SelectedItem
        {
            get
            {
                // Only the first selected row counts when several are selected.
                return spotsList.SelectedItems.Count == 0 ? null :
                    (ReferenceSet<Phonogram>.ReferenceItem)spotsList.SelectedItems[0].Tag;
            }
        }

        private void spotsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReferenceSet<Phonogram>.ReferenceItem selected = SelectedItem;
            // A cleared selection is not passed on; the other panels keep what they had selected.
            if (selected == null || syncControls == null)
                return;
            foreach (MediaPlanCellDetailsControl control in syncControls)
            {
                if (control == this || control == null)
                    continue;
                foreach (ListViewItem row in control.spotsList.Items)
                    row.Selected = ((ReferenceSet<Phonogram>.ReferenceItem)row.Tag).Value.Equals(selected.Value);
            }
        }

        private void spotsList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The bindings run first. Then a left double click opens the spot's plan, but only
            // when that plan differs from the plan the view is showing.
            PerformClick(true, e);
            ReferenceSet<Phonogram>.ReferenceItem item = SelectedItem;
            if (e.Button == MouseButtons.Left && item != null && OpenMediaPlanDelegate != null &&
                mediaGridView != null && item.Value.MediaPlan != null &&
                item.Value.MediaPlan.Id != mediaGridView.MediaPlan.Id)
            {
                OpenMediaPlanDelegate(item.Value.MediaPlan);
            }
        }

        private void PerformClick(bool isDoubleClick, MouseEventArgs e)
        {
            // The click carries the current modifier keys, so a binding can tell a Ctrl+click from
            // a plain click.
            MouseClickInfo click = new MouseClickInfo(isDoubleClick, e.Button, ModifierKeys);
            foreach (ClickActionBinding binding in clickActionBindings)
            {
                // Every binding that matches runs, not only the first one found.
                if (!binding.Click.Equals(click))
                    continue;
                if (binding.Action == BaseGridClickActions.ShowContextMenu)
                {
                    // The menu appears only over a selected spot and only when the control is not
                    // view-only.
                    if (SelectedItem != null && !viewOnly)
                        spotMenu.Show(spotsList, e.Location);
                }
                else if (binding.Action == SpecialClickActions.SetReleasedPhonograms)
                {
                    SetReleased(true);
                }
                else if (binding.Action == SpecialClickActions.SetNotReleasedPhonograms)
                {
                    SetReleased(false);
                }
            }
        }

        /// <summary>
        /// Marks the chosen spot released or not released.
        /// </summary>
        private void SetReleased(bool released)
        {
            ReferenceSet<Phonogram>.ReferenceItem item = SelectedItem;
            // Nothing changes without a selected spot, in view-only mode, without a view, or when
            // the view is read-only.
            if (item == null || viewOnly || mediaGridView == null || mediaGridView.ReadOnly)
                return;
            item["released"] = released;
            // Releasing stamps the current local time; marking a spot not released stores null as
            // its release date.
            item["release_date"] = released ? (object)DateTime.Now : null;
            // Redrawing recreates the rows, so the list's selection is lost afterwards.
            ShowDetails(cellLocation);
            // Raised only after the value is written and the list redrawn.
            if (ChangeSpotProps != null)
                ChangeSpotProps(this, EventArgs.Empty);
        }
    }
}
