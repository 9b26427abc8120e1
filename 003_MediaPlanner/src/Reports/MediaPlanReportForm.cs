/*
 * Parameter dialog for the reports on one media plan: it shows the plan's name and a choice
 * between the manager and formal versions, then serves named values through GetValue and spot rows
 * through GetTable. The chosen version filters the positions: GetPositions reads all positions of
 * the plan, keeps those of that version and sorts them by date. GetValue("spots") and GetTable
 * each call GetPositions again, so each rereads the positions through component.DataAccessor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Parameters of the reports on one media plan (the plan and the air certificate): the version
    /// whose spots are listed.
    /// </summary>
    public partial class MediaPlanReportForm : Form, IReportParams
    {
        private readonly MediaPlannerControl component;
        private readonly MediaPlan mediaPlan;

        /// <summary>
        /// With selectVersion the user may choose the version; otherwise the one set by SetVersion
        /// (0 by default) is used.
        /// </summary>
        public MediaPlanReportForm(MediaPlannerControl component, MediaPlan mediaPlan, bool selectVersion)
        {
            InitializeComponent();
            this.component = component;
            this.mediaPlan = mediaPlan;
            mediaPlanLabel.Text = mediaPlan.Name;
            // Version unboxes SelectedItem as int, so these items must be boxed ints, and
            // SetVersion must pass one of these two numbers.
            versionComboBox.Items.AddRange(new object[] { MediaPlanBlockVersion.VERSION_MANAGER, MediaPlanBlockVersion.VERSION_FORMAL });
            versionComboBox.SelectedIndex = 0;
            // Disabled rather than hidden, so the preset version is still shown.
            versionComboBox.Enabled = selectVersion;
        }

        public void SetTitle(string title)
        {
            this.Text = title;
        }

        public void SetVersion(int version)
        {
            // The boxed int is matched against the items by Equals, so it must equal one of the
            // two versions added in the constructor.
            versionComboBox.SelectedItem = version;
        }

        private int Version
        {
            get { return (int)versionComboBox.SelectedItem; }
        }

        /// <summary>
        /// The plan's positions in the chosen version, by date.
        /// </summary>
        private List<Position> GetPositions()
        {
            // Example: positions on 3 May (version 1), 2 May and 1 May (version 0) with version 0
            // chosen give 1 May, 2 May.
            List<Position> positions = component.DataAccessor.GetPositions(mediaPlan).FindAll(
                delegate(Position p) { return p.Version == Version; });
            // List.Sort is not stable, so positions with the same date and time may come in either
            // order.
            positions.Sort(delegate(Position a, Position b) { return a.Date.CompareTo(b.Date); });
            return positions;
        }

        #region IReportParams Members

        DialogResult IReportParams.ShowDialog()
        {
            return this.ShowDialog();
        }

        public string GetValue(string key)
        {
            switch (key)
            {
                case "name":
                    return mediaPlan.Name;
                case "covenantee":
                    return mediaPlan.Covenantee != null ? mediaPlan.Covenantee.Name : string.Empty;
                case "schedule":
                    return mediaPlan.Schedule != null ? mediaPlan.Schedule.Name : string.Empty;
                case "manager":
                    return mediaPlan.User != null ? mediaPlan.User.FullName : string.Empty;
                case "begin-date":
                    return mediaPlan.BeginDate.ToShortDateString();
                case "end-date":
                    return mediaPlan.EndDate.ToShortDateString();
                case "version":
                    return Version.ToString();
                case "spots":
                    // Counts only the positions of the chosen version.
                    return GetPositions().Count.ToString();
                case "cost":
                    // An unset cost gives an empty string, not 0.00.
                    return mediaPlan.Cost != null ? mediaPlan.Cost.Value.ToString("N2") : string.Empty;
                case "released-cost":
                    return mediaPlan.ReleasedCost != null ? mediaPlan.ReleasedCost.Value.ToString("N2") : string.Empty;
            }
            // An unknown key gives null.
            return null;
        }

        /// <summary>
        /// A row for each placed spot: air time, block number, spot text, duration and release.
        /// </summary>
        public XmlDocument GetTable()
        {
            XmlDocument result = new XmlDocument();
            XmlNode table = result.AppendChild(result.CreateElement("table"));
            // The map from plan number to phonogram is read once and serves every row.
            Dictionary<short, Phonogram> phonograms = mediaPlan.NumberPhonogramsMap;
            foreach (Position p in GetPositions())
            {
                Phonogram spot;
                // TryGetValue leaves spot null when the plan number has no phonogram; the row is
                // still written, with empty spot and duration columns.
                phonograms.TryGetValue(p.PlanNumber, out spot);
                XmlNode item = table.AppendChild(result.CreateElement("item"));
                item.AppendChild(ReportHelper.CreateColumn(result, "date", p.Date.ToShortDateString()));
                item.AppendChild(ReportHelper.CreateColumn(result, "time", p.Date.ToShortTimeString()));
                item.AppendChild(ReportHelper.CreateColumn(result, "block", p.BlockNumber.ToString()));
                item.AppendChild(ReportHelper.CreateColumn(result, "spot", spot != null ? spot.Text : string.Empty));
                item.AppendChild(ReportHelper.CreateColumn(result, "duration", spot != null ? spot.Duration.ToString() : string.Empty));
                // Release is the date and short time joined by a space; a position not yet
                // released gets an empty column.
                item.AppendChild(ReportHelper.CreateColumn(result, "released",
                    p.ReleaseDate.HasValue ? p.ReleaseDate.Value.ToShortDateString() + " " + p.ReleaseDate.Value.ToShortTimeString() : string.Empty));
            }
            return result;
        }

        #endregion
    }
}
