/*
 * Builds a report over one schedule and an inclusive date range, then hands it to the caller as
 * XML. The caller shows the dialog through IReportParams.ShowDialog. Accept checks the dates and
 * starts a worker thread that runs CreateRecursiveNodeData, which calls AddMediaplanNode for each
 * day; that in turn calls GetSpotInfo for each spot. The result is a NodeData tree stored in
 * ReportData, and the worker then sets DialogResult to close the dialog. After an OK result the
 * caller reads GetTable, which turns ReportData into an XmlDocument. The worker touches controls
 * only through OnUpdateProgress and OnUpdateLabel, which marshal to the form's thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using Utils;

namespace MediaPlanner.Reports
{
    public partial class ExtendedReport : Form, IReportParams
    {
        /// <summary>
        /// type_data selects the property to set: 0 sets Minimum, 1 sets Maximum and 2 sets Value.
        /// Any other number is ignored by UpdateProgress.
        /// </summary>
        private delegate void OnUpdateProgressCallback(ProgressBar progress, int type_data, int data_value);
        private delegate void OnUpdateLabelCallback(Label label, string text);

        /// <summary>
        /// Only used for the window title; the report built here does not depend on it.
        /// </summary>
        private ReportTypes CurrentType;
        private MediaPlannerControl CurrentComponent;
        /// <summary>
        /// Root "schedule" node written by the worker thread. GetTable reads it after the dialog
        /// closes, and it stays null until a run finishes without error.
        /// </summary>
        private NodeData ReportData;
        /// <summary>
        /// Worker that is running, or null. Both buttons abort it before doing anything else.
        /// </summary>
        private Thread ReportThread;
        
        public ExtendedReport(MediaPlannerControl component, ReportTypes type)
        {
            InitializeComponent();
            CurrentComponent = component;
            CurrentType = type;
            // The title comes from the report catalogue entry for the given type, so an unknown
            // type fails here, before the form is shown.
            this.Text = AvailableReports.GetReportByType(type).Name;
        }

        void OnFormLoad(object sender, EventArgs e)
        {
            SchedulesList.ValueMember = "Id";
            SchedulesList.DisplayMember = "Name";
            // ValueMember and DisplayMember are set before DataSource so the combo box binds with
            // the right columns from the start.
            SchedulesList.DataSource = CurrentComponent.DataAccessor.GetSchedules();

            //прогрессбары
            OnUpdateLabel(BlocksProgressLabel, "");
            // Each bar gets Minimum, then Maximum, then Value, so the value always lies inside the
            // new range. A ProgressBar throws if Value is set outside Minimum..Maximum.
            this.OnUpdateProgress(DayProgressBar, 0, 0);
            this.OnUpdateProgress(DayProgressBar, 1, 100);
            this.OnUpdateProgress(DayProgressBar, 2, 0);

            OnUpdateLabel(DaysProgressLabel, "");
            this.OnUpdateProgress(DaysProgressBar, 0, 0);
            this.OnUpdateProgress(DaysProgressBar, 1, 100);
            this.OnUpdateProgress(DaysProgressBar, 2, 0);

            acceptButton.Enabled = true;
        }

        #region IReportParams Members

        /// <summary>
        /// No parameters are exposed; every key gives an empty string.
        /// </summary>
        public string GetValue(string key)
        {
            return String.Empty;
        }

        /// <summary>
        /// Explicit interface implementation that forwards to Form.ShowDialog, so the caller gets
        /// the modal result that CreateReportThread or the Cancel button sets.
        /// </summary>
        System.Windows.Forms.DialogResult IReportParams.ShowDialog()
        {
            return this.ShowDialog();
        }

        /// <summary>
        /// If no report was built, ReportData is null and the result is an empty "report" root
        /// element.
        /// </summary>
        public XmlDocument GetTable()
        {
            XmlDocument res = new XmlDocument();
            XmlNode rootNode = res.CreateNode(XmlNodeType.Element, "report", "");

            this.WalkReportDataTree(res, rootNode, ReportData);

            res.AppendChild(rootNode);

            return res;
        }

        #endregion

        /// <summary>
        /// Depth-first copy of the NodeData tree: each node becomes an element named after
        /// nodeName. Children are attached before the element is added to its parent, so sibling
        /// order follows internalNodes. Null children are skipped, and empty nodes get no text.
        /// </summary>
        void WalkReportDataTree(XmlDocument doc, XmlNode parentXmlNode, NodeData parentNode)
        {
            if (parentNode == null)
                return;

            XmlNode curXmlNode = doc.CreateNode(XmlNodeType.Element, parentNode.nodeName, "");

            // Empty nodes such as "date" or "mediaplan" only group children, so they carry no text
            // of their own.
            if (!parentNode.IsEmptyNode)
                curXmlNode.InnerText = parentNode.nodeValue;

            foreach (NodeData inode in parentNode.internalNodes)
            {
                if (inode != null)
                    WalkReportDataTree(doc, curXmlNode, inode);
            }
            parentXmlNode.AppendChild(curXmlNode);
        }

        NodeData CreateRecursiveNodeData()
        {
            NodeData parent = new NodeData("schedule");

            // Reads the selected schedule from the worker thread. If nothing is selected the cast
            // yields null, and the exception is reported by CreateReportThread.
            parent.InsertChild(new NodeData("name", (SchedulesList.SelectedItem as Schedule).Name));

            DateTime currentDate = beginDatePicker.Value.Date;
            DateTime endDate = endDatePicker.Value.Date;

            // The whole span in days; the range holds ts.Days + 1 days because both ends are
            // included. For example, 1 to 3 March gives ts.Days 2 and 3 steps on the days bar.
            TimeSpan ts = new TimeSpan(endDate.Ticks - currentDate.Ticks);

            int curr_value = 0;
            OnUpdateProgress(DaysProgressBar, 0, 0);
            OnUpdateProgress(DaysProgressBar, 1, ts.Days + 1);

            while (currentDate <= endDate)
            {
                // Each date node starts with exactly two children, value and day; AddMediaplanNode
                // may add mediaplan nodes after them.
                NodeData curNode = parent.InsertChild(new NodeData("date"));

                curNode.InsertChild(new NodeData("value", currentDate.ToShortDateString()));
                curNode.InsertChild(new NodeData("day", currentDate.DayOfWeek.ToString()));

                AddMediaplanNode(curNode, currentDate);

                // A count of 2 means no spot matched that day. The date node just inserted, the
                // last entry of parent, is then dropped, so days without airings leave no trace in
                // the report.
                if (curNode.internalNodes.Count == 2)
                    parent.internalNodes.RemoveAt(parent.internalNodes.Count - 1);

                // The counter is raised before both updates, so after the first of 3 days the bar
                // shows 1 and the label reads "1/3".
                OnUpdateProgress(DaysProgressBar, 2, ++curr_value); 
                OnUpdateLabel(DaysProgressLabel, string.Format("{0}/{1}", curr_value, ts.Days + 1));

                currentDate = currentDate.AddDays(1.0);
            }
            return parent;
        }

        /// <summary>
        /// Adds to parentNode one mediaplan node per plan that airs on currentDate, with a spot
        /// node for each airing. Spots are found in the schedule's grid limited to that one day.
        /// </summary>
        void AddMediaplanNode(NodeData parentNode, DateTime currentDate)
        {
            MediaPlan currentPlan = new MediaPlan(CurrentComponent.DataAccessor);
            currentPlan.BeginDate = currentDate;
            currentPlan.EndDate = currentDate;
            currentPlan.Schedule = SchedulesList.SelectedItem as Schedule;
            MediaGrid grid = CurrentComponent.GetMediaGrid(SchedulesList.SelectedItem as Schedule);

            // The view spans exactly one day, so column 0 is the only day column read below.
            MediaGridView gridView = new MediaGridView(grid, currentPlan, null, currentPlan.BeginDate, currentPlan.EndDate);
            
            // GetSpotInfo filters on VERSION_FORMAL itself, so a change to this version must be
            // made there too.
            int version = MediaPlanBlockVersion.VERSION_FORMAL;
            gridView.MakeVersion(version);

            // Fixes which block statuses the view returns; the rows read below come from this
            // filtered view.
            gridView.StatusFilterMode = MediaGridStatusFilterMode.Others;

            OnUpdateProgress(DayProgressBar, 0, 0);
            // Minimum is reset before Maximum so each day restarts the blocks bar at 0 with the
            // day's row count as its end.
            OnUpdateProgress(DayProgressBar, 1, gridView.RowsCount);

            for (int k = 0; k != gridView.RowsCount; ++k)
            {
                
                GridBlock gridBlock = gridView.GetBlock(0, k);
                // An empty row skips the progress updates at the end of the loop as well, so the
                // bar does not move for that row.
                if (gridBlock == null)
                    continue;

                // Seconds already used inside this block by the spots counted so far. Skipped
                // spots do not advance it.
                double totalTime = 0;
                for (int i = 0; i != gridBlock.Phonograms.Count; ++i)
                {
                    ReferenceSet<Phonogram>.ReferenceItem refItem = gridBlock.Phonograms[i];
                    if (refItem == null)
                        continue;

                    // Only placements of the same version the view was built with are counted;
                    // GetSpotInfo applies the same filter.
                    if ((int)refItem["version"] != version)
                        continue;

                    Phonogram curSpot = refItem.Value;
                    if (curSpot == null)
                        continue;

                    ExternalPhonogram curRecord = curSpot.GetExternalPhonogram();
                    // Spots with no external record are left out of the report entirely, including
                    // their time in the block.
                    if (curRecord == null)
                        continue;

                    // Looks for an existing mediaplan child of this date node whose "name" child
                    // equals the spot's plan name. Each plan therefore appears once per date, and
                    // later spots of that plan join it.
                    NodeData curMediaplan = parentNode.TryToGetNode("mediaplan", "name", curSpot.MediaPlanName);
                    if (curMediaplan == null)
                    {
                        curMediaplan = parentNode.InsertChild(new NodeData("mediaplan"));
                        curMediaplan.InsertChild(new NodeData("name", curSpot.MediaPlanName));
                        curMediaplan.InsertChild(new NodeData("id", curSpot.MediaPlan.Id.ToString()));
                        curMediaplan.InsertChild(new NodeData("from", curSpot.MediaPlan.BeginDate.ToShortDateString()));
                        curMediaplan.InsertChild(new NodeData("to", curSpot.MediaPlan.EndDate.ToShortDateString()));

                        //добавляем информацию о дочерних роликах
                        NodeData childrenSpots = curMediaplan.InsertChild(new NodeData("child_spots"));
                        // Lists the id of every phonogram of the plan, whether or not it airs on
                        // this day.
                        foreach (Phonogram child in curSpot.MediaPlan.Phonograms)
                        {
                            childrenSpots.InsertChild(new NodeData("spot_id", child.DDB_ID.ToString()));
                        }

                        //добавляем информацию о клиенте и его менеджере
                        if (curSpot.MediaPlan != null && curSpot.MediaPlan.Covenantee != null)
                        {
                            NodeData clientNode = curMediaplan.InsertChild(new NodeData("client"));
                            clientNode.InsertChild(new NodeData("name", curSpot.MediaPlan.Covenantee.Name));
                            clientNode.InsertChild(new NodeData("order", curSpot.MediaPlanName));
                            NodeData managerNode = curMediaplan.InsertChild(new NodeData("manager"));
                            // Gives "true" or "false" in lower case; a client is counted as an
                            // agency client when its Agency string is not empty.
                            managerNode.InsertChild(new NodeData("is_agency", (!string.IsNullOrEmpty(curSpot.MediaPlan.Covenantee.Agency)).ToString().ToLower()));
                            managerNode.InsertChild(new NodeData("type", string.IsNullOrEmpty(curSpot.MediaPlan.Covenantee.Agency) ? "" : curSpot.MediaPlan.Covenantee.Agency));
                            managerNode.InsertChild(new NodeData("name", curSpot.MediaPlan.Covenantee.ResponsibleManager.FullName));

                            //упрощенный подсчет платежей
                            List<Account> accounts = CurrentComponent.DataAccessor.GetAccounts(curSpot.MediaPlan);
                            // Sum of payments over all of the plan's non-null accounts.
                            decimal paid = 0;
                            foreach (Account acc in accounts)
                            {
                                if (acc == null)
                                    continue;
                                paid += acc.PaymentsSum(CurrentComponent.DataAccessor);
                            }

                            // What is still owed on the released cost, never below zero. For
                            // example, released 1000 and paid 1200 gives a debt of 0 rather than
                            // -200.
                            decimal debt = (decimal)curSpot.MediaPlan.ReleasedCost - paid;
                            if (debt < 0)
                                debt = 0;

                            //инфо о плательщиках
                            NodeData payerNode = curMediaplan.InsertChild(new NodeData("payer"));
                            // The payer is taken from the first account only; with no accounts, or
                            // no organization on it, the name is empty.
                            payerNode.InsertChild(new NodeData("name", accounts.Count > 0 && accounts[0].Organization != null ? accounts[0].Organization.Name : ""));
                            
                            //инфо по тарифам
                            NodeData costNode = curMediaplan.InsertChild(new NodeData("cost"));
                            // A second view over the plan's whole period, limited to the one
                            // version, so the cost covers the entire plan rather than this day.
                            MediaGridView view = new MediaGridView(grid, curSpot.MediaPlan, null, curSpot.MediaPlan.BeginDate, curSpot.MediaPlan.EndDate);
                            view.CurrentVersion = version;
                            view.SetVersionRange(version, version);
                            Tariffication tariff = new Tariffication(CurrentComponent);
                            // Discounts are switched off, so full_cost and cost_without_tax below
                            // both hold the undiscounted tariff total.
                            tariff.UseDiscounts = false;
                            tariff.MediaGridView = view;
                            tariff.SetupTariffScale(curSpot.MediaPlan.TariffScale);
                            tariff.Discounts = tariff.GetUsedDiscounts(curSpot.MediaPlan);
                            tariff.DiscardGrid();
                            decimal fullCost = tariff.GetCost(false);

                            costNode.InsertChild(new NodeData("bill", ""));
                            // "{0:n}" formats with group separators and two decimals in the
                            // current culture, for example 12345.5 as 12,345.50 in an English
                            // culture.
                            costNode.InsertChild(new NodeData("full_cost", string.Format("{0:n}", fullCost)));
                            costNode.InsertChild(new NodeData("cost_without_tax", string.Format("{0:n}", fullCost)));
                            costNode.InsertChild(new NodeData("cost_with_discount", ""));
                            costNode.InsertChild(new NodeData("payed", string.Format("{0:n}", paid)));
                            costNode.InsertChild(new NodeData("debt", string.Format("{0:n}", debt)));
                            costNode.InsertChild(new NodeData("barter_for_period", ""));
                            costNode.InsertChild(new NodeData("barter", curSpot.MediaPlan.Payment == PaymentWay.Barter ? "<да>" : ""));
                        }
                    }

                    NodeData curSpotNode = curMediaplan.InsertChild(new NodeData("spot"));

                    curSpotNode.InsertChild(new NodeData("DbId", curSpot.DDB_ID.ToString()));
                    curSpotNode.InsertChild(new NodeData("name", curSpot.Text));
                    curSpotNode.InsertChild(new NodeData("calc_length", curSpot.Duration.ToString()));
                    curSpotNode.InsertChild(new NodeData("really_length", curSpot.Duration.ToString()));
                    // The placement method is stored on the reference item, not on the phonogram,
                    // so the same spot can show a different position in each block.
                    curSpotNode.InsertChild(new NodeData("position", Utils.PlacementMethodToString((TrailerPlacementMethod)refItem["placementMethod"])));
                    // Airing counts are computed over the spot's whole plan, not only this day,
                    // and are added as one child node per dictionary key.
                    Dictionary<string, int> spotInfo = GetSpotInfo(grid, curSpot.MediaPlan, curSpot);
                    foreach (KeyValuePair<string, int> spotInfoItem in spotInfo)
                    {
                        curSpotNode.InsertChild(new NodeData(spotInfoItem.Key, spotInfoItem.Value.ToString()));
                    }
                    curSpotNode.InsertChild(new NodeData("virtual_exit", ""));
                    curSpotNode.InsertChild(new NodeData("canceled", ""));

                    NodeData outNode = curSpotNode.InsertChild(new NodeData("out_time"));
                    // Start and end are offsets from the start of the day. Example: a block at
                    // 10:00:00 with a 30 s spot and then a 15 s spot gives 10:00:00–10:00:30 and
                    // 10:00:30–10:00:45.
                    TimeSpan newBeginTime = gridBlock.DayOffset.Add(TimeSpan.FromSeconds(totalTime));
                    totalTime += curSpot.Duration;
                    TimeSpan newFinishTime = gridBlock.DayOffset.Add(TimeSpan.FromSeconds(totalTime));

                    outNode.InsertChild(new NodeData("begin", newBeginTime.ToString()));
                    outNode.InsertChild(new NodeData("end", newFinishTime.ToString()));
                    outNode.InsertChild(new NodeData("block_pos", curSpot.PlanNumber.ToString()));
                    outNode.InsertChild(new NodeData("attach", curRecord.FileName == null ? "" : curRecord.FileName));
                }

                // k is zero-based and is reported after the row is done, so after the first of 5
                // rows the label reads "0/5".
                OnUpdateLabel(BlocksProgressLabel, string.Format("{0}/{1}", k, gridView.RowsCount));
                OnUpdateProgress(DayProgressBar, 2, k);
            }
        }

        /// <summary>
        /// Counts airings of curSpot in version 1 of its own plan over the plan's whole period. The
        /// by_period counts are limited to the dialog's inclusive date range, and a placement with a
        /// release date counts as being in the play list. Each time value is the duration times a
        /// count: a 30 s spot aired 4 times gives time_study 120.
        /// </summary>
        Dictionary<string, int> GetSpotInfo(MediaGrid grid, MediaPlan plan, Phonogram curSpot)
        {
            Dictionary<string, int> res =  new Dictionary<string, int>();
            res.Add("exit_count", 0);
            res.Add("time_study", 0);
            res.Add("exit_count_by_period", 0);
            res.Add("time_study_by_period", 0);
            res.Add("exit_in_play_list", 0);
            res.Add("exit_in_play_list_by_period", 0);

            DateTime BeginDate = beginDatePicker.Value.Date;
            DateTime EndDate = endDatePicker.Value.Date;

            // Covers the plan's own period, independent of the dates chosen in the dialog.
            MediaGridView gridView = new MediaGridView(grid, plan, null, plan.BeginDate, plan.EndDate);
            
            // One column per day of the plan, both ends included: a plan from 1 to 3 March gives j
            // = 0, 1 and 2.
            for (int j = 0; j <= (plan.EndDate - plan.BeginDate).Days; j++)
            {
                for (int k = 0; k != gridView.RowsCount; ++k)
                {
                    GridBlock gridBlock = gridView.GetBlock(j, k);
                    if (gridBlock == null)
                        continue;

                    for (int i = 0; i != gridBlock.Phonograms.Count; ++i)
                    {
                        ReferenceSet<Phonogram>.ReferenceItem refItem = gridBlock.Phonograms[i];
                        if (refItem == null)
                            continue;

                        if ((int)refItem["version"] != MediaPlanBlockVersion.VERSION_FORMAL)
                            continue;

                        Phonogram spot = refItem.Value;
                        if (spot == null)
                            continue;

                        // Other plans' spots in the same blocks are ignored, so the counts belong
                        // to this plan only.
                        if (spot.MediaPlan.Id != plan.Id)
                            continue;

                        if (spot.DDB_ID == curSpot.DDB_ID)
                        {
                            res["exit_count"]++;
                            if (refItem["release_date"] != null)
                                res["exit_in_play_list"]++;
                            // The picker values were cut to whole dates above, so both ends of the
                            // chosen range are included.
                            if (BeginDate <= gridBlock.Date && EndDate >= gridBlock.Date)
                            {
                                res["exit_count_by_period"]++;
                                if (refItem["release_date"] != null)
                                    res["exit_in_play_list_by_period"]++;
                            }
                        }
                    }
                }
            }

            res["time_study"] = curSpot.Duration * res["exit_count"];
            res["time_study_by_period"] = curSpot.Duration * res["exit_count_by_period"];
            // These two keys are not in the initial set; the indexer adds them here, so the result
            // holds eight keys.
            res["time_study_by_list"] = curSpot.Duration * res["exit_in_play_list"];
            res["time_study_by_list_for_period"] = curSpot.Duration * res["exit_in_play_list_by_period"];

            return res;
        }

        /// <summary>
        /// Runs on the worker thread. A ThreadAbortException from Abort is raised again at the end
        /// of its catch, so DialogResult is not set after a cancel. Any other exception is reported
        /// and closes the dialog with Cancel, so no report is made.
        /// </summary>
        void CreateReportThread()
        {
            DialogResult result = DialogResult.OK;
            // Нужен для прерывания потока при нажатии кнопки "Отмена"
            try
            {
                // ReportData is only replaced on success. After an error it keeps its earlier
                // value, null on a first run.
                ReportData = CreateRecursiveNodeData();
            }
            catch (ThreadAbortException)
            {}
            catch (Exception exc)
            {
                // The error is sent through the host component rather than shown by this dialog.
                CurrentComponent.SendMessage(Dspot_Plugin.PluginMessageType.Error, Resources.Str_ReportCreateError + " " + exc.Message);
                result = DialogResult.Cancel;
            }
            // Setting DialogResult closes the modal dialog, so ShowDialog returns the result to the
            // caller, who reads GetTable after OK. It is set on the form's own thread.
            this.BeginInvoke((MethodInvoker)delegate { this.DialogResult = result; });
        }

        /// <summary>
        /// Invoke is synchronous, so the worker waits until the UI thread has applied the change. A
        /// null bar is ignored.
        /// </summary>
        void OnUpdateProgress(ProgressBar progress, int type_data, int data_value)
        {
            if (progress == null)
                return;

            if (progress.InvokeRequired)
            {
                OnUpdateProgressCallback callback = new OnUpdateProgressCallback(this.UpdateProgress);
                progress.Invoke(callback, new object[] { progress, type_data, data_value });
                return;
            }
            this.UpdateProgress(progress, type_data, data_value);
        }

        /// <summary>
        /// Must run on the form's thread; OnUpdateProgress makes sure of that.
        /// </summary>
        void UpdateProgress(ProgressBar progress, int type_data, int data_value)
        {
            switch (type_data)
            {
                case 0:
                    progress.Minimum = data_value;
                    break;

                case 1:
                    progress.Maximum = data_value;
                    break;

                case 2:
                    progress.Value = data_value;
                    break;
            }
        }

        /// <summary>
        /// Same marshalling as OnUpdateProgress, for label text. A null label is ignored.
        /// </summary>
        void OnUpdateLabel(Label label, string text)
        {
            if (label == null)
                return;

            if (label.InvokeRequired)
            {
                OnUpdateLabelCallback callback = new OnUpdateLabelCallback(this.UpdateLabel);
                label.Invoke(callback, new object[] { label, text });
                return;
            }
            this.UpdateLabel(label, text);
        }
        /// <summary>
        /// Must run on the form's thread; OnUpdateLabel makes sure of that.
        /// </summary>
        void UpdateLabel(Label label, string text)
        {
             label.Text = text;
        }

        void acceptButton_Click(object sender, EventArgs e)
        {
            // Stops any earlier run before starting a new one, so only one worker writes
            // ReportData at a time.
            if (ReportThread != null)
            {
                ReportThread.Abort();
                ReportThread = null;
            }
            
            DateTime BeginDate = beginDatePicker.Value.Date;
            DateTime EndDate = endDatePicker.Value.Date;

            // An end date before the begin date is rejected with the dialog left open. Equal dates
            // are allowed and give a one-day report.
            if (EndDate < BeginDate)
            {
                MessageBox.Show(Resources.Str_DatesPeriodIsIncorrect, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only OnFormLoad enables the button again, so each opening of the dialog starts at
            // most one run through this path.
            acceptButton.Enabled = false;

            ReportThread = new Thread(new ThreadStart(CreateReportThread));
            ReportThread.Priority = ThreadPriority.Normal;
            ReportThread.Start();
        }

        /// <summary>
        /// Aborting makes the worker skip its own DialogResult update, as described on
        /// CreateReportThread. The Cancel result is then set here, which closes the dialog without
        /// a report.
        /// </summary>
        void cancelBtn_Click(object sender, EventArgs e)
        {
            if (ReportThread != null)
            {
                ReportThread.Abort();
                ReportThread = null;
            }
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
