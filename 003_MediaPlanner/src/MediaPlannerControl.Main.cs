/*
 * Drives the main window's covenantee and media plan lists and the grids that depend on them. A
 * change of covenantee refreshes the media plan, trailer, account and payment grids, and a change
 * of media plan refreshes the toolbar and any grid filtered by that plan. The add, change and
 * remove handlers check the user's rights, ask for confirmation where needed, write the logbook
 * and delete through the data accessor before refreshing. Editor forms are tracked in tables of
 * open forms; their Closed handlers drop them and reload the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MediaPlanner.Controls;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Reports;
using MediaPlanner.Utilities;

namespace MediaPlanner
{
    /// <summary>
    /// The main window's selection, the refresh of its lists and the add, change and remove
    /// actions of covenantees and media plans.
    /// </summary>
    public partial class MediaPlannerControl
    {
        /// <summary>
        /// Open covenantee forms by covenantee.
        /// </summary>
        private readonly Hashtable covenanteeFormsDictionary = new Hashtable();

        /// <summary>
        /// Id of the current media plan, -1 when none is current.
        /// </summary>
        private int currentMediaPlanId = -1;

        /// <summary>
        /// When phonogramsFilter or accountsFilter is set, a new media plan selection reloads the
        /// trailers or accounts grid; accountsFilter also narrows the accounts to the selected
        /// plan.
        /// </summary>
        private bool phonogramsFilter;
        private bool paymentsFilter;
        private bool accountsFilter;

        private ContentChecker contentChecker;

        /// <summary>
        /// The parameter form of each report type that the reports menu offers.
        /// </summary>
        private Dictionary<ReportTypes, IReportParams> reports;

        /// <summary>
        /// The handlers are subscribed here, before Initialize raises DataAccessorChanged and
        /// UserChanged.
        /// </summary>
        public MediaPlannerControl()
        {
            InitializeComponent();
            DataAccessorChanged += component_DataAccessorChanged;
            UserChanged += component_UserChanged;
            contentChecker = new ContentChecker(trailersGrid);
        }

        /// <summary>
        /// Makes one parameter form per report type; the three period reports share ExtendedReport
        /// and differ only by the type passed in.
        /// </summary>
        private void CreateReportForms()
        {
            reports = new Dictionary<ReportTypes, IReportParams>();
            reports[ReportTypes.CovenanteeBalance] = new CovenanteeBalanceReportForm(component);
            reports[ReportTypes.Technical] = new TechnicalReportForm(component);
            reports[ReportTypes.Schedule] = new ScheduleReportForm(component);
            reports[ReportTypes.OrdersForPeriod] = new ExtendedReport(component, ReportTypes.OrdersForPeriod);
            reports[ReportTypes.PlaylistForPeriod] = new ExtendedReport(component, ReportTypes.PlaylistForPeriod);
            reports[ReportTypes.PlaceForPeriod] = new ExtendedReport(component, ReportTypes.PlaceForPeriod);
        }

        private int? GetSelectedCovenanteeId()
        {
            DataRowView row = covenanteesBindingSource.Current as DataRowView;
            // Null when the grid has no current row.
            return row != null ? (int?)(int)row["id"] : null;
        }

        private MediaPlan GetSelectedMediaPlan()
        {
            DataRowView row = mediaPlansBindingSource.Current as DataRowView;
            // Loads the plan from the data accessor by the row's id each time it is called.
            return row != null ? component.DataAccessor.GetMediaPlan((int)row["id"]) : null;
        }

        private void UpdateCovenanteeGrid()
        {
            int? selectedId = GetSelectedCovenanteeId();
            // The silent permission check shows no message; without the right, the list is limited
            // to the current user.
            covenanteesBindingSource.DataSource = component.DataAccessor.CreateCovenanteeTableView(
                component.CheckPermission(Permissions.BrowseOthersCovenantees, true) ? null : component.GetCurrentUser());
            // Restores the previous selection by id after reloading; if that covenantee is gone,
            // the position stays where the new source put it. For example, id 7 at row 3 before
            // and row 5 after puts Position at 5.
            for (int i = 0; i < covenanteesBindingSource.Count; ++i)
            {
                if ((int)((DataRowView)covenanteesBindingSource[i])["id"] == selectedId)
                    covenanteesBindingSource.Position = i;
            }
        }

        private void UpdateAccountsGrid()
        {
            int? covenanteeId = GetSelectedCovenanteeId();
            // The selection is restored by row index, not by id, so after a reload the same
            // position is selected even if another account now sits there.
            int firstSelectedRowIndex = accountsGrid.GetFirstSelectedRowIndex();
            // With the filter on and no plan selected, an unsaved empty MediaPlan is passed; with
            // no covenantee, id -1 is passed.
            if (covenanteeId.HasValue)
                accountsBindingSource.DataSource = accountsFilter
                    ? component.DataAccessor.CreateAccountsTableView(covenanteeId.Value, GetSelectedMediaPlan() ?? new MediaPlan(component.DataAccessor))
                    : component.DataAccessor.CreateAccountsTableView(covenanteeId.Value);
            else
                accountsBindingSource.DataSource = component.DataAccessor.CreateAccountsTableView(-1);
            accountsGrid.SelectRow(firstSelectedRowIndex);
            UpdateAccountsGridSelection();
        }

        private void RefreshCurrentMediaPlanRow()
        {
            DataTable table = mediaPlansBindingSource.DataSource as DataTable;
            // Skipped when the grid is not bound to a DataTable or when no plan is current.
            if (table != null && currentMediaPlanId != -1)
                component.DataAccessor.RefreshMediaPlanRow(table, currentMediaPlanId);
        }

        private void RefreshMediaPlanToolbarButtons()
        {
            bool selected = mediaPlansBindingSource.Current != null;
            // Adding needs only a covenantee; every other action needs a selected plan.
            addMediaPlanToolStripButton.Enabled = GetSelectedCovenanteeId().HasValue;
            changeMediaPlanToolStripButton.Enabled = selected;
            removeMediaplanToolStripButton.Enabled = selected;
            copyMediaplanButton.Enabled = selected;
            moveMediaPlanButton.Enabled = selected;
            mediaPlanReportBtn.Enabled = selected;
            mediaPlanAirCertificateReportBtn.Enabled = selected;
        }

        private void covenanteesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Skipped while binding is suspended, so a reload does not trigger the whole chain of
            // refreshes.
            if (covenanteesBindingSource.IsBindingSuspended)
                return;
            bool selected = covenanteesBindingSource.Current != null;
            changeCovenanteeToolStripButton.Enabled = selected;
            removeCovenanteeToolStripButton.Enabled = selected;
            // The media plan grid is refreshed first, because the accounts grid reads the selected
            // plan when its filter is on.
            UpdateMediaPlanGrid();
            UpdateTrailersGrid();
            UpdateAccountsGrid();
            UpdatePaymentsGrid();
            RefreshMediaPlanToolbarButtons();
        }

        private void mediaplansGrid_SelectionChanged(object sender, EventArgs e)
        {
            RefreshMediaPlanToolbarButtons();
            // Only the grids filtered by plan depend on the plan selection.
            if (phonogramsFilter)
                UpdateTrailersGrid();
            if (accountsFilter)
                UpdateAccountsGrid();
        }

        private void addCovenanteeToolStripButton_Click(object sender, EventArgs e)
        {
            if (!component.CheckPermission(Permissions.EditOwnCovenantees))
                return;
            Covenantee covenantee = new Covenantee();
            // A new covenantee starts with the current user as its responsible manager.
            covenantee.ResponsibleManager = component.GetCurrentUser();
            ShowCovenanteeForm(covenantee);
        }

        private void changeCovenanteeToolStripButton_Click(object sender, EventArgs e)
        {
            Covenantee covenantee = GetSelectedCovenantee();
            if (covenantee != null)
                ShowCovenanteeForm(covenantee);
        }

        private void removeCovenanteeToolStripButton_Click(object sender, EventArgs e)
        {
            Covenantee covenantee = GetSelectedCovenantee();
            if (covenantee == null)
                return;
            // Editing one's own covenantee and another manager's covenantee are separate rights; a
            // covenantee with no manager counts as someone else's.
            bool isManager = covenantee.ResponsibleManager != null && covenantee.ResponsibleManager.Id == component.GetCurrentUser().Id;
            if (!component.CheckPermission(isManager ? Permissions.EditOwnCovenantees : Permissions.EditOthersCovenantees))
                return;
            // Contains tests the table's keys, so a covenantee whose form is still open cannot be
            // removed.
            if (covenanteeFormsDictionary.Contains(covenantee))
            {
                MessageBox.Show(Resources.Str_CovenanteeDontRemove);
                return;
            }
            // A covenantee that still has media plans is kept.
            if (component.DataAccessor.GetMediaPlans(covenantee).Count > 0)
            {
                MessageBox.Show(Resources.Str_CannotDeleteCovenanteeWithMediaPlans);
                return;
            }
            if (MessageBox.Show(Resources.Str_CovenanteeRemoveConfirmation, Resources.Str_Confirmation,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The entry is written before the delete, while the name can still be read.
            WriteLog("", covenantee.Name, "{DeleteContractor}", Actions.DeleteContractor);
            component.DataAccessor.DeleteCovenantee(covenantee);
            UpdateCovenanteeGrid();
        }

        /// <summary>
        /// Drops the form from a table of open forms. A new entity's hash code changes once it is
        /// saved, so the table is built again rather than searched by key.
        /// </summary>
        private static void RemoveForm(Hashtable forms, object form)
        {
            // Entries are compared to the form by reference; every entry except this form's is
            // kept.
            ArrayList others = new ArrayList();
            foreach (DictionaryEntry entry in forms)
            {
                if (entry.Value != form)
                    others.Add(entry);
            }
            forms.Clear();
            // Adding the entries again hashes each key under its current hash code.
            foreach (DictionaryEntry entry in others)
                forms.Add(entry.Key, entry.Value);
        }

        private void covenanteeForm_Closed(object sender, EventArgs e)
        {
            RemoveForm(covenanteeFormsDictionary, sender);
            // Reloads the list so a saved or changed covenantee appears.
            UpdateCovenanteeGrid();
        }

        private void addMediaPlanToolStripButton_Click(object sender, EventArgs e)
        {
            Covenantee covenantee = GetSelectedCovenantee();
            if (covenantee == null)
            {
                MessageBox.Show(Resources.Str_SelectCovenantee);
                return;
            }
            MediaPlan mediaPlan = new MediaPlan(component.DataAccessor);
            mediaPlan.Covenantee = covenantee;
            ShowMediaPlanForm(mediaPlan);
        }

        private void changeMediaPlanToolStripButton_Click(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan != null)
                ShowMediaPlanForm(mediaPlan);
        }

        private void removeMediaplanToolStripButton_Click(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
                return;
            // The plan's owner decides which version-0 modification right is needed; a plan with
            // no user counts as someone else's.
            if (!component.CheckPermission(mediaPlan.User != null && mediaPlan.User.Id == component.GetCurrentUser().Id
                ? Permissions.ModifyVersion0OwnMediaPlan : Permissions.ModifyVersion0OthersMediaPlan))
                return;
            // A plan that accounts were issued on cannot be removed.
            if (component.DataAccessor.GetAccounts(mediaPlan).Count > 0)
            {
                MessageBox.Show(Resources.Str_MediaPlanDontRemoveUsedAccounts);
                return;
            }
            if (MessageBox.Show(Resources.Str_MediaPlanRemoveConfirmation, Resources.Str_Confirmation,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            WriteLog(mediaPlan.Id.ToString(), mediaPlan.Name, "{DeleteMediaplan}", Actions.DeleteMediaplan);
            component.DataAccessor.DeleteMediaPlan(mediaPlan);
            UpdateMediaPlanGrid();
            UpdateTrailersGrid();
            UpdateAccountsGrid();
            UpdatePaymentsGrid();
        }

        private void mediaPlanForm_Closed(object sender, EventArgs e)
        {
            RemoveForm(openedMediaPlanForms, sender);
            // The cache is cleared first, so the grids reloaded below read the plan as the editor
            // saved it.
            component.DataAccessor.ClearMediaPlanCache();
            UpdateMediaPlanGrid();
            UpdateTrailersGrid();
            UpdateAccountsGrid();
            RefreshMediaPlanToolbarButtons();
        }
    }
}
