namespace MediaPlanner
{
    partial class MediaPlannerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.covenanteesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mediaPlansBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.trailersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.paymentsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mpStateTimer = new System.Windows.Forms.Timer(this.components);
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeDayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewingGridsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseControlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relocatingSpotsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCovenanteeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeCovenanteeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.removeCovenanteeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.covenanteesToolStrip = new System.Windows.Forms.ToolStrip();
            this.covenanteesGrid = new storm.controls.DataGridViewEx();
            this.covenanteeIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.covenanteeNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.covenanteeManagerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addMediaPlanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeMediaPlanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.removeMediaplanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyMediaplanButton = new System.Windows.Forms.ToolStripButton();
            this.moveMediaPlanButton = new System.Windows.Forms.ToolStripButton();
            this.mediaPlanReportBtn = new System.Windows.Forms.ToolStripButton();
            this.mediaPlanAirCertificateReportBtn = new System.Windows.Forms.ToolStripButton();
            this.clearFiltersBtn = new System.Windows.Forms.ToolStripButton();
            this.mediaPlansToolStrip = new System.Windows.Forms.ToolStrip();
            this.mediaplansGrid = new storm.controls.DataGridViewEx();
            this.mediaPlanIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaplanNameColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.dateBeginColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.dateEndColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.dateModificationColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.mediaPlanFrequencyColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.mediaPlanStatusColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.mediaPlanCostColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanBillsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanPaymentsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanBalanceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanPaymentWayColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanUserColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addTrailerBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.addTrailerMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addTrailerMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.addTrailerMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.editTrailerBtn = new System.Windows.Forms.ToolStripButton();
            this.deleteTrailerBtn = new System.Windows.Forms.ToolStripButton();
            this.playTrailerBtn = new System.Windows.Forms.ToolStripButton();
            this.unselectMediaplanBtn = new System.Windows.Forms.ToolStripButton();
            this.trailersToolStrip = new System.Windows.Forms.ToolStrip();
            this.trailersGrid = new storm.controls.DataGridViewEx();
            this.trailerNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerIdentifierColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerDurationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailerMediaPlanColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addAccountStrBtn = new System.Windows.Forms.ToolStripButton();
            this.changeAccountStrBtn = new System.Windows.Forms.ToolStripButton();
            this.removeAccountStrBtn = new System.Windows.Forms.ToolStripButton();
            this.accountsFilterStrBtn = new System.Windows.Forms.ToolStripButton();
            this.ReporttoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.accountsToolStrip = new System.Windows.Forms.ToolStrip();
            this.accountsGrid = new storm.controls.DataGridViewEx();
            this.accountIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountTotalColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountPaymentsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountOrganizationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountMediaPlanColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addPaymentStrBtn = new System.Windows.Forms.ToolStripButton();
            this.changePaymentStrBtn = new System.Windows.Forms.ToolStripButton();
            this.removePaymentStrBtn = new System.Windows.Forms.ToolStripButton();
            this.paymentFilterStrToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.paymentsToolStrip = new System.Windows.Forms.ToolStrip();
            this.paymentGrid = new storm.controls.DataGridViewEx();
            this.paymentIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentSumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentOrderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentAccountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.rightSplitContainer = new System.Windows.Forms.SplitContainer();
            this.detailsTabControl = new System.Windows.Forms.TabControl();
            this.trailersTabPage = new System.Windows.Forms.TabPage();
            this.accountsTabPage = new System.Windows.Forms.TabPage();
            this.paymentsTabPage = new System.Windows.Forms.TabPage();
            this.SuspendLayout();
            // mediaPlansBindingSource
            this.mediaPlansBindingSource.CurrentChanged += new System.EventHandler(this.mediaPlansBindingSource_CurrentChanged);
            // covenanteesBindingSource
            this.covenanteesBindingSource.CurrentChanged += new System.EventHandler(this.covenanteesBindingSource_CurrentChanged);
            // trailersBindingSource
            this.trailersBindingSource.CurrentChanged += new System.EventHandler(this.trailersBindingSource_CurrentChanged);
            // accountsBindingSource
            this.accountsBindingSource.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.accountsBindingSource_BindingComplete);
            this.accountsBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.accountsBindingSource_ListChanged);
            this.accountsBindingSource.PositionChanged += new System.EventHandler(this.accountsBindingSource_PositionChanged);
            // reportsToolStripMenuItem
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Text = "Reports";
            // serviceToolStripMenuItem
            this.serviceToolStripMenuItem.Name = "serviceToolStripMenuItem";
            this.serviceToolStripMenuItem.Text = "Service";
            // closeDayToolStripMenuItem
            this.closeDayToolStripMenuItem.Name = "closeDayToolStripMenuItem";
            this.closeDayToolStripMenuItem.Text = "Close day...";
            this.closeDayToolStripMenuItem.Click += new System.EventHandler(this.closeDayToolStripMenuItem_Click);
            // viewingGridsToolStripMenuItem
            this.viewingGridsToolStripMenuItem.Name = "viewingGridsToolStripMenuItem";
            this.viewingGridsToolStripMenuItem.Text = "Schedule grids...";
            this.viewingGridsToolStripMenuItem.Click += new System.EventHandler(this.viewingGridsToolStripMenuItem_Click);
            // releaseControlMenuItem
            this.releaseControlMenuItem.Name = "releaseControlMenuItem";
            this.releaseControlMenuItem.Text = "Release control...";
            this.releaseControlMenuItem.Click += new System.EventHandler(this.releaseControlMenuItem_Click);
            // relocatingSpotsMenuItem
            this.relocatingSpotsMenuItem.Name = "relocatingSpotsMenuItem";
            this.relocatingSpotsMenuItem.Text = "Arrange lost spots...";
            this.relocatingSpotsMenuItem.Click += new System.EventHandler(this.relocatingSpotsMenuItem_Click);
            // refreshToolStripMenuItem
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.serviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.closeDayToolStripMenuItem, this.viewingGridsToolStripMenuItem, this.releaseControlMenuItem, this.relocatingSpotsMenuItem, this.refreshToolStripMenuItem });
            // mainMenuStrip
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.reportsToolStripMenuItem, this.serviceToolStripMenuItem });
            this.mainMenuStrip.Name = "mainMenuStrip";
            // addCovenanteeToolStripButton
            this.addCovenanteeToolStripButton.Name = "addCovenanteeToolStripButton";
            this.addCovenanteeToolStripButton.Text = "Add";
            this.addCovenanteeToolStripButton.Click += new System.EventHandler(this.addCovenanteeToolStripButton_Click);
            // changeCovenanteeToolStripButton
            this.changeCovenanteeToolStripButton.Name = "changeCovenanteeToolStripButton";
            this.changeCovenanteeToolStripButton.Text = "Open";
            this.changeCovenanteeToolStripButton.Click += new System.EventHandler(this.changeCovenanteeToolStripButton_Click);
            // removeCovenanteeToolStripButton
            this.removeCovenanteeToolStripButton.Name = "removeCovenanteeToolStripButton";
            this.removeCovenanteeToolStripButton.Text = "Remove";
            this.removeCovenanteeToolStripButton.Click += new System.EventHandler(this.removeCovenanteeToolStripButton_Click);
            // covenanteesToolStrip
            this.covenanteesToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.covenanteesToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addCovenanteeToolStripButton, this.changeCovenanteeToolStripButton, this.removeCovenanteeToolStripButton });
            this.covenanteesToolStrip.Name = "covenanteesToolStrip";
            // covenanteeIdColumn
            this.covenanteeIdColumn.DataPropertyName = "id";
            this.covenanteeIdColumn.HeaderText = "Id";
            this.covenanteeIdColumn.Name = "covenanteeIdColumn";
            this.covenanteeIdColumn.ReadOnly = true;
            this.covenanteeIdColumn.Visible = false;
            // covenanteeNameColumn
            this.covenanteeNameColumn.DataPropertyName = "name";
            this.covenanteeNameColumn.HeaderText = "Covenantee";
            this.covenanteeNameColumn.Name = "covenanteeNameColumn";
            this.covenanteeNameColumn.ReadOnly = true;
            // covenanteeManagerColumn
            this.covenanteeManagerColumn.DataPropertyName = "userFullName";
            this.covenanteeManagerColumn.HeaderText = "Manager";
            this.covenanteeManagerColumn.Name = "covenanteeManagerColumn";
            this.covenanteeManagerColumn.ReadOnly = true;
            // addMediaPlanToolStripButton
            this.addMediaPlanToolStripButton.Name = "addMediaPlanToolStripButton";
            this.addMediaPlanToolStripButton.Text = "Add";
            this.addMediaPlanToolStripButton.Click += new System.EventHandler(this.addMediaPlanToolStripButton_Click);
            // changeMediaPlanToolStripButton
            this.changeMediaPlanToolStripButton.Name = "changeMediaPlanToolStripButton";
            this.changeMediaPlanToolStripButton.Text = "Open";
            this.changeMediaPlanToolStripButton.Click += new System.EventHandler(this.changeMediaPlanToolStripButton_Click);
            // removeMediaplanToolStripButton
            this.removeMediaplanToolStripButton.Name = "removeMediaplanToolStripButton";
            this.removeMediaplanToolStripButton.Text = "Remove";
            this.removeMediaplanToolStripButton.Click += new System.EventHandler(this.removeMediaplanToolStripButton_Click);
            // copyMediaplanButton
            this.copyMediaplanButton.Name = "copyMediaplanButton";
            this.copyMediaplanButton.Text = "Copy";
            this.copyMediaplanButton.Click += new System.EventHandler(this.copyMediaplanButton_Click);
            // moveMediaPlanButton
            this.moveMediaPlanButton.Name = "moveMediaPlanButton";
            this.moveMediaPlanButton.Text = "Move...";
            this.moveMediaPlanButton.Click += new System.EventHandler(this.moveMediaPlanButton_Click);
            // mediaPlanReportBtn
            this.mediaPlanReportBtn.Name = "mediaPlanReportBtn";
            this.mediaPlanReportBtn.Text = "Media plan report";
            this.mediaPlanReportBtn.Click += new System.EventHandler(this.mediaPlanReportBtn_Click);
            // mediaPlanAirCertificateReportBtn
            this.mediaPlanAirCertificateReportBtn.Name = "mediaPlanAirCertificateReportBtn";
            this.mediaPlanAirCertificateReportBtn.Text = "Air certificate";
            this.mediaPlanAirCertificateReportBtn.Click += new System.EventHandler(this.mediaPlanAirCertificateReportBtn_Click);
            // clearFiltersBtn
            this.clearFiltersBtn.Name = "clearFiltersBtn";
            this.clearFiltersBtn.Text = "Clear filters";
            this.clearFiltersBtn.Click += new System.EventHandler(this.clearFiltersBtn_Click);
            this.clearFiltersBtn.Visible = false;
            // mediaPlansToolStrip
            this.mediaPlansToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mediaPlansToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addMediaPlanToolStripButton, this.changeMediaPlanToolStripButton, this.removeMediaplanToolStripButton, this.copyMediaplanButton, this.moveMediaPlanButton, this.mediaPlanReportBtn, this.mediaPlanAirCertificateReportBtn, this.clearFiltersBtn });
            this.mediaPlansToolStrip.Name = "mediaPlansToolStrip";
            // mediaPlanIdColumn
            this.mediaPlanIdColumn.DataPropertyName = "id";
            this.mediaPlanIdColumn.HeaderText = "Id";
            this.mediaPlanIdColumn.Name = "mediaPlanIdColumn";
            this.mediaPlanIdColumn.ReadOnly = true;
            this.mediaPlanIdColumn.Visible = false;
            // mediaplanNameColumn
            this.mediaplanNameColumn.DataPropertyName = "name";
            this.mediaplanNameColumn.HeaderText = "Name";
            this.mediaplanNameColumn.Name = "mediaplanNameColumn";
            this.mediaplanNameColumn.ReadOnly = true;
            this.mediaplanNameColumn.FilterType = storm.controls.FilterType.Text;
            this.mediaplanNameColumn.FilterUsed += new System.EventHandler(this.column_FilterChanged);
            // dateBeginColumn
            this.dateBeginColumn.DataPropertyName = "begin_date";
            this.dateBeginColumn.HeaderText = "Begin";
            this.dateBeginColumn.Name = "dateBeginColumn";
            this.dateBeginColumn.ReadOnly = true;
            this.dateBeginColumn.DefaultCellStyle.Format = "d";
            this.dateBeginColumn.FilterType = storm.controls.FilterType.Text;
            this.dateBeginColumn.FilterUsed += new System.EventHandler(this.column_FilterChanged);
            // dateEndColumn
            this.dateEndColumn.DataPropertyName = "end_date";
            this.dateEndColumn.HeaderText = "End";
            this.dateEndColumn.Name = "dateEndColumn";
            this.dateEndColumn.ReadOnly = true;
            this.dateEndColumn.DefaultCellStyle.Format = "d";
            this.dateEndColumn.FilterType = storm.controls.FilterType.Text;
            this.dateEndColumn.FilterUsed += new System.EventHandler(this.column_FilterChanged);
            // dateModificationColumn
            this.dateModificationColumn.DataPropertyName = "modify_date";
            this.dateModificationColumn.HeaderText = "Modified";
            this.dateModificationColumn.Name = "dateModificationColumn";
            this.dateModificationColumn.ReadOnly = true;
            this.dateModificationColumn.FilterType = storm.controls.FilterType.Text;
            this.dateModificationColumn.FilterUsed += new System.EventHandler(this.column_FilterChanged);
            // mediaPlanFrequencyColumn
            this.mediaPlanFrequencyColumn.DataPropertyName = "sheduleName";
            this.mediaPlanFrequencyColumn.HeaderText = "Frequency";
            this.mediaPlanFrequencyColumn.Name = "mediaPlanFrequencyColumn";
            this.mediaPlanFrequencyColumn.ReadOnly = true;
            this.mediaPlanFrequencyColumn.FilterType = storm.controls.FilterType.Text;
            this.mediaPlanFrequencyColumn.FilterUsed += new System.EventHandler(this.column_FilterChanged);
            // mediaPlanStatusColumn
            this.mediaPlanStatusColumn.DataPropertyName = "status";
            this.mediaPlanStatusColumn.HeaderText = "Status";
            this.mediaPlanStatusColumn.Name = "mediaPlanStatusColumn";
            this.mediaPlanStatusColumn.ReadOnly = true;
            this.mediaPlanStatusColumn.FilterType = storm.controls.FilterType.Text;
            this.mediaPlanStatusColumn.FilterUsed += new System.EventHandler(this.column_FilterChanged);
            // mediaPlanCostColumn
            this.mediaPlanCostColumn.DataPropertyName = "cost";
            this.mediaPlanCostColumn.HeaderText = "Cost";
            this.mediaPlanCostColumn.Name = "mediaPlanCostColumn";
            this.mediaPlanCostColumn.ReadOnly = true;
            this.mediaPlanCostColumn.DefaultCellStyle.Format = "N2";
            // mediaPlanBillsColumn
            this.mediaPlanBillsColumn.DataPropertyName = "bills";
            this.mediaPlanBillsColumn.HeaderText = "Bills";
            this.mediaPlanBillsColumn.Name = "mediaPlanBillsColumn";
            this.mediaPlanBillsColumn.ReadOnly = true;
            // mediaPlanPaymentsColumn
            this.mediaPlanPaymentsColumn.DataPropertyName = "payments";
            this.mediaPlanPaymentsColumn.HeaderText = "Payments";
            this.mediaPlanPaymentsColumn.Name = "mediaPlanPaymentsColumn";
            this.mediaPlanPaymentsColumn.ReadOnly = true;
            this.mediaPlanPaymentsColumn.DefaultCellStyle.Format = "N2";
            // mediaPlanBalanceColumn
            this.mediaPlanBalanceColumn.DataPropertyName = "balance";
            this.mediaPlanBalanceColumn.HeaderText = "Balance";
            this.mediaPlanBalanceColumn.Name = "mediaPlanBalanceColumn";
            this.mediaPlanBalanceColumn.ReadOnly = true;
            this.mediaPlanBalanceColumn.DefaultCellStyle.Format = "N2";
            // mediaPlanPaymentWayColumn
            this.mediaPlanPaymentWayColumn.DataPropertyName = "payment_way";
            this.mediaPlanPaymentWayColumn.HeaderText = "Payment way";
            this.mediaPlanPaymentWayColumn.Name = "mediaPlanPaymentWayColumn";
            this.mediaPlanPaymentWayColumn.ReadOnly = true;
            // mediaPlanUserColumn
            this.mediaPlanUserColumn.DataPropertyName = "userName";
            this.mediaPlanUserColumn.HeaderText = "Manager";
            this.mediaPlanUserColumn.Name = "mediaPlanUserColumn";
            this.mediaPlanUserColumn.ReadOnly = true;
            // addTrailerBtn
            this.addTrailerBtn.Name = "addTrailerBtn";
            this.addTrailerBtn.Text = "Add";
            this.addTrailerBtn.Click += new System.EventHandler(this.addTrailerBtn_Click);
            // addTrailerMenuItem1
            this.addTrailerMenuItem1.Name = "addTrailerMenuItem1";
            this.addTrailerMenuItem1.Text = "Spot...";
            this.addTrailerMenuItem1.Click += new System.EventHandler(this.addTrailerMenuItem1_Click);
            // addTrailerMenuItem2
            this.addTrailerMenuItem2.Name = "addTrailerMenuItem2";
            this.addTrailerMenuItem2.Text = "Direct inclusion...";
            this.addTrailerMenuItem2.Click += new System.EventHandler(this.addTrailerMenuItem2_Click);
            // addTrailerMenuItem3
            this.addTrailerMenuItem3.Name = "addTrailerMenuItem3";
            this.addTrailerMenuItem3.Text = "Sponsoring...";
            this.addTrailerMenuItem3.Click += new System.EventHandler(this.addTrailerMenuItem3_Click);
            this.addTrailerBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addTrailerMenuItem1, this.addTrailerMenuItem2, this.addTrailerMenuItem3 });
            // editTrailerBtn
            this.editTrailerBtn.Name = "editTrailerBtn";
            this.editTrailerBtn.Text = "Edit";
            this.editTrailerBtn.Click += new System.EventHandler(this.editTrailerBtn_Click);
            // deleteTrailerBtn
            this.deleteTrailerBtn.Name = "deleteTrailerBtn";
            this.deleteTrailerBtn.Text = "Delete";
            this.deleteTrailerBtn.Click += new System.EventHandler(this.deleteTrailerBtn_Click);
            // playTrailerBtn
            this.playTrailerBtn.Name = "playTrailerBtn";
            this.playTrailerBtn.Text = "Play";
            this.playTrailerBtn.Click += new System.EventHandler(this.playTrailerBtn_Click);
            // unselectMediaplanBtn
            this.unselectMediaplanBtn.Name = "unselectMediaplanBtn";
            this.unselectMediaplanBtn.Text = "Selected plan only";
            this.unselectMediaplanBtn.Click += new System.EventHandler(this.unselectMediaplanBtn_Click);
            // trailersToolStrip
            this.trailersToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.trailersToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addTrailerBtn, this.editTrailerBtn, this.deleteTrailerBtn, this.playTrailerBtn, this.unselectMediaplanBtn });
            this.trailersToolStrip.Name = "trailersToolStrip";
            this.trailersToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.trailersToolStrip_ItemClicked);
            // trailerNumberColumn
            this.trailerNumberColumn.DataPropertyName = "";
            this.trailerNumberColumn.HeaderText = "No.";
            this.trailerNumberColumn.Name = "trailerNumberColumn";
            this.trailerNumberColumn.ReadOnly = true;
            // trailerIdentifierColumn
            this.trailerIdentifierColumn.DataPropertyName = "PlanIdentifier";
            this.trailerIdentifierColumn.HeaderText = "Id in plan";
            this.trailerIdentifierColumn.Name = "trailerIdentifierColumn";
            this.trailerIdentifierColumn.ReadOnly = true;
            // trailerTypeColumn
            this.trailerTypeColumn.DataPropertyName = "Type";
            this.trailerTypeColumn.HeaderText = "Type";
            this.trailerTypeColumn.Name = "trailerTypeColumn";
            this.trailerTypeColumn.ReadOnly = true;
            // trailerTextColumn
            this.trailerTextColumn.DataPropertyName = "Text";
            this.trailerTextColumn.HeaderText = "Phonogram";
            this.trailerTextColumn.Name = "trailerTextColumn";
            this.trailerTextColumn.ReadOnly = true;
            // trailerDurationColumn
            this.trailerDurationColumn.DataPropertyName = "Duration";
            this.trailerDurationColumn.HeaderText = "Duration";
            this.trailerDurationColumn.Name = "trailerDurationColumn";
            this.trailerDurationColumn.ReadOnly = true;
            // trailerMediaPlanColumn
            this.trailerMediaPlanColumn.DataPropertyName = "MediaPlanName";
            this.trailerMediaPlanColumn.HeaderText = "Media plan";
            this.trailerMediaPlanColumn.Name = "trailerMediaPlanColumn";
            this.trailerMediaPlanColumn.ReadOnly = true;
            // addAccountStrBtn
            this.addAccountStrBtn.Name = "addAccountStrBtn";
            this.addAccountStrBtn.Text = "Add";
            this.addAccountStrBtn.Click += new System.EventHandler(this.addAccountStrBtn_Click);
            // changeAccountStrBtn
            this.changeAccountStrBtn.Name = "changeAccountStrBtn";
            this.changeAccountStrBtn.Text = "Open";
            this.changeAccountStrBtn.Click += new System.EventHandler(this.changeBillButton_Click);
            // removeAccountStrBtn
            this.removeAccountStrBtn.Name = "removeAccountStrBtn";
            this.removeAccountStrBtn.Text = "Remove";
            this.removeAccountStrBtn.Click += new System.EventHandler(this.removeBillButton_Click);
            // accountsFilterStrBtn
            this.accountsFilterStrBtn.Name = "accountsFilterStrBtn";
            this.accountsFilterStrBtn.Text = "Selected plan only";
            this.accountsFilterStrBtn.Click += new System.EventHandler(this.accountsFilterStrBtn_Click);
            // ReporttoolStripButton
            this.ReporttoolStripButton.Name = "ReporttoolStripButton";
            this.ReporttoolStripButton.Text = "Request on account";
            this.ReporttoolStripButton.Click += new System.EventHandler(this.ReporttoolStripButton_Click);
            // accountsToolStrip
            this.accountsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.accountsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addAccountStrBtn, this.changeAccountStrBtn, this.removeAccountStrBtn, this.accountsFilterStrBtn, this.ReporttoolStripButton });
            this.accountsToolStrip.Name = "accountsToolStrip";
            // accountIdColumn
            this.accountIdColumn.DataPropertyName = "id";
            this.accountIdColumn.HeaderText = "Id";
            this.accountIdColumn.Name = "accountIdColumn";
            this.accountIdColumn.ReadOnly = true;
            this.accountIdColumn.Visible = false;
            // accountNumberColumn
            this.accountNumberColumn.DataPropertyName = "number";
            this.accountNumberColumn.HeaderText = "Number";
            this.accountNumberColumn.Name = "accountNumberColumn";
            this.accountNumberColumn.ReadOnly = true;
            // accountDateColumn
            this.accountDateColumn.DataPropertyName = "date";
            this.accountDateColumn.HeaderText = "Date";
            this.accountDateColumn.Name = "accountDateColumn";
            this.accountDateColumn.ReadOnly = true;
            this.accountDateColumn.DefaultCellStyle.Format = "d";
            // accountTotalColumn
            this.accountTotalColumn.DataPropertyName = "Total";
            this.accountTotalColumn.HeaderText = "Total";
            this.accountTotalColumn.Name = "accountTotalColumn";
            this.accountTotalColumn.ReadOnly = true;
            this.accountTotalColumn.DefaultCellStyle.Format = "N2";
            // accountPaymentsColumn
            this.accountPaymentsColumn.DataPropertyName = "PaymentsSum";
            this.accountPaymentsColumn.HeaderText = "Paid";
            this.accountPaymentsColumn.Name = "accountPaymentsColumn";
            this.accountPaymentsColumn.ReadOnly = true;
            this.accountPaymentsColumn.DefaultCellStyle.Format = "N2";
            // accountOrganizationColumn
            this.accountOrganizationColumn.DataPropertyName = "organizationName";
            this.accountOrganizationColumn.HeaderText = "Organization";
            this.accountOrganizationColumn.Name = "accountOrganizationColumn";
            this.accountOrganizationColumn.ReadOnly = true;
            // accountMediaPlanColumn
            this.accountMediaPlanColumn.DataPropertyName = "mediaplanName";
            this.accountMediaPlanColumn.HeaderText = "Media plan";
            this.accountMediaPlanColumn.Name = "accountMediaPlanColumn";
            this.accountMediaPlanColumn.ReadOnly = true;
            // addPaymentStrBtn
            this.addPaymentStrBtn.Name = "addPaymentStrBtn";
            this.addPaymentStrBtn.Text = "Add";
            this.addPaymentStrBtn.Click += new System.EventHandler(this.addPaymentBtn_Click);
            // changePaymentStrBtn
            this.changePaymentStrBtn.Name = "changePaymentStrBtn";
            this.changePaymentStrBtn.Text = "Open";
            this.changePaymentStrBtn.Click += new System.EventHandler(this.changePaymentBtn_Click);
            // removePaymentStrBtn
            this.removePaymentStrBtn.Name = "removePaymentStrBtn";
            this.removePaymentStrBtn.Text = "Remove";
            this.removePaymentStrBtn.Click += new System.EventHandler(this.removePaymentBtn_Click);
            // paymentFilterStrToolStripBtn
            this.paymentFilterStrToolStripBtn.Name = "paymentFilterStrToolStripBtn";
            this.paymentFilterStrToolStripBtn.Text = "Selected account only";
            this.paymentFilterStrToolStripBtn.Click += new System.EventHandler(this.filterBtn_Click);
            // paymentsToolStrip
            this.paymentsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.paymentsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.addPaymentStrBtn, this.changePaymentStrBtn, this.removePaymentStrBtn, this.paymentFilterStrToolStripBtn });
            this.paymentsToolStrip.Name = "paymentsToolStrip";
            // paymentIdColumn
            this.paymentIdColumn.DataPropertyName = "id";
            this.paymentIdColumn.HeaderText = "Id";
            this.paymentIdColumn.Name = "paymentIdColumn";
            this.paymentIdColumn.ReadOnly = true;
            this.paymentIdColumn.Visible = false;
            // paymentDateColumn
            this.paymentDateColumn.DataPropertyName = "payment_date";
            this.paymentDateColumn.HeaderText = "Date";
            this.paymentDateColumn.Name = "paymentDateColumn";
            this.paymentDateColumn.ReadOnly = true;
            this.paymentDateColumn.DefaultCellStyle.Format = "d";
            // paymentSumColumn
            this.paymentSumColumn.DataPropertyName = "price";
            this.paymentSumColumn.HeaderText = "Sum";
            this.paymentSumColumn.Name = "paymentSumColumn";
            this.paymentSumColumn.ReadOnly = true;
            this.paymentSumColumn.DefaultCellStyle.Format = "N2";
            // paymentOrderColumn
            this.paymentOrderColumn.DataPropertyName = "order_number";
            this.paymentOrderColumn.HeaderText = "Order";
            this.paymentOrderColumn.Name = "paymentOrderColumn";
            this.paymentOrderColumn.ReadOnly = true;
            // paymentAccountColumn
            this.paymentAccountColumn.DataPropertyName = "account_number";
            this.paymentAccountColumn.HeaderText = "Account";
            this.paymentAccountColumn.Name = "paymentAccountColumn";
            this.paymentAccountColumn.ReadOnly = true;
            // covenanteesGrid
            this.covenanteesGrid.AllowUserToAddRows = false;
            this.covenanteesGrid.AllowUserToDeleteRows = false;
            this.covenanteesGrid.AutoGenerateColumns = false;
            this.covenanteesGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.covenanteesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.covenanteeIdColumn, this.covenanteeNameColumn, this.covenanteeManagerColumn });
            this.covenanteesGrid.DataSource = this.covenanteesBindingSource;
            this.covenanteesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.covenanteesGrid.MultiSelect = false;
            this.covenanteesGrid.Name = "covenanteesGrid";
            this.covenanteesGrid.ReadOnly = true;
            this.covenanteesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.covenanteesGrid.RowHeadersVisible = false;
            this.covenanteesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.covenanteesGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.covenanteesGrid_KeyDown);
            this.covenanteesGrid.DoubleClick += new System.EventHandler(this.covenanteesGrid_DoubleClick);
            this.covenanteesGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.covenanteesGrid_CellDoubleClick);
            // mediaplansGrid
            this.mediaplansGrid.AllowUserToAddRows = false;
            this.mediaplansGrid.AllowUserToDeleteRows = false;
            this.mediaplansGrid.AutoGenerateColumns = false;
            this.mediaplansGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mediaplansGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.mediaPlanIdColumn, this.mediaplanNameColumn, this.dateBeginColumn, this.dateEndColumn, this.dateModificationColumn, this.mediaPlanFrequencyColumn, this.mediaPlanStatusColumn, this.mediaPlanCostColumn, this.mediaPlanBillsColumn, this.mediaPlanPaymentsColumn, this.mediaPlanBalanceColumn, this.mediaPlanPaymentWayColumn, this.mediaPlanUserColumn });
            this.mediaplansGrid.DataSource = this.mediaPlansBindingSource;
            this.mediaplansGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mediaplansGrid.MultiSelect = false;
            this.mediaplansGrid.Name = "mediaplansGrid";
            this.mediaplansGrid.ReadOnly = true;
            this.mediaplansGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.mediaplansGrid.RowHeadersVisible = false;
            this.mediaplansGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mediaplansGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mediaplansGrid_KeyDown);
            this.mediaplansGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.mediaplansGrid_KeyUp);
            this.mediaplansGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mediaplansGrid_KeyPress);
            this.mediaplansGrid.DoubleClick += new System.EventHandler(this.mediaplansGrid_DoubleClick);
            this.mediaplansGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mediaplansGrid_CellDoubleClick);
            this.mediaplansGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mediaplansGrid_CellContentClick);
            this.mediaplansGrid.SelectionChanged += new System.EventHandler(this.mediaplansGrid_SelectionChanged);
            // trailersGrid
            this.trailersGrid.AllowUserToAddRows = false;
            this.trailersGrid.AllowUserToDeleteRows = false;
            this.trailersGrid.AutoGenerateColumns = false;
            this.trailersGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.trailersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.trailerNumberColumn, this.trailerIdentifierColumn, this.trailerTypeColumn, this.trailerTextColumn, this.trailerDurationColumn, this.trailerMediaPlanColumn });
            this.trailersGrid.DataSource = this.trailersBindingSource;
            this.trailersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trailersGrid.MultiSelect = false;
            this.trailersGrid.Name = "trailersGrid";
            this.trailersGrid.ReadOnly = true;
            this.trailersGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.trailersGrid.RowHeadersVisible = false;
            this.trailersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.trailersGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trailersGrid_KeyDown);
            this.trailersGrid.DoubleClick += new System.EventHandler(this.trailersGrid_DoubleClick);
            this.trailersGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.trailersGrid_CellClick);
            this.trailersGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.trailersGrid_CellDoubleClick);
            this.trailersGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.trailersGrid_CellFormatting);
            // accountsGrid
            this.accountsGrid.AllowUserToAddRows = false;
            this.accountsGrid.AllowUserToDeleteRows = false;
            this.accountsGrid.AutoGenerateColumns = false;
            this.accountsGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.accountsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.accountIdColumn, this.accountNumberColumn, this.accountDateColumn, this.accountTotalColumn, this.accountPaymentsColumn, this.accountOrganizationColumn, this.accountMediaPlanColumn });
            this.accountsGrid.DataSource = this.accountsBindingSource;
            this.accountsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountsGrid.MultiSelect = false;
            this.accountsGrid.Name = "accountsGrid";
            this.accountsGrid.ReadOnly = true;
            this.accountsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.accountsGrid.RowHeadersVisible = false;
            this.accountsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.accountsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.accountsGrid_KeyDown);
            this.accountsGrid.DoubleClick += new System.EventHandler(this.accountsGrid_DoubleClick);
            this.accountsGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.accountsGrid_CellDoubleClick);
            this.accountsGrid.SelectionChanged += new System.EventHandler(this.accountsGrid_SelectionChanged);
            this.accountsGrid.Sorted += new System.EventHandler(this.accountsGrid_Sorted);
            // paymentGrid
            this.paymentGrid.AllowUserToAddRows = false;
            this.paymentGrid.AllowUserToDeleteRows = false;
            this.paymentGrid.AutoGenerateColumns = false;
            this.paymentGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.paymentGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.paymentIdColumn, this.paymentDateColumn, this.paymentSumColumn, this.paymentOrderColumn, this.paymentAccountColumn });
            this.paymentGrid.DataSource = this.paymentsBindingSource;
            this.paymentGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paymentGrid.MultiSelect = false;
            this.paymentGrid.Name = "paymentGrid";
            this.paymentGrid.ReadOnly = true;
            this.paymentGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.paymentGrid.RowHeadersVisible = false;
            this.paymentGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.paymentGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.paymentGrid_KeyDown);
            this.paymentGrid.DoubleClick += new System.EventHandler(this.paymentGrid_DoubleClick);
            this.paymentGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.paymentGrid_CellDoubleClick);
            this.paymentGrid.SelectionChanged += new System.EventHandler(this.paymentGrid_SelectionChanged);
            // mainSplitContainer
            this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainer.Name = "mainSplitContainer";
            this.mainSplitContainer.Panel1.Controls.Add(this.covenanteesGrid);
            this.mainSplitContainer.Panel1.Controls.Add(this.covenanteesToolStrip);
            this.mainSplitContainer.Panel2.Controls.Add(this.rightSplitContainer);
            this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainSplitContainer.Size = new System.Drawing.Size(1000, 676);
            this.mainSplitContainer.SplitterDistance = 300;
            // rightSplitContainer
            this.rightSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightSplitContainer.Name = "rightSplitContainer";
            this.rightSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.rightSplitContainer.Panel1.Controls.Add(this.mediaplansGrid);
            this.rightSplitContainer.Panel1.Controls.Add(this.mediaPlansToolStrip);
            this.rightSplitContainer.Panel2.Controls.Add(this.detailsTabControl);
            this.rightSplitContainer.Size = new System.Drawing.Size(696, 676);
            this.rightSplitContainer.SplitterDistance = 330;
            // detailsTabControl
            this.detailsTabControl.Controls.AddRange(new System.Windows.Forms.Control[] { this.trailersTabPage, this.accountsTabPage, this.paymentsTabPage });
            this.detailsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsTabControl.Name = "detailsTabControl";
            // trailersTabPage
            this.trailersTabPage.Controls.Add(this.trailersGrid);
            this.trailersTabPage.Controls.Add(this.trailersToolStrip);
            this.trailersTabPage.Name = "trailersTabPage";
            this.trailersTabPage.Text = "Phonograms";
            // accountsTabPage
            this.accountsTabPage.Controls.Add(this.accountsGrid);
            this.accountsTabPage.Controls.Add(this.accountsToolStrip);
            this.accountsTabPage.Name = "accountsTabPage";
            this.accountsTabPage.Text = "Accounts";
            // paymentsTabPage
            this.paymentsTabPage.Controls.Add(this.paymentGrid);
            this.paymentsTabPage.Controls.Add(this.paymentsToolStrip);
            this.paymentsTabPage.Name = "paymentsTabPage";
            this.paymentsTabPage.Text = "Payments";
            // MediaPlannerControl
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.mainMenuStrip);
            this.Name = "MediaPlannerControl";
            this.Size = new System.Drawing.Size(1000, 700);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource covenanteesBindingSource;
        private System.Windows.Forms.BindingSource mediaPlansBindingSource;
        private System.Windows.Forms.BindingSource trailersBindingSource;
        private System.Windows.Forms.BindingSource accountsBindingSource;
        private System.Windows.Forms.BindingSource paymentsBindingSource;
        private System.Windows.Forms.Timer mpStateTimer;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeDayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewingGridsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem releaseControlMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relocatingSpotsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton addCovenanteeToolStripButton;
        private System.Windows.Forms.ToolStripButton changeCovenanteeToolStripButton;
        private System.Windows.Forms.ToolStripButton removeCovenanteeToolStripButton;
        private System.Windows.Forms.ToolStrip covenanteesToolStrip;
        private storm.controls.DataGridViewEx covenanteesGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn covenanteeIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn covenanteeNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn covenanteeManagerColumn;
        private System.Windows.Forms.ToolStripButton addMediaPlanToolStripButton;
        private System.Windows.Forms.ToolStripButton changeMediaPlanToolStripButton;
        private System.Windows.Forms.ToolStripButton removeMediaplanToolStripButton;
        private System.Windows.Forms.ToolStripButton copyMediaplanButton;
        private System.Windows.Forms.ToolStripButton moveMediaPlanButton;
        private System.Windows.Forms.ToolStripButton mediaPlanReportBtn;
        private System.Windows.Forms.ToolStripButton mediaPlanAirCertificateReportBtn;
        private System.Windows.Forms.ToolStripButton clearFiltersBtn;
        private System.Windows.Forms.ToolStrip mediaPlansToolStrip;
        private storm.controls.DataGridViewEx mediaplansGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanIdColumn;
        private storm.controls.DataGridViewTextBoxColumnEx mediaplanNameColumn;
        private storm.controls.DataGridViewTextBoxColumnEx dateBeginColumn;
        private storm.controls.DataGridViewTextBoxColumnEx dateEndColumn;
        private storm.controls.DataGridViewTextBoxColumnEx dateModificationColumn;
        private storm.controls.DataGridViewTextBoxColumnEx mediaPlanFrequencyColumn;
        private storm.controls.DataGridViewTextBoxColumnEx mediaPlanStatusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanCostColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanBillsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanPaymentsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanBalanceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanPaymentWayColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanUserColumn;
        private System.Windows.Forms.ToolStripDropDownButton addTrailerBtn;
        private System.Windows.Forms.ToolStripMenuItem addTrailerMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addTrailerMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem addTrailerMenuItem3;
        private System.Windows.Forms.ToolStripButton editTrailerBtn;
        private System.Windows.Forms.ToolStripButton deleteTrailerBtn;
        private System.Windows.Forms.ToolStripButton playTrailerBtn;
        private System.Windows.Forms.ToolStripButton unselectMediaplanBtn;
        private System.Windows.Forms.ToolStrip trailersToolStrip;
        private storm.controls.DataGridViewEx trailersGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerIdentifierColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerTextColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerDurationColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailerMediaPlanColumn;
        private System.Windows.Forms.ToolStripButton addAccountStrBtn;
        private System.Windows.Forms.ToolStripButton changeAccountStrBtn;
        private System.Windows.Forms.ToolStripButton removeAccountStrBtn;
        private System.Windows.Forms.ToolStripButton accountsFilterStrBtn;
        private System.Windows.Forms.ToolStripButton ReporttoolStripButton;
        private System.Windows.Forms.ToolStrip accountsToolStrip;
        private storm.controls.DataGridViewEx accountsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountDateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountTotalColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountPaymentsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountOrganizationColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountMediaPlanColumn;
        private System.Windows.Forms.ToolStripButton addPaymentStrBtn;
        private System.Windows.Forms.ToolStripButton changePaymentStrBtn;
        private System.Windows.Forms.ToolStripButton removePaymentStrBtn;
        private System.Windows.Forms.ToolStripButton paymentFilterStrToolStripBtn;
        private System.Windows.Forms.ToolStrip paymentsToolStrip;
        private storm.controls.DataGridViewEx paymentGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn paymentIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paymentDateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paymentSumColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paymentOrderColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn paymentAccountColumn;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.SplitContainer rightSplitContainer;
        private System.Windows.Forms.TabControl detailsTabControl;
        private System.Windows.Forms.TabPage trailersTabPage;
        private System.Windows.Forms.TabPage accountsTabPage;
        private System.Windows.Forms.TabPage paymentsTabPage;
    }
}
