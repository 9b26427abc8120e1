/*
 * Handles user actions on the media planner control: toolbar and menu clicks, keyboard and
 * double-click shortcuts on the media plan, covenantee, trailer, account and payment grids, plus
 * background upkeep. Key and double-click handlers forward to the same toolbar click handlers with
 * null sender and args, so those handlers act on the current grid selection rather than on their
 * arguments. Data changes go through component.DataAccessor and are followed by the Update...Grid
 * calls that reload the bound grids. A timer, started only while stopped, releases expired media
 * plan reservations every fifteen minutes. The spot relocation command passes its work through a
 * Progress dialog's UserObject, first as input and then as the list of messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Reports;
using System.Diagnostics;
using MediaPlanner.Utilities;
using MediaPlanner.Properties;
using Dspot_Plugin;

namespace MediaPlanner
{
    public partial class MediaPlannerControl
    {

        /// <summary>
        /// Отчет для заказчика
        /// </summary>
        private void ReporttoolStripButton_Click(object sender, System.EventArgs e)
        {
            // Without a selected account no report is built; otherwise the report form is created
            // with the account's Id and handed to ReportHelper under the RequestOnAccount type.
            Account account = GetSelectedAccount();
            if (account == null)
                return;
            ReportHelper.CallReport(
                component,
                ReportTypes.RequestOnAccount,
                new RequestOnAccountReportForm(component, account.Id),
                true);
        }

        private void mediaPlanAirCertificateReportBtn_Click(object sender, EventArgs e)
        {
            MediaPlan curMediaPlan = GetSelectedMediaPlan();
            if (curMediaPlan == null)
                return;

            // The air certificate reuses the media plan report form. It differs only by the title
            // taken from the AvailableReports entry for AirCertificate and by being fixed to the
            // formal block version.
            MediaPlanReportForm reportForm = new MediaPlanReportForm(component, curMediaPlan, true);
            reportForm.SetTitle(AvailableReports.GetReportByType(ReportTypes.AirCertificate).Name);
            reportForm.SetVersion(MediaPlanBlockVersion.VERSION_FORMAL);
            ReportHelper.CallReport(component, ReportTypes.AirCertificate, reportForm, true);
        }

        private void mediaPlanReportBtn_Click(object sender, EventArgs e)
        {
            MediaPlan curMediaPlan = GetSelectedMediaPlan();
            if (curMediaPlan == null)
                return;

            // Same form as the air certificate, but with its default title and version and the
            // MediaPlan report type.
            MediaPlanReportForm reportForm = new MediaPlanReportForm(component, curMediaPlan, true);
            ReportHelper.CallReport(component, ReportTypes.MediaPlan, reportForm, true);
        }

        private void mediaplansGrid_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Moves the current row by setting Position on the binding manager that the grid's
        /// BindingContext keeps for its DataSource and DataMember pair, so every control bound to
        /// that same pair follows. A CurrencyManager clamps an out-of-range Position into the list,
        /// so passing Rows.Count, as the End key handlers do, lands on the last row.
        /// </summary>
        public static void SetCurrentGridRow(System.Windows.Forms.DataGrid grid, int row)
        {
            System.Windows.Forms.BindingManagerBase cm =
                grid.BindingContext[grid.DataSource, grid.DataMember];
            cm.Position = row;
        }

        /// <summary>
        /// Overload for DataGridView with the same body; the three overloads let each grid type be
        /// passed without a cast.
        /// </summary>
        public static void SetCurrentGridRow(System.Windows.Forms.DataGridView grid, int row)
        {
            System.Windows.Forms.BindingManagerBase cm =
                grid.BindingContext[grid.DataSource, grid.DataMember];
            cm.Position = row;
        }

        /// <summary>
        /// Overload for storm.controls.DataGridViewEx, resolved the same way through its
        /// BindingContext.
        /// </summary>
        public static void SetCurrentGridRow(storm.controls.DataGridViewEx grid, int row)
        {
            System.Windows.Forms.BindingManagerBase cm =
                grid.BindingContext[grid.DataSource, grid.DataMember];
            cm.Position = row;
        }

        /// <summary>
        /// Any Ctrl, Alt or Shift combination is left alone, so only the bare keys act as
        /// shortcuts.
        /// </summary>
        private void mediaplansGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
                return;

            if (e.Alt)
                return;

            if (e.Shift)
                return;

            // Home and End move to the first and last row. Insert, Delete and Enter call the add,
            // remove and change toolbar handlers with null sender and args, so those handlers must
            // read the selection themselves.
            switch (e.KeyValue)
            {
                case (int)System.Windows.Forms.Keys.Home:
                    SetCurrentGridRow(mediaplansGrid, 0);
                    break;

                case (int)System.Windows.Forms.Keys.End:
                    SetCurrentGridRow(mediaplansGrid, mediaplansGrid.Rows.Count);
                    break;

                case (int)System.Windows.Forms.Keys.Insert:
                    addMediaPlanToolStripButton_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Delete:
                    removeMediaplanToolStripButton_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Enter:
                    changeMediaPlanToolStripButton_Click(null, null);
                    break;
            }
        }

        private void mediaplansGrid_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Same key map as the media plan grid, applied to the covenantee grid and its toolbar
        /// handlers; the modifier checks come in a different order with the same effect.
        /// </summary>
        private void covenanteesGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt)
                return;

            if (e.Shift)
                return;

            if (e.Control)
                return;

            switch (e.KeyValue)
            {
                case (int)System.Windows.Forms.Keys.Home:
                    SetCurrentGridRow(covenanteesGrid, 0);
                    break;

                case (int)System.Windows.Forms.Keys.End:
                    SetCurrentGridRow(covenanteesGrid, covenanteesGrid.Rows.Count);
                    break;
  
                case (int)System.Windows.Forms.Keys.Insert:
                    addCovenanteeToolStripButton_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Delete:
                    removeCovenanteeToolStripButton_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Enter:
                    changeCovenanteeToolStripButton_Click(null, null);
                    break;

            }
        }

        /// <summary>
        /// Trailer grid shortcuts. Unlike the other grids, Insert opens the add button's drop-down
        /// instead of calling an add handler, so the choice is made from that drop-down.
        /// </summary>
        private void trailersGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
                return;

            if (e.Alt)
                return;

            if (e.Shift)
                return;

            switch (e.KeyValue)
            {
                case (int)System.Windows.Forms.Keys.Home:
                    SetCurrentGridRow(trailersGrid, 0);
                    break;

                case (int)System.Windows.Forms.Keys.End:
                    SetCurrentGridRow(trailersGrid, trailersGrid.Rows.Count);
                    break;

                case (int)System.Windows.Forms.Keys.Insert:
                    addTrailerBtn.ShowDropDown();
                    break;

                case (int)System.Windows.Forms.Keys.Delete:
                    deleteTrailerBtn_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Enter:
                    editTrailerBtn_Click(null, null);
                    break;
            }
        }

        private void addTrailerBtn_Click(object sender, EventArgs e)
        {

        }


        private void mediaplansGrid_DoubleClick(object sender, EventArgs e)
        {

        }


        private void covenanteesGrid_DoubleClick(object sender, EventArgs e)
        {

        }


        private void trailersGrid_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Accounts grid shortcuts; Delete and Enter go to the bill buttons' remove and change
        /// handlers.
        /// </summary>
        private void accountsGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control)
                return;

            if (e.Alt)
                return;

            if (e.Shift)
                return;

            switch (e.KeyValue)
            {
                case (int)System.Windows.Forms.Keys.Home:
                    SetCurrentGridRow(accountsGrid, 0);
                    break;

                case (int)System.Windows.Forms.Keys.End:
                    SetCurrentGridRow(accountsGrid, accountsGrid.Rows.Count);
                    break;

                case (int)System.Windows.Forms.Keys.Insert:
                    addAccountStrBtn_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Delete:
                    removeBillButton_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Enter:
                    changeBillButton_Click(null, null);
                    break;
            }
        }


        private void accountsGrid_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Payment grid shortcuts, mapped to the payment buttons' handlers.
        /// </summary>
        private void paymentGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
                return;

            if (e.Alt)
                return;

            if (e.Shift)
                return;

            switch (e.KeyValue)
            {
                case (int)System.Windows.Forms.Keys.Home:
                    SetCurrentGridRow(paymentGrid, 0);
                    break;

                case (int)System.Windows.Forms.Keys.End:
                    SetCurrentGridRow(paymentGrid, paymentGrid.Rows.Count);
                    break;

                case (int)System.Windows.Forms.Keys.Insert:
                    addPaymentBtn_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Delete:
                    removePaymentBtn_Click(null, null);
                    break;

                case (int)System.Windows.Forms.Keys.Enter:
                    changePaymentBtn_Click(null, null);
                    break;
            }
        }

        private void paymentGrid_DoubleClick(object sender, EventArgs e)
        {

        }

        private void trailersGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking a cell does what Enter does on this grid; e is not used.
        /// </summary>
        private void trailersGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            editTrailerBtn_Click(null, null);
        }

        /// <summary>
        /// Same as Enter on the accounts grid.
        /// </summary>
        private void accountsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            changeBillButton_Click(null, null);
        }

        /// <summary>
        /// Same as Enter on the payment grid.
        /// </summary>
        private void paymentGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            changePaymentBtn_Click(null, null);
        }

        /// <summary>
        /// Same as Enter on the media plan grid.
        /// </summary>
        private void mediaplansGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            changeMediaPlanToolStripButton_Click(null, null);
        }

        /// <summary>
        /// Same as Enter on the covenantee grid.
        /// </summary>
        private void covenanteesGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            changeCovenanteeToolStripButton_Click(null, null);
        }

        /// <summary>
        /// Does nothing without a selection; otherwise opens the move dialog for the selected plan.
        /// </summary>
        private void moveMediaPlanButton_Click(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null) return;

            MoveMediaPlanDialog(mediaPlan);
        }

        /// <summary>
        /// Shows MoveMediaPlanForm modally and applies the covenantee, user and schedule picked in
        /// it only on OK; the using block disposes the form either way.
        /// </summary>
        public void MoveMediaPlanDialog(MediaPlan mediaPlan)
        {
            using (MoveMediaPlanForm dlg = new MoveMediaPlanForm(component, mediaPlan))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    MoveMediaPlan(mediaPlan, dlg.Covenantee, dlg.User, dlg.Schedule);
            }
        }


        /// <summary>
        /// Moves a media plan to another covenantee, user and schedule and keeps any open editor
        /// for it in step. A plan whose IsNew() is true is not moved in storage unless its open
        /// form changes schedule and saves first; otherwise only the open form is refreshed.
        /// </summary>
        public void MoveMediaPlan(MediaPlan mediaPlan, Covenantee covenantee, User user, Schedule schedule)
        {
            // moveToNewSchedule is set only when an open form exists and the schedule differs; it
            // later tells that form to switch schedule.
            bool moveToNewSchedule = false;
            bool moveToNewMediaPlan = mediaPlan.IsNew();

            using (new HourGlassCursor())
            {  
                MediaPlanForm form = null;

                // openedMediaPlanForms maps a plan to its open MediaPlanForm. With no open form,
                // no question is asked and a saved plan goes straight to storage.
                if (openedMediaPlanForms.Contains(mediaPlan))
                {
                    form = (MediaPlanForm)openedMediaPlanForms[mediaPlan];
                    // A schedule change needs the open form's unsaved data written first, so the
                    // user is warned and may cancel. No, or a failed TrySaveData, returns with
                    // nothing moved.
                    if (mediaPlan.Schedule != schedule)
                    {
                        moveToNewSchedule = true;

                        DialogResult result = MessageBox.Show(this, Resources.Str_MoveMediaPlanWarning, Resources.Str_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result != DialogResult.Yes)
                        {
                            return;
                        }
                        if (!form.TrySaveData())
                        {
                            return;
                        }
                        // After a successful save, even a plan that was new when the method
                        // started goes through DataAccessor.MoveMediaPlan below.
                        moveToNewMediaPlan = false;
                    }
                }

                // Example: for a saved plan with no open form, moveToNewMediaPlan is false, so the
                // move is stored and the media plan, trailer, payment and account grids reload;
                // form stays null, so nothing further happens.
                if (!moveToNewMediaPlan)
                {
                    component.DataAccessor.MoveMediaPlan(mediaPlan, covenantee, user, schedule);
                    UpdateMediaPlanGrid();
                    UpdateTrailersGrid();
                    UpdatePaymentsGrid();
                    UpdateAccountsGrid();
                }
                // The open form, if any, is switched to the new schedule only when the schedule
                // changed. It always refreshes its covenantee, even for a new plan that was not
                // stored.
                if (form != null)
                {
                    if (moveToNewSchedule)
                    {
                        form.SetSchedule(schedule);
                    }
                    form.RefreshCovenantee();
                }
            }
        }

        /// <summary>
        /// Copies the selected plan after a Yes confirmation, reloads the grids and then selects
        /// the copy.
        /// </summary>
        private void copyMediaplanButton_Click(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null) return;

            if (MessageBox.Show(this, Resources.Str_ConfirmCopyMediaPlan, Resources.Str_Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
            {
                return;
            }

            // A null result means no copy was made, and the grids and selection are left
            // untouched.
            MediaPlan copiedMediaPlan = component.DataAccessor.CopyMediaPlan(mediaPlan);
            if (copiedMediaPlan != null)
            {
                UpdateMediaPlanGrid();
                UpdateTrailersGrid();
                UpdateAccountsGrid();
                UpdatePaymentsGrid();

                // The copy's row is found by a linear search of the binding source rows, which are
                // DataRowViews with an Id column. Example: rows with Ids 5, 9 and 12 and a copy
                // with Id 12 give index 2; with no match, index stays -1 and the current position
                // is kept.
                int index = -1;
                for (int i = 0; i < mediaPlansBindingSource.Count; ++i)
                {
                    System.Data.DataRowView rowView = (System.Data.DataRowView)mediaPlansBindingSource.List[i];
                    int id = (int)rowView["Id"];
                    if (id == copiedMediaPlan.Id)
                    {
                        index = i;
                        break;
                    }
                }

                if (index != -1)
                {
                    mediaPlansBindingSource.Position = index;
                }
            }
        }

        /// <summary>
        /// Keeps currentMediaPlanId in step with the binding source's current row, or -1 when there
        /// is none.
        /// </summary>
        private void mediaPlansBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Changes raised while binding is suspended are ignored, and the last recorded id
            // stays.
            if (mediaPlansBindingSource.IsBindingSuspended)
                return;

            object current = mediaPlansBindingSource.Current;
            if (current != null)
            {
                currentMediaPlanId = (int)((System.Data.DataRowView)current)["Id"];
            }
            else
            {
                currentMediaPlanId = -1;
            }
        }

        private void UpdateAttributes()
        {
            component.DataAccessor.CreateAttribute("Activity", "ACTIVITY", 1);
        }

        /// <summary>
        /// Reloads the grids from fresh data. The media plan cache is cleared after the covenantee
        /// grid is updated and before UpdateMediaPlanGrid runs.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateCovenanteeGrid();

            component.DataAccessor.ClearMediaPlanCache();

            UpdateMediaPlanGrid();
            // The selection is cleared after the reload, and the toolbar buttons are refreshed
            // last, so their state is computed after the selection is gone.
            mediaplansGrid.ClearSelection();
            UpdateTrailersGrid();
            UpdateAccountsGrid();
            UpdatePaymentsGrid();

            RefreshMediaPlanToolbarButtons();
        }

        /// <summary>
        /// Shows ReleasedForm modally; the using block disposes it after it closes.
        /// </summary>
        private void releaseControlMenuItem_Click(object sender, EventArgs e)
        {
            using (ReleasedForm releaseControlForm = new ReleasedForm(component))
                releaseControlForm.ShowDialog();
        }

        /// <summary>
        /// Makes sure stored report templates cover every template from AvailableReports for every
        /// application from Applications. With nothing stored, each pair is added, so 3 templates
        /// and 2 applications give 6 AddReportTemplate calls. Otherwise, a template whose
        /// ReportType is not stored is added for all applications, and a stored one gets only the
        /// applications whose ApplicationType it lacks.
        /// </summary>
        private void CreateReportsIfNotExists()
        {
            List<ReportTemplate> reports = AvailableReports.GetReports();
            List<ReportApplication> applications = Applications.GetApplications();
            List<ReportTemplate> createdTemplates = DataAccessor.GetReportTemplates();

            if (createdTemplates.Count == 0)
            {
                foreach (ReportTemplate template in reports)
                {
                    foreach (ReportApplication curApp in applications)
                    {
                        DataAccessor.AddReportTemplate(template, curApp);
                    }
                }
                return;
            }

            foreach (ReportTemplate template in reports)
            {
                // Stored templates are matched by ReportType only; Find returns the first match.
                ReportTemplate curTempl = createdTemplates.Find(
                    delegate(ReportTemplate curTemplate)
                    {
                        return curTemplate.ReportType == template.ReportType;
                    });

                if (curTempl == null)
                {
                    foreach (ReportApplication curApp in applications)
                    {
                        DataAccessor.AddReportTemplate(template, curApp);
                    }
                    continue;
                }

                // For a stored template, the stored instance curTempl, not the available one, is
                // passed to AddReportTemplate with each missing application. Example: a stored
                // template holding one of two application types gets one call.
                foreach (ReportApplication app in applications)
                {
                    List<ReportApplication> curApps = curTempl.ReportApplications;

                    if (!curApps.Exists(
                        delegate(ReportApplication curApp)
                        {
                            return curApp.ApplicationType == app.ApplicationType;
                        }))
                        DataAccessor.AddReportTemplate(curTempl, app);
                }
            }
        }

        /// <summary>
        /// Starts the reservation check. If the timer is already running nothing is done, so the
        /// Tick handler is attached only while the timer is stopped. The interval is 15 * 60 * 1000
        /// = 900000 ms, fifteen minutes, and one check runs at once instead of waiting for the
        /// first tick.
        /// </summary>
        private void UpdateMediaplanStates()
        {
            if (mpStateTimer.Enabled)
            {
                return;
            }
            mpStateTimer.Interval = 15 * 60 * 1000;
            mpStateTimer.Tick += new EventHandler(UpdateMediaplanStates_TimerTick);
            mpStateTimer.Start();

            UpdateMediaplanStates_TimerTick(null, EventArgs.Empty);
        }

        /// <summary>
        /// Releases media plan reservations that have run out. A plan is skipped unless both
        /// ReservTerm and ReservDateFrom are set; its expiry is ReservDateFrom plus ReservTerm
        /// hours.
        /// </summary>
        private void UpdateMediaplanStates_TimerTick(object sender, EventArgs e)
        {
            List<MediaPlan> mediaPlans = DataAccessor.GetMediaPlans();

            foreach (MediaPlan mediaPlan in mediaPlans)
            {
                if (mediaPlan == null) continue;
                if (mediaPlan.ReservTerm == null || mediaPlan.ReservDateFrom == null) continue;

                // Example: a ReservDateFrom of 09:00 and a ReservTerm of 48 give an expiry of
                // 09:00 two days later. Until DateTime.Now reaches that time, the plan is skipped.
                DateTime date = (DateTime)mediaPlan.ReservDateFrom;
                date = date.AddHours(Convert.ToDouble(mediaPlan.ReservTerm));

                if (DateTime.Now < date) continue;

                // Only when the previous status is set and ranks at or below Reserved are the
                // plan's formal version blocks deleted from its schedule's grid and saved. The
                // grid's blocks are cleared before a view is built on it for this plan.
                if (mediaPlan.PrevStatus != null && mediaPlan.PrevStatus <= MediaPlanStatus.Reserved)
                {
                    MediaGrid grid = component.GetMediaGrid(mediaPlan.Schedule);
                    grid.ClearBlocks();
                    MediaGridView mediaGridView = new MediaGridView(grid, mediaPlan, null, mediaPlan.BeginDate, mediaPlan.EndDate);
                    mediaGridView.DeleteVersion(MediaPlanBlockVersion.VERSION_FORMAL);
                    mediaGridView.SaveChanges();
                }

                // The log entry is written before the fields are reset, because PrevStatus is read
                // here (empty when no previous status was kept). Once PrevStatus is set to null
                // below, it cannot be read again.
                component.WriteLog(mediaPlan.Id.ToString(), string.Format("№{0}, {1}", mediaPlan.Name, mediaPlan.Status), Convert.ToString(mediaPlan.PrevStatus), Actions.UnReserv);

                // All reservation fields are cleared together so that the next tick passes this
                // plan by. If they were left set, the same plan would be released and logged on
                // every tick. A plan with no previous status keeps its status.
                mediaPlan.Status = mediaPlan.PrevStatus ?? mediaPlan.Status;
                mediaPlan.ReservTerm = null;
                mediaPlan.ReservDateFrom = null;
                mediaPlan.PrevStatus = null;

                // The reset plan is written back, so later ticks read the cleared fields.
                DataAccessor.UpdateMediaPlan(mediaPlan);
            }
        }

        /// <summary>
        /// Disables play for sponsoring trailers and enables it for other types; with no trailer
        /// selected, the button keeps its current state.
        /// </summary>
        private void UpdatePlayBtnState()
        {
            Phonogram phonogram = GetSelectedTrailer();

            if (phonogram == null) return;

            this.playTrailerBtn.Enabled = phonogram.Type != TrailerShowType.Sponsoring;
        }

        /// <summary>
        /// Runs spot relocation for all media plans of a chosen schedule. The command ends with
        /// nothing done on Cancel, on DoNothig or without a schedule, and the last case is reported
        /// as an error. The arrange type and plan list go to the Progress dialog through
        /// UserObject; the step handler replaces it with a List&lt;string&gt; of messages, which
        /// are sent as errors after the dialog closes.
        /// </summary>
        private void relocatingSpotsMenuItem_Click(object sender, System.EventArgs e)
        {
            ArrangeLostPhonogramsForm dlg = new ArrangeLostPhonogramsForm(this, null);
            
            if (DialogResult.OK != dlg.ShowDialog())
            {
                dlg.Dispose();
                return;
            }

            if (dlg.ArrangeType == PhonogramArrangeType.DoNothig)
            {
                dlg.Dispose();
                return;
            }

            Schedule schedule = dlg.CurrentSchedule;
            if (schedule == null)
            {
                dlg.Dispose();
                SendMessage(PluginMessageType.Error, "Schedule is not selected");
                return;
            }

            List<MediaPlan> mediaPlans = DataAccessor.GetMediaPlans(schedule);

            Progress progressDlg = new Progress();

            progressDlg.Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            progressDlg.Title = Resources.Str_RelocatingSpots;
            // The bar runs from 0 to the number of plans in steps of one, so each processed plan
            // moves it by one; the text starts at 0 of that number.
            progressDlg.ProgressText = string.Format(Resources.Str_ProgressDone, "0", mediaPlans.Count.ToString());
            progressDlg.ProgressLine.Minimum = 0;
            progressDlg.ProgressLine.Maximum = mediaPlans.Count;
            progressDlg.ProgressLine.Step = 1;

            // The arrange type is read from dlg into UserObject before dlg is disposed on the next
            // line.
            progressDlg.UserObject = new KeyValuePair<PhonogramArrangeType, List<MediaPlan>>(dlg.ArrangeType, mediaPlans);
            dlg.Dispose();
            progressDlg.OnUpdateStep += new Progress.UpdateStep(progressDlg_OnUpdateStep);

            progressDlg.ShowDialog();
            
            // By now the step handler has replaced the input pair with its message list.
            List<string> res = (List<string>)progressDlg.UserObject;
            progressDlg.Dispose();

            foreach (string s in res)
            {
                component.SendMessage(PluginMessageType.Error, s);
            }
        }

        /// <summary>
        /// Does the relocation work for the Progress dialog. For each plan it clears the schedule's
        /// grid, builds a view over the plan's dates, arranges invalid blocks by the chosen type
        /// while collecting messages in retList, and then saves the view and the plan.
        /// </summary>
        private void progressDlg_OnUpdateStep(object sender, object userObject)
        {
            Progress progressDlg = (Progress)sender;
            if (progressDlg == null)
            {
                return;
            }

            ProgressBar line = progressDlg.ProgressLine;
            if (line == null)
            {
                return;
            }

            KeyValuePair<PhonogramArrangeType, List<MediaPlan>> kvp = (KeyValuePair<PhonogramArrangeType, List<MediaPlan>>)userObject;
            PhonogramArrangeType type = kvp.Key;
            List<MediaPlan> mediaPlans = kvp.Value;
            if (mediaPlans == null)
            {
                return;
            }

            List<string> retList = new List<string>();
            for (int i = 0; i < mediaPlans.Count; ++i)
            {
                MediaPlan mediaPlan = mediaPlans[i];
                if (mediaPlan == null)
                {
                    continue;
                }

                MediaGrid grid = GetMediaGrid(mediaPlan.Schedule);
                grid.ClearBlocks();
                MediaGridView mediaGridView = new MediaGridView(grid, mediaPlan, null, mediaPlan.BeginDate, mediaPlan.EndDate);
                mediaGridView.ArrangeInvalidBlocks(type, ref retList);

                // curStep is one-based. With 4 plans, after the first the text reads 1 of 4 and
                // the bar is 1; after the last it reads 4 of 4 with the bar at its Maximum of 4.
                int curStep = i+1;

                progressDlg.ProgressText = string.Format(Resources.Str_ProgressDone, curStep.ToString(), mediaPlans.Count.ToString());
                
                // The bar value is set through Invoke when this runs off the dialog's thread and
                // directly otherwise, since a control must be changed on the thread that created
                // it.
                if (progressDlg.InvokeRequired) {
                    UpdateStepCallback d = new UpdateStepCallback(UpdateStep);
                    progressDlg.Invoke(d, new object[] { line, curStep});
                }
                else {
                    UpdateStep(line, curStep);
                }

                mediaGridView.SaveChanges();
                
                component.DataAccessor.UpdateMediaPlan(mediaPlan);
            }
            // retList replaces the input pair as UserObject; the caller reads it as List<string>
            // after ShowDialog returns.
            progressDlg.UserObject = retList;
        }

        /// <summary>
        /// Its signature matches UpdateStep, so the update can be marshalled with Control.Invoke.
        /// </summary>
        private delegate void UpdateStepCallback(ProgressBar progress, int step);

        /// <summary>
        /// Sets the bar's value; it runs on the bar's own thread, directly or through Invoke.
        /// </summary>
        private void UpdateStep(ProgressBar progress, int step)
        {
            progress.Value = step;
        }
    }
}
