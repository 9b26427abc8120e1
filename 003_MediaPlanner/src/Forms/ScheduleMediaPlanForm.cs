/*
 * Builds in code a read-only view of one schedule's grid: a top bar to pick the schedule, the
 * period and which version to count, a PlanningGrid on the left and a cell details panel on the
 * right. ShowGrid runs on Load and from the Show button, and it replaces the MediaGridView that
 * the grid and the details panel share. ApplyVersion and ShowDetails then adjust that view and the
 * panel. The view is disposed whenever it is replaced and when the form closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using storm.controls;
using storm.controls.planningGrid;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Views a schedule's grid over a period: each block with the number of spots that the plans
    /// placed on it, and the spots of the active cell with their plans.
    /// </summary>
    public class ScheduleMediaPlanForm : Form
    {
        private readonly MediaPlannerControl component;
        private readonly ComboBox schedulesComboBox = new ComboBox();
        private readonly DateTimePicker beginPicker = new DateTimePicker();
        private readonly DateTimePicker endPicker = new DateTimePicker();
        private readonly ComboBox versionsComboBox = new ComboBox();
        private readonly Button showButton = new Button();
        private readonly PlanningGrid planningGrid = new PlanningGrid();
        private readonly MediaPlanCellDetailsControl cellDetails = new MediaPlanCellDetailsControl();
        /// <summary>
        /// The view now shown; null before the first successful ShowGrid and after ReleaseView.
        /// </summary>
        private MediaGridView mediaGridView;

        public ScheduleMediaPlanForm(MediaPlannerControl component)
        {
            this.component = component;
            Text = Resources.Str_Report_Schedule;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(1000, 650);

            Panel top = new Panel { Dock = DockStyle.Top, Height = 34 };
            schedulesComboBox.SetBounds(8, 6, 180, 21);
            schedulesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            schedulesComboBox.DisplayMember = "Name";
            foreach (Schedule schedule in component.DataAccessor.GetSchedules())
                schedulesComboBox.Items.Add(schedule);
            // With no schedules nothing is selected, and ShowGrid returns without building a view.
            if (schedulesComboBox.Items.Count > 0)
                schedulesComboBox.SelectedIndex = 0;
            beginPicker.SetBounds(196, 6, 130, 20);
            beginPicker.Value = DateTime.Today;
            endPicker.SetBounds(332, 6, 130, 20);
            // The default period is a week: today through six days later.
            endPicker.Value = DateTime.Today.AddDays(6);
            versionsComboBox.SetBounds(470, 6, 180, 21);
            versionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            versionsComboBox.Items.AddRange(new object[] { Resources.Str_ManagerVersion, Resources.Str_TrafficManagerVersion, Resources.Str_BothVersion });
            // Index 0 is the manager version, 1 the traffic manager (formal) version and 2 both;
            // ApplyVersion relies on this order, and both is the default.
            versionsComboBox.SelectedIndex = 2;
            versionsComboBox.SelectedIndexChanged += delegate { ApplyVersion(); };
            showButton.SetBounds(658, 5, 75, 23);
            showButton.Text = "Show";
            showButton.Click += delegate { ShowGrid(); };
            top.Controls.AddRange(new Control[] { schedulesComboBox, beginPicker, endPicker, versionsComboBox, showButton });

            // Panel2 keeps its width on resize, so only the grid grows.
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
            planningGrid.Dock = DockStyle.Fill;
            planningGrid.ReadOnly = true;
            planningGrid.TrailerIndex = -1;
            planningGrid.ActiveCellChanged += delegate { ShowDetails(); };
            MediaPlannerComponentSettings settings = component.Settings;
            // A click selects cells as in the editor's grid.
            planningGrid.SetMouseActionBindings(MediaPlanForm.GetBindings(BaseGridMouseActions.NewSelection, settings.NewSelectionButtons)
                .Concat(MediaPlanForm.GetBindings(BaseGridMouseActions.AddSelection, settings.AddSelectionButtons)).ToArray());
            planningGrid.FullCellColor = settings.FullCellColor;
            planningGrid.FullCellOutlineColor = settings.FullCellOutlineColor;
            planningGrid.EmptyCellColor = settings.EmptyCellColor;
            planningGrid.PartialCellColor = settings.PartialCellColor;
            planningGrid.DisabledCellColor = settings.DisabledCellColor;
            planningGrid.ConflictColor = settings.ConflictColor;
            planningGrid.CommaColor = settings.CommaColor;
            planningGrid.WeekendCellColor = settings.WeekendCellColor;
            planningGrid.ClosedDayCellColor = settings.ClosedDayCellColor;
            planningGrid.SetVersionColor(MediaPlanBlockVersion.VERSION_MANAGER, settings.ManagerVersionColor);
            planningGrid.SetVersionColor(MediaPlanBlockVersion.VERSION_FORMAL, settings.TrafficManagerVersionColor);
            cellDetails.Dock = DockStyle.Fill;
            cellDetails.ViewOnly = true;
            cellDetails.Component = component;
            // The details panel draws versions in the same colours as the grid.
            cellDetails.ColorFunc = version => planningGrid.GetRealVersionColor(version);
            cellDetails.OpenMediaPlanDelegate = component.OpenMediaPlan;
            cellDetails.UpdateButtonState(false);
            split.Panel1.Controls.Add(planningGrid);
            split.Panel2.Controls.Add(cellDetails);

            // The split is added before the top panel so docking lays out the top panel first and
            // the split fills the rest.
            Controls.Add(split);
            Controls.Add(top);
            // With the 1000-pixel client width this puts the splitter at 680, leaving about 320
            // pixels for details; it never goes below 100.
            split.SplitterDistance = Math.Max(100, ClientSize.Width - 320);
            Load += delegate { ShowGrid(); };
            FormClosed += delegate { ReleaseView(); };
        }

        /// <summary>
        /// Reads the chosen schedule's grid for the chosen period.
        /// </summary>
        private void ShowGrid()
        {
            Schedule schedule = (Schedule)schedulesComboBox.SelectedItem;
            if (schedule == null)
                return;
            // Compared by date only, so the same day in both pickers is a valid one-day period.
            if (beginPicker.Value.Date > endPicker.Value.Date)
            {
                MessageBox.Show(Resources.Str_BeginPeriodMoreThanLast, Resources.Str_Warning);
                return;
            }
            using (new HourGlassCursor())
            {
                // The previous view is detached and disposed before a new one loads its blocks.
                ReleaseView();
                // The view is of a plan of none: every cell counts the spots of all the plans.
                MediaPlan none = new MediaPlan(component.DataAccessor);
                none.Schedule = schedule;
                mediaGridView = new MediaGridView(component.GetMediaGrid(schedule), none, null, beginPicker.Value.Date, endPicker.Value.Date);
                // ReadOnly makes the view refuse placement edits coming from the grid.
                mediaGridView.ReadOnly = true;
                cellDetails.MediaGridView = mediaGridView;
                // The version range and current version are set before the grid receives the view,
                // so its first drawing already uses them.
                ApplyVersion();
                planningGrid.MediaPlan = mediaGridView;
                ShowDetails();
            }
        }

        private void ApplyVersion()
        {
            if (mediaGridView == null)
                return;
            int index = versionsComboBox.SelectedIndex;
            // Index 0 shows manager..manager, 1 formal..formal, and 2 manager..formal.
            mediaGridView.SetVersionRange(index == 1 ? MediaPlanBlockVersion.VERSION_FORMAL : MediaPlanBlockVersion.VERSION_MANAGER,
                index == 0 ? MediaPlanBlockVersion.VERSION_MANAGER : MediaPlanBlockVersion.VERSION_FORMAL);
            // Both versions count the occupation of the manager version, which every plan has; the
            // formal version is made from it.
            mediaGridView.CurrentVersion = index == 1 ? MediaPlanBlockVersion.VERSION_FORMAL : MediaPlanBlockVersion.VERSION_MANAGER;
            ShowDetails();
        }

        private void ShowDetails()
        {
            // The details control takes a real location, so the grid's active cell is converted
            // with GetRealLocation; with no view or no active cell the panel is cleared.
            if (mediaGridView == null || planningGrid.ActiveCell == CellLocation.Empty)
                cellDetails.ShowDetails(CellLocation.Empty);
            else
                cellDetails.ShowDetails(planningGrid.GetRealLocation(planningGrid.ActiveCell));
        }

        private void ReleaseView()
        {
            if (mediaGridView == null)
                return;
            // The grid lets go of the view before it is disposed, so it no longer draws from the
            // released day lists.
            planningGrid.MediaPlan = null;
            mediaGridView.Dispose();
            mediaGridView = null;
        }
    }
}
