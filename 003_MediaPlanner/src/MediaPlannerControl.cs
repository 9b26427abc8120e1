/*
 * Keeps the media plan, trailer, account and payment grids in step with data read through
 * component.DataAccessor, and handles the toolbar and menu actions that change that data. Each
 * Update*Grid method replaces its binding source's data, restores the earlier selection by row
 * index, then sets button states through the matching Update*GridSelection method. Handlers that
 * change accounts or payments refresh the accounts grid, the payments grid and the current media
 * plan row, because each of these shows figures drawn from the others. The toggle fields
 * phonogramsFilter, paymentsFilter and accountsFilter are flipped by buttons and read by the
 * update methods. Media plan and covenantee editors are kept to one open form per object, and
 * whether that form is read-only is decided from permissions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using MediaPlanner;
using MediaPlanner.ObjectModel;
using MediaPlanner.DataAccess;
using MediaPlanner.Utilities;
using MediaPlanner.Forms;
using JesseJohnston;
using storm.controls;

using MediaPlanner.Reports;
using System.ComponentModel;
using MediaPlanner.Controls;

namespace MediaPlanner
{
    public partial class MediaPlannerControl : UserControl, IDisposable
    {
        #region Grid logic
        /// <summary>
        /// Reloads the media plan list for the selected covenantee and reselects the row whose Id
        /// matches currentMediaPlanId, so a plan that moves to another position after the reload
        /// stays current.
        /// </summary>
        internal void UpdateMediaPlanGrid()
        {
            int fromIndex = mediaplansGrid.GetFirstSelectedRowIndex();

            // Binding is held while the data source is swapped and resumed only once the new table
            // view is in place.
            mediaPlansBindingSource.SuspendBinding();
            // When the BrowseOthersMediaPlans check fails, the current user is passed so the view
            // is built for that user; when it passes, null is passed instead.
            mediaPlansBindingSource.DataSource = component.DataAccessor.CreateMediaPlanTableView(GetSelectedCovenanteeId(),
                component.CheckPermission(Permissions.BrowseOthersMediaPlans, true) ? null : component.GetCurrentUser());
            mediaPlansBindingSource.ResumeBinding();

            // Falls back to the first row when currentMediaPlanId is -1 or the id is absent from
            // the new list; e.g. id 17 found at list index 3 gives newInd 3.
            int newInd = 0;
            if (currentMediaPlanId != -1)
            {
                for (int i = 0; i < mediaPlansBindingSource.Count; ++i)
                {
                    // Items are DataRowView because the source is a table view; the cast assumes
                    // the Id column is a non-null int.
                    int id = (int)((DataRowView)mediaPlansBindingSource.List[i])["Id"];
                    if (id == currentMediaPlanId)
                    {
                        newInd = i;
                        break;
                    }
                }
            }

            // On an empty list neither position nor row selection is set, but
            // UpdateMediaplanStates below still runs.
            if (mediaPlansBindingSource.Count > 0)
            {
                mediaPlansBindingSource.Position = newInd;
                // Mono raises no CurrentChanged when binding resumes, so the current id is read here.
                mediaPlansBindingSource_CurrentChanged(null, EventArgs.Empty);

                // Brings the grid's visual selection in line with the binding position just set.
                mediaplansGrid.SelectRow(newInd);
            }

            UpdateMediaplanStates();
        }

        /// <summary>
        /// Returns the Phonogram bound to the first selected row, or null when nothing is selected;
        /// the items come from the ObjectListView built in UpdateTrailersGrid.
        /// </summary>
        Phonogram GetSelectedTrailer()
        {
            if (trailersGrid.SelectedRows.Count > 0)
            {
                return (Phonogram)trailersGrid.SelectedRows[0].DataBoundItem;
            }
            return null;
        }

        /// <summary>
        /// With phonogramsFilter off, lists every phonogram of the selected covenantee (id -1 when
        /// none is selected); with it on, lists only the selected media plan's phonograms, or none
        /// when no plan is selected.
        /// </summary>
        private void UpdateTrailersGrid()
        {
            MediaPlan selectedMediaPlan = GetSelectedMediaPlan();
            int? covenanteeId = GetSelectedCovenanteeId();
            List<Phonogram> trailers;

            if (!phonogramsFilter)
                trailers = new List<Phonogram>(component.DataAccessor.GetPhonograms(covenanteeId ?? -1));
            else
                trailers = selectedMediaPlan != null ? new List<Phonogram>(selectedMediaPlan.Phonograms) :
                    new List<Phonogram>();


            // The selection is restored by index and not by object, so after a reload the same row
            // number is selected even if a different trailer now sits there.
            int firstSelectedIndex = trailersGrid.GetFirstSelectedRowIndex();
            // Position is reset to 0 before the data source is replaced, and the earlier index is
            // reselected afterwards.
            trailersBindingSource.Position = 0;
            trailersBindingSource.DataSource = new ObjectListView(trailers);
            trailersGrid.SelectRow(firstSelectedIndex);
            UpdateTrailersGridSelection();
            
            // The content check is given the same list that the grid now shows.
            contentChecker.StartCheck(trailers);
        }
 
        /// <summary>
        /// Change and remove stay disabled until a payment row is selected.
        /// </summary>
        private void UpdatePaymentsGridSelection()
        {
            bool enable = paymentGrid.SelectedRows.Count > 0;
            changePaymentStrBtn.Enabled = enable;
            removePaymentStrBtn.Enabled = enable;
        }

        /// <summary>
        /// The report button also depends on an account being selected, since its report is built
        /// for that account.
        /// </summary>
        void UpdateAccountsGridSelection()
        {
            bool enabled = accountsGrid.SelectedRows.Count > 0;
            changeAccountStrBtn.Enabled = enabled;
            removeAccountStrBtn.Enabled = enabled;

            ReporttoolStripButton.Enabled = enabled;
        }

        /// <summary>
        /// UpdatePlayBtnState runs after the plain selection rule and can adjust the play button
        /// further.
        /// </summary>
        private void UpdateTrailersGridSelection()
        {
            bool enabled = trailersGrid.SelectedRows.Count > 0;
            editTrailerBtn.Enabled = enabled;
            deleteTrailerBtn.Enabled = enabled;
            playTrailerBtn.Enabled = enabled;

            UpdatePlayBtnState();
        }

        #endregion


        /// <summary>
        /// Rebuilds the Reports drop-down from the templates that DataAccessor returns, one menu
        /// item per template except the types that have their own buttons.
        /// </summary>
        private void UpdateReports()
        {
            reportsToolStripMenuItem.DropDownItems.Clear();
            
            List<ReportTemplate> templates = component.DataAccessor.GetReportTemplates();
            foreach (ReportTemplate template in templates)
            {
                // Request-on-account (invoice), air certificate and media plan templates are left
                // out of this menu: their own buttons call them for the selected account or plan.
                if (template.ReportType != ReportTypes.RequestOnAccount
                    && template.ReportType != ReportTypes.AirCertificate
                    && template.ReportType != ReportTypes.MediaPlan)
                {
                    ToolStripItem reportMenuItem = new ToolStripMenuItem();
                    reportMenuItem.Tag = template;

                    reportMenuItem.Name = template.Name;
                    // The item's Name comes from the template, while its visible text comes from
                    // the report registered for the template's type.
                    reportMenuItem.Text = AvailableReports.GetReportByType(template.ReportType).Name;
                    // A per-iteration copy, so each click handler binds to its own template.
                    ReportTemplate catchToClosure = template;
                    reportMenuItem.Click += delegate { GenerateReport(catchToClosure); };
                    reportsToolStripMenuItem.DropDownItems.Add(reportMenuItem);
                }
            }
            // The enabled state counts every template, including the types left out of the menu.
            reportsToolStripMenuItem.Enabled = templates.Count > 0;
        }

        /// <summary>
        /// Deletes the selected account after a confirmation, but refuses while any payment still
        /// refers to it; the refusal message names the account number.
        /// </summary>
        void removeBillButton_Click(object sender, EventArgs e)
        {
            Account selectedAccount = GetSelectedAccount();

            if (selectedAccount == null)
            {
                return;
            }
            if (component.DataAccessor.GetPayments(selectedAccount).Count > 0)
            {
                MessageBox.Show(string.Format(Properties.Resources.Str_AccountDontRemoveUsedPayments, selectedAccount.Number));
                return;
            }

            if (MessageBox.Show(
                Properties.Resources.Str_AccountRemoveConfirmation,
                Properties.Resources.Str_Confirmation,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MediaPlan mediaPlan = GetSelectedMediaPlan();
                // The log entry gets the selected plan's id, or an empty string when no plan is
                // selected.
                WriteLog(mediaPlan != null ? mediaPlan.Id.ToString() : "", GetSelectedAccount().Number, "{DeleteBill}", Actions.DeleteBill);
                component.DataAccessor.DeleteAccount(GetSelectedAccount());

                // The row is dropped from the grid at once, and UpdateAccountsGrid then rebuilds
                // the list from the data store.
                accountsGrid.Rows.Remove(accountsGrid.SelectedRows[0]);

                // Payments and the plan row are refreshed as well, because they show totals that
                // depend on the accounts.
                UpdateAccountsGrid();
                UpdatePaymentsGrid();
                RefreshCurrentMediaPlanRow();
            }
        }

        /// <summary>
        /// Opens the selected account in BillForm and refreshes the dependent grids only when the
        /// dialog returns OK.
        /// </summary>
        void changeBillButton_Click(object sender, EventArgs e)
        {
            if (GetSelectedAccount() == null)
            {
                return;
            }

            using (HourGlassCursor hourGlassCursor = new HourGlassCursor())
            {
                int accountId = GetSelectedAccount().Id;
                using (BillForm form = new BillForm(component, accountId, this))
                {
                    // hourGlassCursor is disposed once the form is built and before ShowDialog, so
                    // its lifetime spans only construction; the enclosing using disposes it again
                    // when the block ends.
                    hourGlassCursor.Dispose();
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        UpdateAccountsGrid();
                        UpdatePaymentsGrid();
                        RefreshCurrentMediaPlanRow();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Id cell of the first selected row and fetches a fresh Account from
        /// DataAccessor on every call, so each caller gets a separate query result.
        /// </summary>
        private Account GetSelectedAccount()
        {
            if (accountsGrid.SelectedRows.Count < 1)
            {
                return null;
            }
            else
            {
                int id = (int)accountsGrid.SelectedRows[0].Cells[accountIdColumn.Name].Value;
                return component.DataAccessor.GetAccount(id);
            }
        }

        /// <summary>
        /// When the payments filter is on, the payments grid follows the selected account, so it is
        /// reloaded on every account selection change.
        /// </summary>
        private void accountsGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateAccountsGridSelection();
            
            if (paymentsFilter == true)
            {
                UpdatePaymentsGrid();
            }
           
        }

        /// <summary>
        /// Needs the ModifyVersion0OwnMediaPlan permission and at least one covenantee; the
        /// selected covenantee and plan, either of which may be null, plus -1, are passed to
        /// BillForm.
        /// </summary>
        private void addAccountStrBtn_Click(object sender, EventArgs e)
        {
            if (!component.CheckPermission(Permissions.ModifyVersion0OwnMediaPlan))
            {
                return;
            }
            if (component.DataAccessor.GetCovenantees().Count == 0)
            {
                MessageBox.Show(Properties.Resources.Str_CovenanteeNotCreated);
                return;
            }
            Covenantee covenantee = GetSelectedCovenantee();
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            using (BillForm form = new BillForm(component, covenantee, mediaPlan, -1, this))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    UpdateAccountsGrid();
                    UpdatePaymentsGrid();
                    RefreshCurrentMediaPlanRow();
                }
            }
        }


        /// <summary>
        /// After a new payment, the accounts grid and the plan row are refreshed too, since the
        /// payment changes their figures.
        /// </summary>
        private void addPaymentBtn_Click(object sender, EventArgs e)
        {
            using (PaymentForm form = new PaymentForm(component, GetSelectedCovenantee()))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    UpdatePaymentsGrid();
                    UpdateAccountsGrid();
                    RefreshCurrentMediaPlanRow();
                }
            }
        }

        /// <summary>
        /// Picks the payments table from the selected covenantee and the filter; e.g. covenantee 5
        /// with the filter on and account 12 selected calls CreatePaymentsTableView(5, 12).
        /// </summary>
        private void UpdatePaymentsGrid()
        {
            int? covenanteeId = GetSelectedCovenanteeId();
            int firstSelectedRowIndex = paymentGrid.GetFirstSelectedRowIndex();
            if (covenanteeId.HasValue)
            {
                DataTable table = null;
                if (!paymentsFilter)
                    table = component.DataAccessor.CreatePaymentsTableView(covenanteeId.Value);
                else
                {
                    var currentAccount = GetSelectedAccount();
                    if (currentAccount != null)
                        table = component.DataAccessor.CreatePaymentsTableView(covenanteeId.Value, currentAccount.Id);
                    else
                        table = component.DataAccessor.CreatePaymentsTableView(-1);
                }

                paymentsBindingSource.DataSource = table;
            }
            else
            {
                paymentsBindingSource.DataSource = component.DataAccessor.CreatePaymentsTableView(-1);
            }
            // The earlier row index is reselected after the reload, as in the other grids.
            paymentGrid.SelectRow(firstSelectedRowIndex);
            UpdatePaymentsGridSelection();
        }

        /// <summary>
        /// Edits the selected payment only when the ChangePayments permission check passes; the id
        /// is read before that check.
        /// </summary>
        private void changePaymentBtn_Click(object sender, EventArgs e)
        {
            if (GetSelectedPayment() == null)
            {
                return;
            }

            int id = GetSelectedPayment().Id;
            if (!component.CheckPermission(Permissions.ChangePayments))
            {
                return;
            }
            using (PaymentForm form = new PaymentForm(component, GetSelectedCovenantee(), id))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    UpdatePaymentsGrid();
                    UpdateAccountsGrid();
                    RefreshCurrentMediaPlanRow();
                }
            }
        }

        /// <summary>
        /// Like GetSelectedAccount, re-reads the payment by the Id cell on every call.
        /// </summary>
        private Payment GetSelectedPayment()
        {
            if (paymentGrid.SelectedRows.Count < 1)
            {
                return null;
            }
            else
            {
                int id = (int)paymentGrid.SelectedRows[0].Cells[paymentIdColumn.Name].Value;
                return component.DataAccessor.GetPayment(id);
            }
        }

        /// <summary>
        /// Deletion depends on a selected row; the remove button is enabled only when one exists
        /// (see UpdatePaymentsGridSelection).
        /// </summary>
        private void removePaymentBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                Properties.Resources.Str_PaymentRemoveConfirmation,
                Properties.Resources.Str_Confirmation,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MediaPlan mediaPlan = GetSelectedMediaPlan();
                // The log entry is written before the delete, while the payment can still be read.
                component.WriteLog(mediaPlan != null ? mediaPlan.Id.ToString() : "", GetSelectedPayment().Id.ToString(),
                    "{DeletePayment}", Actions.DeletePayment);
                component.DataAccessor.DeletePayment(GetSelectedPayment());
                paymentGrid.Rows.Remove(paymentGrid.SelectedRows[0]);

                UpdatePaymentsGrid();
                
                UpdateAccountsGrid();
                RefreshCurrentMediaPlanRow();
            }
        }

        /// <summary>
        /// Runs a report from a template; templates whose type has no entry in reports are ignored.
        /// </summary>
        public void GenerateReport(ReportTemplate template)
        {
            if (!reports.ContainsKey(template.ReportType))
            {
                return;
            }

            // The parameter object is the one stored in reports, so settings made on it carry over
            // to the next call of the same type.
            IReportParams reportParams = reports[template.ReportType];

            if (reportParams is ScheduleReportForm)
            {
                ScheduleReportForm scheduleParams = (ScheduleReportForm)reportParams;
                MediaPlan mediaPlan = GetSelectedMediaPlan();
                
                if (mediaPlan != null)
                {
                    // With no plan selected, the form keeps whatever schedule it held from an
                    // earlier call.
                    scheduleParams.SelectedSchedule = mediaPlan.Schedule;
                }

                // The preset period starts three days before today and lasts seven days; e.g. if
                // today is day 10 of a month, it runs from day 7 to day 14.
                DateTime begin = DateTime.Today.AddDays(-3);
                scheduleParams.SelectPeriod(begin, begin.AddDays(7));
            }
            ReportHelper.CallReport(component, template.ReportType, reportParams, true);
        }
              

        private void paymentGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdatePaymentsGridSelection();
        }

        #region Actions on media plans

        private void popupMenuStrip_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Returns an editor whose read-only flag comes from ownership and permissions, or null
        /// when the user may not open the plan at all.
        /// </summary>
        MediaPlanForm MakeMediaPlanForm(MediaPlan mediaPlan)
        {
            bool? readOnly = null;
            // For a new plan the owner is taken to be the covenantee's responsible manager, and
            // the plan opens only if the matching modify permission passes; new plans have no
            // read-only fallback.
            if (mediaPlan.IsNew())
            {
                if (mediaPlan.Covenantee.ResponsibleManager != null && mediaPlan.Covenantee.ResponsibleManager.Id == component.GetCurrentUser().Id)
                {
                    if (component.CheckPermission(Permissions.ModifyVersion0OwnMediaPlan))
                    {
                        readOnly = false;
                    }
                }
                else
                {
                    if (component.CheckPermission(Permissions.ModifyVersion0OthersMediaPlan))
                    {
                        readOnly = false;
                    }
                }
            }
            else if (mediaPlan.User.Id == component.GetCurrentUser().Id)
            {
                if (component.CheckPermission(Permissions.ModifyVersion0OwnMediaPlan))
                {
                    readOnly = false;
                }
            }
            else
            {
                if (component.CheckPermission(Permissions.ModifyVersion0OthersMediaPlan, true))
                {
                    readOnly = false;
                }
                else if (component.CheckPermission(Permissions.BrowseOthersMediaPlans))
                {
                    readOnly = true;
                }
            }
            if (readOnly != null)
            {
                return new MediaPlanForm(component, mediaPlan, readOnly.Value);
            }
            return null;
        }

        /// <summary>
        /// Keeps one editor per plan: an open one is brought forward and restored from a minimized
        /// state, otherwise a new one is made, shown and recorded.
        /// </summary>
        private void ShowMediaPlanForm(MediaPlan mediaPlan)
        {
            MediaPlanForm form;
            if (openedMediaPlanForms.Contains(mediaPlan))
            {
                form = (MediaPlanForm)openedMediaPlanForms[mediaPlan];
                form.Activate();
                form.WindowState = FormWindowState.Normal;
            }
            else
            {
                form = MakeMediaPlanForm(mediaPlan);
                // A null form means MakeMediaPlanForm refused access, and nothing opens.
                if (form != null)
                {
                    // Phonogram durations are brought up to date before the editor shows them.
                    component.DataAccessor.UpdatePhonogramsDuration();
                    form.Closed += mediaPlanForm_Closed;
                    form.Show();
                    // Registration happens after Show, and its Closed handler is attached first.
                    openedMediaPlanForms.Add(mediaPlan, form);

                    RefreshMediaPlanToolbarButtons();
                }
            }
        }

        /// <summary>
        /// Keeps one covenantee form per covenantee and decides its read-only flag from whether the
        /// current user is its responsible manager.
        /// </summary>
        void ShowCovenanteeForm(Covenantee covenantee)
        {
            CovenanteeForm form;
            if (covenanteeFormsDictionary.Contains(covenantee))
            {
                form = (CovenanteeForm)covenanteeFormsDictionary[covenantee];
                form.Activate();
            }
            else
            {
                bool? readOnly = null;
                bool isManager = covenantee.ResponsibleManager != null && covenantee.ResponsibleManager.Id == component.GetCurrentUser().Id;
                bool browseOthers = component.CheckPermission(Permissions.BrowseOthersCovenantees, isManager);
                bool modify = component.CheckPermission(isManager ? Permissions.EditOwnCovenantees : Permissions.EditOthersCovenantees, !isManager);
                //new covenantee
                if (covenantee.IsNew())
                {
                    readOnly = false;
                }
                    //show someone other covenantee
                else if (!isManager && browseOthers)
                {
                    readOnly = !modify;
                }
                    //it's my covenantee
                else if (isManager)
                {
                    if (modify)
                    {
                        readOnly = false;
                    }
                }

                if (readOnly != null)
                {
                    form = new CovenanteeForm(component, covenantee, readOnly.Value);
                    form.Closed += covenanteeForm_Closed;
                    form.Show();
                    covenanteeFormsDictionary.Add(covenantee, form);
                }
            }
        }
        #endregion

        /// <summary>
        /// Closing the day is refused while any media plan editor is open.
        /// </summary>
        private void closeDayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openedMediaPlanForms.Count > 0)
            {
                MessageBox.Show(Properties.Resources.Str_OnCloseDayOpenedMediaPlansNotification,
                    Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            using (CloseDayForm form = new CloseDayForm(component))
                form.ShowDialog();
        }

        #region Trailers

        /// <summary>
        /// Plays each external item of the selected trailer, passing this control's window handle
        /// as an int.
        /// </summary>
        private void playTrailerBtn_Click(object sender, EventArgs e)
        {
            Phonogram trailer = GetSelectedTrailer();
            if (trailer != null)
            {
                // A first pass refuses playback if any external item is marked removed, before
                // anything starts playing.
                foreach (var item in trailer.InnerPhonograms.Items)
                {
                    if (item is ExternalPhonogram && ((ExternalPhonogram)item).RemovedFlag)
                    {
                        MessageBox.Show(Properties.Resources.Str_PhonogramDeleted, Properties.Resources.Str_Warning);
                        return;
                    }
                }

                // The second pass checks each file just before playing it, so a missing file stops
                // the loop after earlier items have already been sent to play.
                foreach (var item in trailer.InnerPhonograms.Items)
                {
                    var external = item as ExternalPhonogram;
                    if (external != null)
                    {
                        // A null FileName becomes an empty string, for which File.Exists returns
                        // false.
                        string fileName = external.FileName != null ? external.FileName.Trim() : string.Empty;
                        if (!File.Exists(fileName))
                        {
                            MessageBox.Show(Properties.Resources.Str_SpotNotExist,
                                Properties.Resources.Str_Warning,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        this.component.CallbackTable.PlayTrailer(Handle.ToInt32(), external.Id);
                    }
                }
                
            }
        }

        /// <summary>
        /// Deletes the selected trailer and closes the gap it leaves in PlanNumber among its
        /// siblings, refusing if the trailer or any later-numbered sibling is in use.
        /// </summary>
        private void deleteTrailerBtn_Click(object sender, EventArgs e)
        {
            Phonogram trailer = GetSelectedTrailer();
            if (trailer != null)
            {
                if (component.DataAccessor.CheckPhonogramInUse(trailer))
                {
                    MessageBox.Show(Properties.Resources.Str_PhonogramIsInUse, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                if (MessageBox.Show(
                    Properties.Resources.Str_PhonogramRemoveConfirmation,
                    Properties.Resources.Str_Confirmation,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    List<Phonogram> phonograms = new List<Phonogram>();
                    // Siblings are the plan's phonograms when the trailer belongs to a plan,
                    // otherwise the covenantee's phonograms that belong to no plan.
                    if (trailer.MediaPlan != null)
                    {
                        phonograms.AddRange(trailer.MediaPlan.Phonograms);
                    }
                    else if (trailer.Covenantee != null)
                    {
                        foreach (var p in component.DataAccessor.GetPhonograms(trailer.Covenantee.Id))
                        {
                            if (p.MediaPlan == null)
                                phonograms.Add(p);
                        }
                    }

                    // Every later sibling is checked before any is renumbered, so a refusal leaves
                    // all numbers untouched.
                    foreach (Phonogram item in phonograms)
                    {
                        if (item.PlanNumber > trailer.PlanNumber && component.DataAccessor.CheckPhonogramInUse(item))
                        {
                            MessageBox.Show(Properties.Resources.Str_PhonogramIsInUseDontChangeNumber, "",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }

                    // Later siblings move down by one; e.g. with numbers 1, 2, 3, 4 and number 2
                    // deleted, 3 becomes 2 and 4 becomes 3.
                    foreach (Phonogram item in phonograms)
                    {
                        if (item.PlanNumber > trailer.PlanNumber)
                        {
                            item.PlanNumber--;
                            component.DataAccessor.UpdatePhonogram(item);
                        }
                    }

                    component.DataAccessor.DeletePhonogram(trailer);

                    // The plan is read from the trailer so that its phonogram list can be reloaded
                    // once the trailer is gone.
                    MediaPlan mPlan = trailer.MediaPlan;
                    component.DataAccessor.DeletePhonogram(trailer);

                    if (mPlan != null)
                    {
                        mPlan.ReloadPhonograms();
                    }
                    
                    UpdateTrailersGrid();
                }
            }
        }

        /// <summary>
        /// Adds trailers for the selected covenantee and returns whether anything was added; Show
        /// trailers go into the selected media plan, while other types are made through
        /// PhonogramInput and belong to no plan.
        /// </summary>
        internal Boolean addTrailer(TrailerShowType type)
        {
            Covenantee covenantee = GetSelectedCovenantee();

            if (covenantee == null)
            {
                MessageBox.Show(Properties.Resources.Str_SelectCovenantee);
                return false;
            }

            if (type == TrailerShowType.Show)
            {
                MediaPlan mediaPlan = GetSelectedMediaPlan();
                if (mediaPlan != null)
                {
                    // A plan that has an open editor cannot take new trailers from here.
                    if (openedMediaPlanForms.Contains(mediaPlan))
                    {
                        MessageBox.Show(Properties.Resources.Str_TrailerNotAddMediaplanBlocked);
                        return false;
                    }
                    LockEditor editor = new LockEditor(this, string.Format("{0}_{1}", mediaPlan.Name, mediaPlan.Id));
                    // Only a lock held by another user aborts; a lock failure with any other error
                    // lets the adding go on.
                    if (!editor.Lock() && editor.Error == LockEditor.ErrorType.UserLocked)
                    {
                        MessageBox.Show(string.Format("{0}\n{1}", editor.ErrorText, Properties.Resources.Str_MpOnlyForReading), 
                            Properties.Resources.Str_Alert, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    List<ExternalPhonogram> externalPhonograms = component.DataAccessor.GetExternalPhonograms(this);
                    // Numbers continue after the plan's highest; e.g. with a maximum of 4 and
                    // three external items, the new trailers get 5, 6 and 7.
                    short planNumber = (short)(component.DataAccessor.GetMaxPlanNumber(mediaPlan) + 1);

                    foreach (IPhonogramItem item in externalPhonograms)
                    {
                        Phonogram trailer = new Phonogram(component);

                        // Each new trailer wraps exactly one external phonogram as its first inner
                        // item.
                        trailer.InnerPhonograms.Add(new ReferenceSet<IPhonogramItem>.ReferenceItem(item, trailer.InnerPhonograms.GetNewNumber()));

                        trailer.PlanNumber = planNumber++;
                        trailer.MediaPlan = mediaPlan;
                        trailer.CovenanteeID = covenantee.Id;
                        trailer.Type = TrailerShowType.Show;

                        component.DataAccessor.UpdatePhonogram(trailer);
                    }
                    if (mediaPlan != null)
                    {
                        mediaPlan = component.DataAccessor.ReloadMediaPlan(mediaPlan.Id);
                    }
                    UpdateTrailersGrid();
                    // The lock taken above is released once the trailers are saved and the grid is
                    // reloaded.
                    editor.Unlock();
                    return true;
                }
                return false;
            }
            else
            {
                Phonogram phonogram = PhonogramInput.Get(component, type);
                if (phonogram != null)
                {
                    phonogram.MediaPlan = null;
                    phonogram.CovenanteeID = covenantee.Id;
                    // This number comes from GetMaxPlanNumber without a plan argument.
                    phonogram.PlanNumber = (short)(component.DataAccessor.GetMaxPlanNumber() + 1);
                    component.DataAccessor.UpdatePhonogram(phonogram);
                    // The media plan cache is cleared after a phonogram with no plan is saved.
                    component.DataAccessor.ClearMediaPlanCache();
                    
                    UpdateTrailersGrid();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Fetches a fresh Covenantee by the Id cell of the first selected row, or returns null
        /// when no row is selected.
        /// </summary>
        private Covenantee GetSelectedCovenantee()
        {
            if (covenanteesGrid.SelectedRows.Count < 1)
            {
                return null;
            }
            else
            {
                int id = (int)covenanteesGrid.SelectedRows[0].Cells[covenanteeIdColumn.Name].Value;
                return component.DataAccessor.GetCovenantee(id);
            }
        }

        /// <summary>
        /// The three add-trailer menu items differ only in the TrailerShowType they pass.
        /// </summary>
        private void addTrailerMenuItem1_Click(object sender, EventArgs e)
        {
            addTrailer(TrailerShowType.Show);
        }

        private void addTrailerMenuItem2_Click(object sender, EventArgs e)
        {
            addTrailer(TrailerShowType.DirectInclusion);
        }

        private void addTrailerMenuItem3_Click(object sender, EventArgs e)
        {
            addTrailer(TrailerShowType.Sponsoring);
        }

        /// <summary>
        /// After a successful edit, durations are recalculated before the trailer is saved, then
        /// the grid is reloaded.
        /// </summary>
        private void editTrailerBtn_Click(object sender, EventArgs e)
        {
            Phonogram trailer = GetSelectedTrailer();
            if (trailer == null)
            {
                return;
            }

            if (PhonogramInput.Edit(component, trailer, this))
            {
                component.DataAccessor.UpdatePhonogramsDuration();
                component.DataAccessor.UpdatePhonogram(trailer);

                UpdateTrailersGrid();
            }
        }

        #endregion

        /// <summary>
        /// Switches the trailer list between all of the covenantee's phonograms and those of the
        /// selected plan, and keeps the button's checked state matching the field.
        /// </summary>
        private void unselectMediaplanBtn_Click(object sender, EventArgs e)
        {
            phonogramsFilter = !phonogramsFilter;
            unselectMediaplanBtn.Checked = phonogramsFilter;
            UpdateTrailersGrid();
        }

        /// <summary>
        /// The number column shows the 1-based display row and not PlanNumber; e.g. row index 0
        /// shows 1, and after a sort the numbers follow the new order.
        /// </summary>
        private void trailersGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewColumn col = trailersGrid.Columns[e.ColumnIndex];
            if (col == trailerNumberColumn)
            {
                e.Value = e.RowIndex + 1;
            }
        }

        /// <summary>
        /// Switches the payments grid between all of the covenantee's payments and those of the
        /// selected account.
        /// </summary>
        private void filterBtn_Click(object sender, EventArgs e)
        {
            paymentsFilter = !paymentsFilter;
            paymentFilterStrToolStripBtn.Checked = paymentsFilter;
            UpdatePaymentsGrid();
        }

        #region Store/restore settings
        
        private void trailersToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        #endregion

        private void component_DataAccessorChanged(object sender, EventArgs e)
        {
            OnDataAccessorChange();
        }

        void component_UserChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A new data accessor means new data, so the covenantee grid and the report menu, whose
        /// templates come from the accessor, are both rebuilt.
        /// </summary>
        void OnDataAccessorChange()
        {
            UpdateCovenanteeGrid();
            UpdateReports();
        }

        /// <summary>
        /// The schedule grid opens as a modal dialog only when the OpenScheduleGrid permission
        /// check passes.
        /// </summary>
        private void viewingGridsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!component.CheckPermission(Permissions.OpenScheduleGrid))
            {
                return;
            }
            using (ScheduleMediaPlanForm form = new ScheduleMediaPlanForm(component))
            {
                form.ShowDialog();
            }
        }

        private void trailersBindingSource_CurrentChanged(object sender, EventArgs e)
        {
        }

        private void clearFiltersBtn_Click(object sender, EventArgs e)
        {
            // These names must match the grid's column Name values and must be kept in step with
            // the list in column_FilterChanged.
            string[] columnNames = new string[] 
            {
                "mediaplanNameColumn",
                "dateBeginColumn",
                "dateEndColumn",
                "dateModificationColumn",
                "mediaPlanFrequencyColumn",
                "mediaPlanStatusColumn",
            };

            foreach (string columnName in columnNames)
            {
                DataGridViewTextBoxColumnEx col = (DataGridViewTextBoxColumnEx)mediaplansGrid.Columns[columnName];

                col.ClearFilter();
            }
        }

        /// <summary>
        /// Shows the clear-filters button only while at least one listed column has a filter; it is
        /// hidden first, then shown at the first filtered column found.
        /// </summary>
        private void column_FilterChanged(object sender, EventArgs e)
        {
            clearFiltersBtn.Visible = false;

            string[] columnNames = new string[] 
            {
                "mediaplanNameColumn",
                "dateBeginColumn",
                "dateEndColumn",
                "dateModificationColumn",
                "mediaPlanFrequencyColumn",
                "mediaPlanStatusColumn",
            };

            foreach (string columnName in columnNames)
            {
                DataGridViewTextBoxColumnEx col = (DataGridViewTextBoxColumnEx)mediaplansGrid.Columns[columnName];
                if (col.IsFilter)
                {
                    clearFiltersBtn.Visible = true;
                    return;
                }
            }
        }

        private void mediaplansGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Toggles the accounts filter and reloads the accounts grid, which reads accountsFilter.
        /// </summary>
        private void accountsFilterStrBtn_Click(object sender, EventArgs e)
        {
            accountsFilter = !accountsFilter;
            accountsFilterStrBtn.Checked = accountsFilter;

            UpdateAccountsGrid();
        }

        private void accountsBindingSource_PositionChanged(object sender, EventArgs e)
        {
        }

        private void accountsBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {

        }

        private void accountsBindingSource_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
        }

        private void accountsGrid_Sorted(object sender, EventArgs e)
        {

        }
    }
}
