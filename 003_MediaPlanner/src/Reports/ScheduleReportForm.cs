/*
 * Collects a schedule and a date period, then serves a report generator, through IReportParams,
 * with the spots placed on that schedule in that period. The constructor binds the combo box to
 * the data accessor's schedules. Callers may preset the schedule and period before showing the
 * dialog, and the Shown handler selects the preset schedule again. OK closes the dialog only when
 * a schedule is chosen and has at least one media plan. GetValue and GetTable each rebuild the
 * position list through GetPositions, which reads the pickers and the selected schedule at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using storm.controls.planningGrid;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Parameters of the schedule report: a schedule and a period; the report lists the spots of
    /// every plan placed on the schedule in that period.
    /// </summary>
    public partial class ScheduleReportForm : Form, IReportParams
    {
        private readonly MediaPlannerControl component;
        /// <summary>
        /// Holds the schedule passed to the setter so the Shown handler can select it again; the
        /// getter reads the combo box instead, so the two can differ.
        /// </summary>
        private Schedule selectedSchedule;
        /// <summary>
        /// Any value other than Numbers makes the occupation value sum spot durations instead of
        /// counting positions.
        /// </summary>
        private BlockOccupationType blockOccupationType = BlockOccupationType.Numbers;

        public ScheduleReportForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            // The members are set before the data source, so the binding uses Id for SelectedValue
            // and Name for the shown text from the start.
            schedulesComboBox.ValueMember = "Id";
            schedulesComboBox.DisplayMember = "Name";
            schedulesComboBox.DataSource = component.DataAccessor.GetSchedules();
        }

        public Schedule SelectedSchedule
        {
            // Null when the list is empty or nothing is selected.
            get { return schedulesComboBox.SelectedItem as Schedule; }
            set
            {
                selectedSchedule = value;
                // A null value is only stored, and the combo's current selection stays as it is.
                if (value != null)
                    schedulesComboBox.SelectedValue = value.Id;
            }
        }

        /// <summary>
        /// How the blocks' occupation is totalled: as a number of spots or as seconds.
        /// </summary>
        public BlockOccupationType BlockOccupationType
        {
            get { return blockOccupationType; }
            set { blockOccupationType = value; }
        }

        /// <summary>
        /// No order is checked between begin and end; a value outside a picker's MinDate and
        /// MaxDate makes the DateTimePicker throw.
        /// </summary>
        public void SelectPeriod(DateTime begin, DateTime end)
        {
            beginDatePicker.Value = begin;
            endDatePicker.Value = end;
        }

        private void ScheduleReportForm_Shown(object sender, EventArgs e)
        {
            // The list is bound once the form is shown, so the selection made before is applied again.
            if (selectedSchedule != null)
                schedulesComboBox.SelectedValue = selectedSchedule.Id;
        }

        /// <summary>
        /// The button has no DialogResult of its own, so the dialog stays open after each failed
        /// check and closes only when DialogResult is set at the end.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            Schedule schedule = SelectedSchedule;
            if (schedule == null)
            {
                MessageBox.Show(Resources.Str_ReportNotFormed_ChooseFrequency, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The schedule's plans are loaded here only to test whether any exist; GetPositions
            // loads them again when the report asks for data.
            if (component.DataAccessor.GetMediaPlans(schedule).Count == 0)
            {
                MessageBox.Show(Resources.Str_ReportNotFormed_MediaplanMissedOnThisFrequency, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The positions of the schedule's plans in the period. Each plan counts with its highest
        /// version that has positions, so a plan is not listed twice.
        /// </summary>
        private List<Position> GetPositions()
        {
            // The period runs from the start of the begin day to the start of the day after the
            // end day, so the whole end day counts. For day 1 to day 3, positions from day 1 00:00
            // up to, but not including, day 4 00:00 are picked.
            DateTime begin = beginDatePicker.Value.Date;
            DateTime end = endDatePicker.Value.Date.AddDays(1);
            List<Position> result = new List<Position>();
            foreach (MediaPlan plan in component.DataAccessor.GetMediaPlans(SelectedSchedule))
            {
                List<Position> positions = component.DataAccessor.GetPositions(plan);
                // Highest version among all of the plan's positions; with no positions it stays -1
                // and the plan adds nothing.
                int version = -1;
                foreach (Position p in positions)
                    version = Math.Max(version, p.Version);
                foreach (Position p in positions)
                {
                    // The version is chosen before the period filter, so a plan whose newest
                    // version has no positions in the period adds nothing, even when an older
                    // version does.
                    if (p.Version == version && p.Date >= begin && p.Date < end)
                    {
                        // Each position is linked to its plan because GetValue and GetTable read
                        // the plan's name, covenantee and spot map through it.
                        p.MediaPlan = plan;
                        result.Add(p);
                    }
                }
            }
            // Ordered by air date and time; List.Sort is not stable, so positions at the same
            // moment may come in any order.
            result.Sort(delegate(Position a, Position b) { return a.Date.CompareTo(b.Date); });
            return result;
        }

        #region IReportParams Members

        DialogResult IReportParams.ShowDialog()
        {
            return this.ShowDialog();
        }

        /// <summary>
        /// "occupation" is the number of spots or, for BlockOccupationType.Seconds, their seconds.
        /// </summary>
        public string GetValue(string key)
        {
            switch (key)
            {
                case "schedule":
                    return SelectedSchedule != null ? SelectedSchedule.Name : null;
                case "begin-date":
                    // The pickers' values are shown in short date format, while GetPositions spans
                    // the whole end day.
                    return beginDatePicker.Value.ToShortDateString();
                case "end-date":
                    return endDatePicker.Value.ToShortDateString();
                case "occupation":
                    // In Numbers mode each position adds 1. Otherwise each position adds its
                    // spot's duration, and a position whose plan number has no spot in the map
                    // adds nothing. Three positions of 30, 30 and 15 seconds give 3 or 75.
                    int total = 0;
                    foreach (Position p in GetPositions())
                    {
                        Phonogram spot;
                        if (blockOccupationType == BlockOccupationType.Numbers)
                            total++;
                        else if (p.MediaPlan.NumberPhonogramsMap.TryGetValue(p.PlanNumber, out spot))
                            total += spot.Duration;
                    }
                    return total.ToString();
            }
            return null;
        }

        /// <summary>
        /// A row for each placed spot of the period: air time, plan, covenantee, spot and duration.
        /// </summary>
        public XmlDocument GetTable()
        {
            XmlDocument result = new XmlDocument();
            XmlNode table = result.AppendChild(result.CreateElement("table"));
            // Each position gives one item, even when its spot is not found; in that case the spot
            // and duration cells are empty.
            foreach (Position p in GetPositions())
            {
                Phonogram spot;
                // On a miss, TryGetValue leaves spot null, which the spot and duration columns
                // check for.
                p.MediaPlan.NumberPhonogramsMap.TryGetValue(p.PlanNumber, out spot);
                XmlNode item = table.AppendChild(result.CreateElement("item"));
                item.AppendChild(ReportHelper.CreateColumn(result, "date", p.Date.ToShortDateString()));
                item.AppendChild(ReportHelper.CreateColumn(result, "time", p.Date.ToShortTimeString()));
                item.AppendChild(ReportHelper.CreateColumn(result, "mediaplan", p.MediaPlan.Name));
                item.AppendChild(ReportHelper.CreateColumn(result, "covenantee", p.MediaPlan.Covenantee != null ? p.MediaPlan.Covenantee.Name : string.Empty));
                item.AppendChild(ReportHelper.CreateColumn(result, "spot", spot != null ? spot.Text : string.Empty));
                item.AppendChild(ReportHelper.CreateColumn(result, "duration", spot != null ? spot.Duration.ToString() : string.Empty));
            }
            return result;
        }

        #endregion
    }
}
