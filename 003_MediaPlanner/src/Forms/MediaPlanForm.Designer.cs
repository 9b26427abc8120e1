namespace MediaPlanner.Forms
{
    public partial class MediaPlanForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPlanForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.planningGrid = new storm.controls.planningGrid.PlanningGrid();
            this.conflicts = new System.Windows.Forms.ListBox();
            this.selectionDetailsPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.nextCellDetails = new MediaPlanner.Forms.MediaPlanCellDetailsControl();
            this.currentCellDetails = new MediaPlanner.Forms.MediaPlanCellDetailsControl();
            this.previousCellDetails = new MediaPlanner.Forms.MediaPlanCellDetailsControl();
            this.detailsScrollBar = new System.Windows.Forms.VScrollBar();
            this.selectionDetailsToolStrip = new System.Windows.Forms.ToolStrip();
            this.selectionDetailsLabel = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.SelectedTariffScaleName = new System.Windows.Forms.Label();
            this.discountsGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bonusReleasesCostTextBox = new System.Windows.Forms.TextBox();
            this.paymentWay = new System.Windows.Forms.ComboBox();
            this.bonusReleasesCostLabel = new System.Windows.Forms.Label();
            this.bonusReleasesCountTextBox = new System.Windows.Forms.TextBox();
            this.bonusReleasesCountLabel = new System.Windows.Forms.Label();
            this.totalPhonogramsTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.totalCostWithoutDiscoutsTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.costTextBox = new System.Windows.Forms.TextBox();
            this.currencyCheckBox = new System.Windows.Forms.CheckBox();
            this.costLabel = new System.Windows.Forms.Label();
            this.discountsGrid = new System.Windows.Forms.DataGridView();
            this.discountSelectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.discountNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountsToolStrip = new System.Windows.Forms.ToolStrip();
            this.counterpartyToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.editDiscountsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.label7 = new System.Windows.Forms.Label();
            this.bonusCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.placementMethods = new System.Windows.Forms.ComboBox();
            this.trailersGrid = new storm.controls.DataGridViewEx();
            this.trailersToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.removeTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.changeTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.addTrailerBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.addTrailerMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addTrailerMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.addTrailerMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.playTrailerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.trailerNumberColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.PlanIdentifier = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trailersDbId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CovenanteeColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.trailerTypeColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.trailerTextColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.trailerLengthColumn = new storm.controls.DataGridViewTextBoxColumnEx();
            this.mediaPlanColum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.externalPhsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaPlanNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridContextMenu1 = new GridContextMenu();
            this.trailersSource = new System.Windows.Forms.BindingSource(this.components);
            this.mediaplanNameTextBox = new System.Windows.Forms.TextBox();
            this.mediaplanNameLabel = new System.Windows.Forms.Label();
            this.changePeriodButton = new System.Windows.Forms.Button();
            this.endPeriodPicker = new System.Windows.Forms.DateTimePicker();
            this.endPeriodLabel = new System.Windows.Forms.Label();
            this.schedulesComboBox = new System.Windows.Forms.ComboBox();
            this.frequencyLabel = new System.Windows.Forms.Label();
            this.beginPeriodLabel = new System.Windows.Forms.Label();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressControl = new storm.controls.ProgressControl();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.beginPeriodPicker = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.covenanteeName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.showVersions = new System.Windows.Forms.ComboBox();
            this.versionSelectionPanel = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.advertisingBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.newsBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.showBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.musicBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.untypedBlocksBtn = new System.Windows.Forms.ToolStripButton();
            this.onlyFilledRowsBtn = new System.Windows.Forms.ToolStripButton();
            this.onlyFilledColumnsBtn = new System.Windows.Forms.ToolStripButton();
            this.showAirButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.freeSecondsRadioButton = new System.Windows.Forms.RadioButton();
            this.occupiedSecondsRadioButton = new System.Windows.Forms.RadioButton();
            this.occupationCalcCheckBox = new System.Windows.Forms.RadioButton();
            this.menuButton = new System.Windows.Forms.Button();
            this.mainMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mediaPlanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveMediaPlanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeTariffScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangePhonogramsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaPlanReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.airCertificateReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseControlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.freeStateRadioButton = new System.Windows.Forms.RadioButton();
            this.dataGridViewColumnSelector1 = new DataGridViewColumnSelector();
            this.applyButton = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.selectionDetailsPanel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.selectionDetailsToolStrip.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.discountsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.discountsGrid)).BeginInit();
            this.discountsToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trailersGrid)).BeginInit();
            this.trailersToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trailersSource)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.versionSelectionPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer4);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.selectionDetailsPanel);
            // 
            // splitContainer4
            // 
            resources.ApplyResources(this.splitContainer4, "splitContainer4");
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.planningGrid);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.conflicts);
            // 
            // planningGrid
            // 
            this.planningGrid.AllowDrop = true;
            this.planningGrid.ClosedDayCellColor = System.Drawing.Color.Transparent;
            this.planningGrid.CommaColor = System.Drawing.Color.Transparent;
            this.planningGrid.ConflictColor = System.Drawing.Color.Transparent;
            this.planningGrid.DisabledCellColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.planningGrid, "planningGrid");
            this.planningGrid.EmptyCellColor = System.Drawing.Color.Transparent;
            this.planningGrid.FullCellColor = System.Drawing.Color.Transparent;
            this.planningGrid.FullCellOutlineColor = System.Drawing.Color.Transparent;
            this.planningGrid.MediaPlan = null;
            this.planningGrid.Name = "planningGrid";
            this.planningGrid.PartialCellColor = System.Drawing.Color.Transparent;
            this.planningGrid.ReadOnly = false;
            this.planningGrid.TrailerIndex = 0;
            this.planningGrid.WeekendCellColor = System.Drawing.Color.Transparent;
            this.planningGrid.ShowingContextMenu += new System.EventHandler(this.planningGrid_ShowingContextMenu);
            this.planningGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.planningGrid_KeyUp);
            this.planningGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.planningGrid_KeyPress);
            this.planningGrid.ShowingSpotContextMenu += new System.EventHandler(this.planningGrid_ShowingSpotContextMenu);
            this.planningGrid.PerformingClickAction += new System.EventHandler<storm.controls.planningGrid.ClickActionEventArgs>(this.planningGrid_PerformingClickAction);
            this.planningGrid.ActiveCellChanged += new System.EventHandler(this.planningGrid_ActiveCellChanged);
            this.planningGrid.PerformingMouseAction += new System.EventHandler<storm.controls.planningGrid.MouseActionEventArgs>(this.planningGrid_PerformingMouseAction);
            this.planningGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.planningGrid_KeyDown);
            // 
            // conflicts
            // 
            this.conflicts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.conflicts, "conflicts");
            this.conflicts.FormattingEnabled = true;
            this.conflicts.Items.AddRange(new object[] {
            resources.GetString("conflicts.Items")});
            this.conflicts.Name = "conflicts";
            // 
            // selectionDetailsPanel
            // 
            this.selectionDetailsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.selectionDetailsPanel.Controls.Add(this.tableLayoutPanel);
            this.selectionDetailsPanel.Controls.Add(this.detailsScrollBar);
            this.selectionDetailsPanel.Controls.Add(this.selectionDetailsToolStrip);
            resources.ApplyResources(this.selectionDetailsPanel, "selectionDetailsPanel");
            this.selectionDetailsPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.selectionDetailsPanel.Name = "selectionDetailsPanel";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.nextCellDetails, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.currentCellDetails, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.previousCellDetails, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // nextCellDetails
            // 
            resources.ApplyResources(this.nextCellDetails, "nextCellDetails");
            this.nextCellDetails.Name = "nextCellDetails";
            this.nextCellDetails.OpenMediaPlanDelegate = null;
            this.nextCellDetails.ShowAir = false;
            this.nextCellDetails.ShowBlockOccupation = true;
            this.nextCellDetails.SyncControls = null;
            this.nextCellDetails.ViewOnly = false;
            this.nextCellDetails.AddTrailer += new System.EventHandler(this.CellDetailsControl_AddTrailer);
            // 
            // currentCellDetails
            // 
            resources.ApplyResources(this.currentCellDetails, "currentCellDetails");
            this.currentCellDetails.Name = "currentCellDetails";
            this.currentCellDetails.OpenMediaPlanDelegate = null;
            this.currentCellDetails.ShowAir = false;
            this.currentCellDetails.ShowBlockOccupation = true;
            this.currentCellDetails.SyncControls = null;
            this.currentCellDetails.ViewOnly = false;
            this.currentCellDetails.AddTrailer += new System.EventHandler(this.CellDetailsControl_AddTrailer);
            // 
            // previousCellDetails
            // 
            resources.ApplyResources(this.previousCellDetails, "previousCellDetails");
            this.previousCellDetails.Name = "previousCellDetails";
            this.previousCellDetails.OpenMediaPlanDelegate = null;
            this.previousCellDetails.ShowAir = false;
            this.previousCellDetails.ShowBlockOccupation = true;
            this.previousCellDetails.SyncControls = null;
            this.previousCellDetails.ViewOnly = false;
            this.previousCellDetails.AddTrailer += new System.EventHandler(this.CellDetailsControl_AddTrailer);
            // 
            // detailsScrollBar
            // 
            resources.ApplyResources(this.detailsScrollBar, "detailsScrollBar");
            this.detailsScrollBar.LargeChange = 3;
            this.detailsScrollBar.Name = "detailsScrollBar";
            this.detailsScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.detailsScrollBar_Scroll);
            // 
            // selectionDetailsToolStrip
            // 
            this.selectionDetailsToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.selectionDetailsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.selectionDetailsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectionDetailsLabel});
            resources.ApplyResources(this.selectionDetailsToolStrip, "selectionDetailsToolStrip");
            this.selectionDetailsToolStrip.Name = "selectionDetailsToolStrip";
            this.selectionDetailsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // selectionDetailsLabel
            // 
            this.selectionDetailsLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.selectionDetailsLabel, "selectionDetailsLabel");
            this.selectionDetailsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.selectionDetailsLabel.Name = "selectionDetailsLabel";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.SelectedTariffScaleName);
            this.splitContainer3.Panel1.Controls.Add(this.discountsGroupBox);
            this.splitContainer3.Panel1.Controls.Add(this.label7);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.bonusCheckBox);
            this.splitContainer3.Panel2.Controls.Add(this.label2);
            this.splitContainer3.Panel2.Controls.Add(this.placementMethods);
            this.splitContainer3.Panel2.Controls.Add(this.trailersGrid);
            this.splitContainer3.Panel2.Controls.Add(this.trailersToolStrip);
            // 
            // SelectedTariffScaleName
            // 
            resources.ApplyResources(this.SelectedTariffScaleName, "SelectedTariffScaleName");
            this.SelectedTariffScaleName.Name = "SelectedTariffScaleName";
            // 
            // discountsGroupBox
            // 
            resources.ApplyResources(this.discountsGroupBox, "discountsGroupBox");
            this.discountsGroupBox.Controls.Add(this.label1);
            this.discountsGroupBox.Controls.Add(this.bonusReleasesCostTextBox);
            this.discountsGroupBox.Controls.Add(this.paymentWay);
            this.discountsGroupBox.Controls.Add(this.bonusReleasesCostLabel);
            this.discountsGroupBox.Controls.Add(this.bonusReleasesCountTextBox);
            this.discountsGroupBox.Controls.Add(this.bonusReleasesCountLabel);
            this.discountsGroupBox.Controls.Add(this.totalPhonogramsTextBox);
            this.discountsGroupBox.Controls.Add(this.label6);
            this.discountsGroupBox.Controls.Add(this.totalCostWithoutDiscoutsTextBox);
            this.discountsGroupBox.Controls.Add(this.label5);
            this.discountsGroupBox.Controls.Add(this.costTextBox);
            this.discountsGroupBox.Controls.Add(this.currencyCheckBox);
            this.discountsGroupBox.Controls.Add(this.costLabel);
            this.discountsGroupBox.Controls.Add(this.discountsGrid);
            this.discountsGroupBox.Controls.Add(this.discountsToolStrip);
            this.discountsGroupBox.Name = "discountsGroupBox";
            this.discountsGroupBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // bonusReleasesCostTextBox
            // 
            resources.ApplyResources(this.bonusReleasesCostTextBox, "bonusReleasesCostTextBox");
            this.bonusReleasesCostTextBox.Name = "bonusReleasesCostTextBox";
            this.bonusReleasesCostTextBox.ReadOnly = true;
            // 
            // paymentWay
            // 
            resources.ApplyResources(this.paymentWay, "paymentWay");
            this.paymentWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paymentWay.FormattingEnabled = true;
            this.paymentWay.Name = "paymentWay";
            this.paymentWay.SelectedIndexChanged += new System.EventHandler(this.paymentWay_IndexChanged);
            // 
            // bonusReleasesCostLabel
            // 
            resources.ApplyResources(this.bonusReleasesCostLabel, "bonusReleasesCostLabel");
            this.bonusReleasesCostLabel.Name = "bonusReleasesCostLabel";
            // 
            // bonusReleasesCountTextBox
            // 
            resources.ApplyResources(this.bonusReleasesCountTextBox, "bonusReleasesCountTextBox");
            this.bonusReleasesCountTextBox.Name = "bonusReleasesCountTextBox";
            this.bonusReleasesCountTextBox.ReadOnly = true;
            // 
            // bonusReleasesCountLabel
            // 
            resources.ApplyResources(this.bonusReleasesCountLabel, "bonusReleasesCountLabel");
            this.bonusReleasesCountLabel.Name = "bonusReleasesCountLabel";
            // 
            // totalPhonogramsTextBox
            // 
            resources.ApplyResources(this.totalPhonogramsTextBox, "totalPhonogramsTextBox");
            this.totalPhonogramsTextBox.Name = "totalPhonogramsTextBox";
            this.totalPhonogramsTextBox.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // totalCostWithoutDiscoutsTextBox
            // 
            resources.ApplyResources(this.totalCostWithoutDiscoutsTextBox, "totalCostWithoutDiscoutsTextBox");
            this.totalCostWithoutDiscoutsTextBox.Name = "totalCostWithoutDiscoutsTextBox";
            this.totalCostWithoutDiscoutsTextBox.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // costTextBox
            // 
            resources.ApplyResources(this.costTextBox, "costTextBox");
            this.costTextBox.Name = "costTextBox";
            this.costTextBox.ReadOnly = true;
            // 
            // currencyCheckBox
            // 
            resources.ApplyResources(this.currencyCheckBox, "currencyCheckBox");
            this.currencyCheckBox.Name = "currencyCheckBox";
            this.currencyCheckBox.UseVisualStyleBackColor = true;
            this.currencyCheckBox.CheckedChanged += new System.EventHandler(this.currencyCheckBox_CheckedChanged);
            // 
            // costLabel
            // 
            resources.ApplyResources(this.costLabel, "costLabel");
            this.costLabel.Name = "costLabel";
            // 
            // discountsGrid
            // 
            this.discountsGrid.AllowUserToAddRows = false;
            this.discountsGrid.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.discountsGrid, "discountsGrid");
            this.discountsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.discountsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.discountsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.discountSelectedColumn,
            this.discountNameColumn,
            this.discountValueColumn,
            this.ID});
            this.discountsGrid.MultiSelect = false;
            this.discountsGrid.Name = "discountsGrid";
            this.discountsGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.discountsGrid_CellValueChanged);
            this.discountsGrid.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.discountsGrid_CellValidated);
            this.discountsGrid.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.discountsGrid_CellParsing);
            this.discountsGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.discountsGrid_CellFormatting);
            this.discountsGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.discountsGrid_CellValidating);
            this.discountsGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.discountsGrid_CellEndEdit);
            this.discountsGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.discountsGrid_CellClick);
            this.discountsGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.discountsGrid_CurrentCellDirtyStateChanged);
            this.discountsGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.discountsGrid_DataError);
            this.discountsGrid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.discountsGrid_DataBindingComplete);
            // 
            // discountSelectedColumn
            // 
            this.discountSelectedColumn.DataPropertyName = "Enabled";
            this.discountSelectedColumn.FillWeight = 30.45685F;
            this.discountSelectedColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.discountSelectedColumn.HeaderText = global::MediaPlanner.Properties.Resources.Str_ConditionsUnit;
            this.discountSelectedColumn.Name = "discountSelectedColumn";
            // 
            // discountNameColumn
            // 
            this.discountNameColumn.DataPropertyName = "Name";
            this.discountNameColumn.FillWeight = 142.0961F;
            resources.ApplyResources(this.discountNameColumn, "discountNameColumn");
            this.discountNameColumn.Name = "discountNameColumn";
            this.discountNameColumn.ReadOnly = true;
            // 
            // discountValueColumn
            // 
            this.discountValueColumn.DataPropertyName = "Value";
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = null;
            this.discountValueColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.discountValueColumn.FillWeight = 127.4471F;
            resources.ApplyResources(this.discountValueColumn, "discountValueColumn");
            this.discountValueColumn.Name = "discountValueColumn";
            // 
            // ID
            // 
            this.ID.DataPropertyName = "Id";
            resources.ApplyResources(this.ID, "ID");
            this.ID.Name = "ID";
            // 
            // discountsToolStrip
            // 
            this.discountsToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.discountsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.errorProvider.SetIconPadding(this.discountsToolStrip, ((int)(resources.GetObject("discountsToolStrip.IconPadding"))));
            this.discountsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.counterpartyToolStripLabel,
            this.editDiscountsToolStripButton});
            resources.ApplyResources(this.discountsToolStrip, "discountsToolStrip");
            this.discountsToolStrip.Name = "discountsToolStrip";
            this.discountsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // counterpartyToolStripLabel
            // 
            resources.ApplyResources(this.counterpartyToolStripLabel, "counterpartyToolStripLabel");
            this.counterpartyToolStripLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.counterpartyToolStripLabel.Name = "counterpartyToolStripLabel";
            // 
            // editDiscountsToolStripButton
            // 
            this.editDiscountsToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.editDiscountsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.editDiscountsToolStripButton, "editDiscountsToolStripButton");
            this.editDiscountsToolStripButton.Name = "editDiscountsToolStripButton";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // bonusCheckBox
            // 
            resources.ApplyResources(this.bonusCheckBox, "bonusCheckBox");
            this.bonusCheckBox.Name = "bonusCheckBox";
            this.bonusCheckBox.UseVisualStyleBackColor = true;
            this.bonusCheckBox.CheckedChanged += new System.EventHandler(this.bonusCheckBox_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // placementMethods
            // 
            resources.ApplyResources(this.placementMethods, "placementMethods");
            this.placementMethods.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.placementMethods.FormattingEnabled = true;
            this.placementMethods.Name = "placementMethods";
            this.placementMethods.SelectedIndexChanged += new System.EventHandler(this.placementMethods_SelectedIndexChanged);
            // 
            // trailersGrid
            // 
            this.trailersGrid.AllowUserToAddRows = false;
            this.trailersGrid.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.trailersGrid, "trailersGrid");
            this.trailersGrid.AutoGenerateColumns = false;
            this.trailersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.trailersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.trailerNumberColumn,
            this.PlanIdentifier,
            this.trailersDbId,
            this.CovenanteeColumn,
            this.trailerTypeColumn,
            this.trailerTextColumn,
            this.trailerLengthColumn,
            this.mediaPlanColum,
            this.externalPhsColumn,
            this.mediaPlanNameColumn});
            this.trailersGrid.ContextMenuStrip = this.gridContextMenu1;
            this.trailersGrid.DataSource = this.trailersSource;
            this.trailersGrid.MultiSelect = false;
            this.trailersGrid.Name = "trailersGrid";
            this.trailersGrid.ReadOnly = true;
            this.trailersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.trailersGrid.VirtualMode = true;
            this.trailersGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.trailersGrid_CellDoubleClick);
            this.trailersGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.trailersGrid_CellFormatting);
            this.trailersGrid.SelectionChanged += new System.EventHandler(this.trailersGrid_SelectionChanged);
            // 
            // trailerNumberColumn
            // 
            this.trailerNumberColumn.DataPropertyName = "PlanNumber";
            this.trailerNumberColumn.FillWeight = 101.5228F;
            resources.ApplyResources(this.trailerNumberColumn, "trailerNumberColumn");
            this.trailerNumberColumn.Name = "trailerNumberColumn";
            this.trailerNumberColumn.ReadOnly = true;
            this.trailerNumberColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.trailerNumberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // PlanIdentifier
            // 
            this.PlanIdentifier.DataPropertyName = "PlanIdentifier";
            resources.ApplyResources(this.PlanIdentifier, "PlanIdentifier");
            this.PlanIdentifier.Name = "PlanIdentifier";
            this.PlanIdentifier.ReadOnly = true;
            // 
            // trailersDbId
            // 
            this.trailersDbId.DataPropertyName = "DDB_ID";
            resources.ApplyResources(this.trailersDbId, "trailersDbId");
            this.trailersDbId.Name = "trailersDbId";
            this.trailersDbId.ReadOnly = true;
            // 
            // CovenanteeColumn
            // 
            this.CovenanteeColumn.DataPropertyName = "CovenanteeName";
            resources.ApplyResources(this.CovenanteeColumn, "CovenanteeColumn");
            this.CovenanteeColumn.Name = "CovenanteeColumn";
            this.CovenanteeColumn.ReadOnly = true;
            this.CovenanteeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CovenanteeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // trailerTypeColumn
            // 
            this.trailerTypeColumn.DataPropertyName = "Type";
            this.trailerTypeColumn.FillWeight = 99.49239F;
            resources.ApplyResources(this.trailerTypeColumn, "trailerTypeColumn");
            this.trailerTypeColumn.Name = "trailerTypeColumn";
            this.trailerTypeColumn.ReadOnly = true;
            this.trailerTypeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.trailerTypeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // trailerTextColumn
            // 
            this.trailerTextColumn.DataPropertyName = "Text";
            this.trailerTextColumn.FillWeight = 99.49239F;
            resources.ApplyResources(this.trailerTextColumn, "trailerTextColumn");
            this.trailerTextColumn.Name = "trailerTextColumn";
            this.trailerTextColumn.ReadOnly = true;
            this.trailerTextColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.trailerTextColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // trailerLengthColumn
            // 
            this.trailerLengthColumn.DataPropertyName = "Duration";
            this.trailerLengthColumn.FillWeight = 99.49239F;
            resources.ApplyResources(this.trailerLengthColumn, "trailerLengthColumn");
            this.trailerLengthColumn.Name = "trailerLengthColumn";
            this.trailerLengthColumn.ReadOnly = true;
            this.trailerLengthColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.trailerLengthColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // mediaPlanColum
            // 
            this.mediaPlanColum.DataPropertyName = "MediaPlan";
            resources.ApplyResources(this.mediaPlanColum, "mediaPlanColum");
            this.mediaPlanColum.Name = "mediaPlanColum";
            this.mediaPlanColum.ReadOnly = true;
            // 
            // externalPhsColumn
            // 
            this.externalPhsColumn.DataPropertyName = "InnerPhonograms";
            resources.ApplyResources(this.externalPhsColumn, "externalPhsColumn");
            this.externalPhsColumn.Name = "externalPhsColumn";
            this.externalPhsColumn.ReadOnly = true;
            // 
            // mediaPlanNameColumn
            // 
            this.mediaPlanNameColumn.DataPropertyName = "MediaPlanName";
            resources.ApplyResources(this.mediaPlanNameColumn, "mediaPlanNameColumn");
            this.mediaPlanNameColumn.Name = "mediaPlanNameColumn";
            this.mediaPlanNameColumn.ReadOnly = true;
            // 
            // gridContextMenu1
            // 
            this.gridContextMenu1.Name = "gridContextMenu1";
            resources.ApplyResources(this.gridContextMenu1, "gridContextMenu1");
            this.gridContextMenu1.ToolStrip = this.trailersToolStrip;
            // 
            // trailersToolStrip
            // 
            this.trailersToolStrip.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.trailersToolStrip, "trailersToolStrip");
            this.trailersToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.trailersToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.removeTrailerToolStripButton,
            this.changeTrailerToolStripButton,
            this.addTrailerBtn,
            this.playTrailerToolStripButton});
            this.trailersToolStrip.Name = "trailersToolStrip";
            this.trailersToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.trailersToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.trailersToolStrip_ItemClicked);
            // 
            // toolStripLabel2
            // 
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            this.toolStripLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripLabel2.Name = "toolStripLabel2";
            // 
            // removeTrailerToolStripButton
            // 
            this.removeTrailerToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.removeTrailerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.removeTrailerToolStripButton, "removeTrailerToolStripButton");
            this.removeTrailerToolStripButton.Name = "removeTrailerToolStripButton";
            this.removeTrailerToolStripButton.Click += new System.EventHandler(this.removeTrailerToolStripButton_Click);
            // 
            // changeTrailerToolStripButton
            // 
            this.changeTrailerToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.changeTrailerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.changeTrailerToolStripButton, "changeTrailerToolStripButton");
            this.changeTrailerToolStripButton.Name = "changeTrailerToolStripButton";
            this.changeTrailerToolStripButton.Click += new System.EventHandler(this.changeTrailerToolStripButton_Click);
            // 
            // addTrailerBtn
            // 
            this.addTrailerBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.addTrailerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addTrailerBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addTrailerMenuItem1,
            this.addTrailerMenuItem2,
            this.addTrailerMenuItem3});
            resources.ApplyResources(this.addTrailerBtn, "addTrailerBtn");
            this.addTrailerBtn.Name = "addTrailerBtn";
            // 
            // addTrailerMenuItem1
            // 
            this.addTrailerMenuItem1.Name = "addTrailerMenuItem1";
            resources.ApplyResources(this.addTrailerMenuItem1, "addTrailerMenuItem1");
            this.addTrailerMenuItem1.Click += new System.EventHandler(this.addTrailerMenuItem1_Click);
            // 
            // addTrailerMenuItem2
            // 
            this.addTrailerMenuItem2.Name = "addTrailerMenuItem2";
            resources.ApplyResources(this.addTrailerMenuItem2, "addTrailerMenuItem2");
            this.addTrailerMenuItem2.Click += new System.EventHandler(this.addTrailerMenuItem2_Click);
            // 
            // addTrailerMenuItem3
            // 
            this.addTrailerMenuItem3.Name = "addTrailerMenuItem3";
            resources.ApplyResources(this.addTrailerMenuItem3, "addTrailerMenuItem3");
            this.addTrailerMenuItem3.Click += new System.EventHandler(this.addTrailerMenuItem3_Click);
            // 
            // playTrailerToolStripButton
            // 
            this.playTrailerToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.playTrailerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.playTrailerToolStripButton, "playTrailerToolStripButton");
            this.playTrailerToolStripButton.Name = "playTrailerToolStripButton";
            this.playTrailerToolStripButton.Click += new System.EventHandler(this.playTrailerToolStripButton_Click);
            // 
            // mediaplanNameTextBox
            // 
            resources.ApplyResources(this.mediaplanNameTextBox, "mediaplanNameTextBox");
            this.mediaplanNameTextBox.Name = "mediaplanNameTextBox";
            // 
            // mediaplanNameLabel
            // 
            resources.ApplyResources(this.mediaplanNameLabel, "mediaplanNameLabel");
            this.mediaplanNameLabel.Name = "mediaplanNameLabel";
            // 
            // changePeriodButton
            // 
            resources.ApplyResources(this.changePeriodButton, "changePeriodButton");
            this.changePeriodButton.Name = "changePeriodButton";
            this.changePeriodButton.UseVisualStyleBackColor = true;
            this.changePeriodButton.Click += new System.EventHandler(this.changePeriodButton_Click);
            // 
            // endPeriodPicker
            // 
            this.errorProvider.SetIconPadding(this.endPeriodPicker, ((int)(resources.GetObject("endPeriodPicker.IconPadding"))));
            resources.ApplyResources(this.endPeriodPicker, "endPeriodPicker");
            this.endPeriodPicker.Name = "endPeriodPicker";
            this.endPeriodPicker.ValueChanged += new System.EventHandler(this.beginPeriodPicker_ValueChanged);
            // 
            // endPeriodLabel
            // 
            resources.ApplyResources(this.endPeriodLabel, "endPeriodLabel");
            this.endPeriodLabel.Name = "endPeriodLabel";
            // 
            // schedulesComboBox
            // 
            resources.ApplyResources(this.schedulesComboBox, "schedulesComboBox");
            this.schedulesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.schedulesComboBox.FormattingEnabled = true;
            this.schedulesComboBox.Name = "schedulesComboBox";
            this.schedulesComboBox.SelectionChangeCommitted += new System.EventHandler(this.schedulesComboBox_SelectionChangeCommitted);
            // 
            // frequencyLabel
            // 
            resources.ApplyResources(this.frequencyLabel, "frequencyLabel");
            this.frequencyLabel.Name = "frequencyLabel";
            // 
            // beginPeriodLabel
            // 
            resources.ApplyResources(this.beginPeriodLabel, "beginPeriodLabel");
            this.beginPeriodLabel.Name = "beginPeriodLabel";
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.applyButton);
            this.bottomPanel.Controls.Add(this.statusLabel);
            this.bottomPanel.Controls.Add(this.progressControl);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Controls.Add(this.okButton);
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // progressControl
            // 
            resources.ApplyResources(this.progressControl, "progressControl");
            this.progressControl.Name = "progressControl";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // beginPeriodPicker
            // 
            this.errorProvider.SetIconPadding(this.beginPeriodPicker, ((int)(resources.GetObject("beginPeriodPicker.IconPadding"))));
            resources.ApplyResources(this.beginPeriodPicker, "beginPeriodPicker");
            this.beginPeriodPicker.Name = "beginPeriodPicker";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // covenanteeName
            // 
            resources.ApplyResources(this.covenanteeName, "covenanteeName");
            this.covenanteeName.BackColor = System.Drawing.SystemColors.Info;
            this.covenanteeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.covenanteeName.Name = "covenanteeName";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // showVersions
            // 
            resources.ApplyResources(this.showVersions, "showVersions");
            this.showVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.showVersions.FormattingEnabled = true;
            this.showVersions.Name = "showVersions";
            this.showVersions.SelectionChangeCommitted += new System.EventHandler(this.showVersions_SelectionChangeCommitted);
            this.showVersions.SelectedIndexChanged += new System.EventHandler(this.showVersions_SelectedIndexChanged);
            // 
            // versionSelectionPanel
            // 
            resources.ApplyResources(this.versionSelectionPanel, "versionSelectionPanel");
            this.versionSelectionPanel.Controls.Add(this.showVersions);
            this.versionSelectionPanel.Controls.Add(this.label4);
            this.versionSelectionPanel.Name = "versionSelectionPanel";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.advertisingBlocksBtn,
            this.newsBlocksBtn,
            this.showBlocksBtn,
            this.musicBlocksBtn,
            this.untypedBlocksBtn,
            this.onlyFilledRowsBtn,
            this.onlyFilledColumnsBtn,
            this.showAirButton});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // advertisingBlocksBtn
            // 
            this.advertisingBlocksBtn.Checked = true;
            this.advertisingBlocksBtn.CheckOnClick = true;
            this.advertisingBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.advertisingBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.advertisingBlocksBtn.Image = global::MediaPlanner.Properties.Resources.advertisment_ru;
            resources.ApplyResources(this.advertisingBlocksBtn, "advertisingBlocksBtn");
            this.advertisingBlocksBtn.Name = "advertisingBlocksBtn";
            this.advertisingBlocksBtn.Click += new System.EventHandler(this.advertisingBlocksBtn_Click);
            // 
            // newsBlocksBtn
            // 
            this.newsBlocksBtn.Checked = true;
            this.newsBlocksBtn.CheckOnClick = true;
            this.newsBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.newsBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newsBlocksBtn.Image = global::MediaPlanner.Properties.Resources.news_ru;
            resources.ApplyResources(this.newsBlocksBtn, "newsBlocksBtn");
            this.newsBlocksBtn.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.newsBlocksBtn.Name = "newsBlocksBtn";
            this.newsBlocksBtn.Click += new System.EventHandler(this.newsBlocksBtn_Click);
            // 
            // showBlocksBtn
            // 
            this.showBlocksBtn.Checked = true;
            this.showBlocksBtn.CheckOnClick = true;
            this.showBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showBlocksBtn.Image = global::MediaPlanner.Properties.Resources.blab_ru;
            resources.ApplyResources(this.showBlocksBtn, "showBlocksBtn");
            this.showBlocksBtn.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.showBlocksBtn.Name = "showBlocksBtn";
            this.showBlocksBtn.Click += new System.EventHandler(this.showBlocksBtn_Click);
            // 
            // musicBlocksBtn
            // 
            this.musicBlocksBtn.Checked = true;
            this.musicBlocksBtn.CheckOnClick = true;
            this.musicBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.musicBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.musicBlocksBtn.Image = global::MediaPlanner.Properties.Resources.music_ru;
            resources.ApplyResources(this.musicBlocksBtn, "musicBlocksBtn");
            this.musicBlocksBtn.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.musicBlocksBtn.Name = "musicBlocksBtn";
            this.musicBlocksBtn.Click += new System.EventHandler(this.musicBlocksBtn_Click);
            // 
            // untypedBlocksBtn
            // 
            this.untypedBlocksBtn.Checked = true;
            this.untypedBlocksBtn.CheckOnClick = true;
            this.untypedBlocksBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.untypedBlocksBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.untypedBlocksBtn, "untypedBlocksBtn");
            this.untypedBlocksBtn.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.untypedBlocksBtn.Name = "untypedBlocksBtn";
            this.untypedBlocksBtn.Click += new System.EventHandler(this.untypedBlocksBtn_Click);
            // 
            // onlyFilledRowsBtn
            // 
            this.onlyFilledRowsBtn.CheckOnClick = true;
            this.onlyFilledRowsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.onlyFilledRowsBtn, "onlyFilledRowsBtn");
            this.onlyFilledRowsBtn.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.onlyFilledRowsBtn.Name = "onlyFilledRowsBtn";
            this.onlyFilledRowsBtn.Click += new System.EventHandler(this.onlyFilledRowsBtn_Click);
            // 
            // onlyFilledColumnsBtn
            // 
            this.onlyFilledColumnsBtn.CheckOnClick = true;
            this.onlyFilledColumnsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.onlyFilledColumnsBtn, "onlyFilledColumnsBtn");
            this.onlyFilledColumnsBtn.Name = "onlyFilledColumnsBtn";
            this.onlyFilledColumnsBtn.Click += new System.EventHandler(this.onlyFilledColumnsBtn_Click);
            // 
            // showAirButton
            // 
            this.showAirButton.CheckOnClick = true;
            this.showAirButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.showAirButton, "showAirButton");
            this.showAirButton.Name = "showAirButton";
            this.showAirButton.CheckedChanged += new System.EventHandler(this.showAirButton_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // freeSecondsRadioButton
            // 
            resources.ApplyResources(this.freeSecondsRadioButton, "freeSecondsRadioButton");
            this.freeSecondsRadioButton.Image = global::MediaPlanner.Properties.Resources.show_seconds;
            this.freeSecondsRadioButton.Name = "freeSecondsRadioButton";
            this.toolTip.SetToolTip(this.freeSecondsRadioButton, resources.GetString("freeSecondsRadioButton.ToolTip"));
            this.freeSecondsRadioButton.UseVisualStyleBackColor = true;
            this.freeSecondsRadioButton.CheckedChanged += new System.EventHandler(this.freeSecondsRadioButton_CheckedChanged);
            // 
            // occupiedSecondsRadioButton
            // 
            resources.ApplyResources(this.occupiedSecondsRadioButton, "occupiedSecondsRadioButton");
            this.occupiedSecondsRadioButton.Image = global::MediaPlanner.Properties.Resources.show_filled_seconds;
            this.occupiedSecondsRadioButton.Name = "occupiedSecondsRadioButton";
            this.toolTip.SetToolTip(this.occupiedSecondsRadioButton, resources.GetString("occupiedSecondsRadioButton.ToolTip"));
            this.occupiedSecondsRadioButton.UseVisualStyleBackColor = true;
            this.occupiedSecondsRadioButton.CheckedChanged += new System.EventHandler(this.occupiedSecondsRadioButton_CheckedChanged);
            // 
            // occupationCalcCheckBox
            // 
            resources.ApplyResources(this.occupationCalcCheckBox, "occupationCalcCheckBox");
            this.occupationCalcCheckBox.Checked = true;
            this.occupationCalcCheckBox.Image = global::MediaPlanner.Properties.Resources.show_numbers;
            this.occupationCalcCheckBox.Name = "occupationCalcCheckBox";
            this.occupationCalcCheckBox.TabStop = true;
            this.toolTip.SetToolTip(this.occupationCalcCheckBox, resources.GetString("occupationCalcCheckBox.ToolTip"));
            this.occupationCalcCheckBox.UseVisualStyleBackColor = true;
            this.occupationCalcCheckBox.CheckedChanged += new System.EventHandler(this.occupationCalcCheckBox_CheckedChanged);
            // 
            // menuButton
            // 
            resources.ApplyResources(this.menuButton, "menuButton");
            this.menuButton.Name = "menuButton";
            this.menuButton.UseVisualStyleBackColor = true;
            this.menuButton.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaPlanMenuItem,
            this.serviceMenuItem});
            this.mainMenu.Name = "mainMenu";
            resources.ApplyResources(this.mainMenu, "mainMenu");
            // 
            // mediaPlanMenuItem
            // 
            this.mediaPlanMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveMediaPlanMenuItem,
            this.changeTariffScaleMenuItem,
            this.arrangePhonogramsMenuItem,
            this.printMenuItem,
            this.toolStripSeparator1,
            this.refreshMenuItem});
            this.mediaPlanMenuItem.Name = "mediaPlanMenuItem";
            resources.ApplyResources(this.mediaPlanMenuItem, "mediaPlanMenuItem");
            // 
            // moveMediaPlanMenuItem
            // 
            this.moveMediaPlanMenuItem.Name = "moveMediaPlanMenuItem";
            resources.ApplyResources(this.moveMediaPlanMenuItem, "moveMediaPlanMenuItem");
            this.moveMediaPlanMenuItem.Click += new System.EventHandler(this.moveMediaPlanMenuItem_Click);
            // 
            // changeTariffScaleMenuItem
            // 
            this.changeTariffScaleMenuItem.Name = "changeTariffScaleMenuItem";
            resources.ApplyResources(this.changeTariffScaleMenuItem, "changeTariffScaleMenuItem");
            this.changeTariffScaleMenuItem.Click += new System.EventHandler(this.changeTariffScaleMenuItem_Click);
            // 
            // arrangePhonogramsMenuItem
            // 
            this.arrangePhonogramsMenuItem.Name = "arrangePhonogramsMenuItem";
            resources.ApplyResources(this.arrangePhonogramsMenuItem, "arrangePhonogramsMenuItem");
            this.arrangePhonogramsMenuItem.Click += new System.EventHandler(this.arrangePhonogramsMenuItem_Click);
            // 
            // printMenuItem
            // 
            this.printMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediaPlanReportMenuItem,
            this.airCertificateReportMenuItem,
            this.gridReportMenuItem});
            this.printMenuItem.Name = "printMenuItem";
            resources.ApplyResources(this.printMenuItem, "printMenuItem");
            // 
            // mediaPlanReportMenuItem
            // 
            this.mediaPlanReportMenuItem.Name = "mediaPlanReportMenuItem";
            resources.ApplyResources(this.mediaPlanReportMenuItem, "mediaPlanReportMenuItem");
            this.mediaPlanReportMenuItem.Click += new System.EventHandler(this.mediaPlanReportMenuItem_Click);
            // 
            // airCertificateReportMenuItem
            // 
            this.airCertificateReportMenuItem.Name = "airCertificateReportMenuItem";
            resources.ApplyResources(this.airCertificateReportMenuItem, "airCertificateReportMenuItem");
            this.airCertificateReportMenuItem.Click += new System.EventHandler(this.airCertificateReportMenuItem_Click);
            // 
            // gridReportMenuItem
            // 
            this.gridReportMenuItem.Name = "gridReportMenuItem";
            resources.ApplyResources(this.gridReportMenuItem, "gridReportMenuItem");
            this.gridReportMenuItem.Click += new System.EventHandler(this.gridReportMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // refreshMenuItem
            // 
            this.refreshMenuItem.Name = "refreshMenuItem";
            resources.ApplyResources(this.refreshMenuItem, "refreshMenuItem");
            this.refreshMenuItem.Click += new System.EventHandler(this.refreshMenuItem_Click);
            // 
            // serviceMenuItem
            // 
            this.serviceMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.releaseControlMenuItem});
            this.serviceMenuItem.Name = "serviceMenuItem";
            resources.ApplyResources(this.serviceMenuItem, "serviceMenuItem");
            // 
            // releaseControlMenuItem
            // 
            resources.ApplyResources(this.releaseControlMenuItem, "releaseControlMenuItem");
            this.releaseControlMenuItem.Name = "releaseControlMenuItem";
            this.releaseControlMenuItem.Click += new System.EventHandler(this.releaseControlMenuItem_Click);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "Enabled";
            this.dataGridViewCheckBoxColumn1.FillWeight = 29.52304F;
            this.dataGridViewCheckBoxColumn1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dataGridViewCheckBoxColumn1.HeaderText = global::MediaPlanner.Properties.Resources.Str_ConditionsUnit;
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Id";
            this.dataGridViewTextBoxColumn1.FillWeight = 150.5655F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn2.FillWeight = 179.1064F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Value";
            this.dataGridViewTextBoxColumn3.FillWeight = 91.37057F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // freeStateRadioButton
            // 
            resources.ApplyResources(this.freeStateRadioButton, "freeStateRadioButton");
            this.freeStateRadioButton.Image = global::MediaPlanner.Properties.Resources.mediaplan_spots;
            this.freeStateRadioButton.Name = "freeStateRadioButton";
            this.toolTip.SetToolTip(this.freeStateRadioButton, resources.GetString("freeStateRadioButton.ToolTip"));
            this.freeStateRadioButton.UseVisualStyleBackColor = true;
            this.freeStateRadioButton.CheckedChanged += new System.EventHandler(this.freeStateRadioButton_CheckedChanged);
            // 
            // dataGridViewColumnSelector1
            // 
            this.dataGridViewColumnSelector1.Name = "dataGridViewColumnSelector1";
            resources.ApplyResources(this.dataGridViewColumnSelector1, "dataGridViewColumnSelector1");
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // MediaPlanForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.beginPeriodPicker);
            this.Controls.Add(this.freeStateRadioButton);
            this.Controls.Add(this.menuButton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.covenanteeName);
            this.Controls.Add(this.frequencyLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.freeSecondsRadioButton);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.occupationCalcCheckBox);
            this.Controls.Add(this.mediaplanNameLabel);
            this.Controls.Add(this.mediaplanNameTextBox);
            this.Controls.Add(this.schedulesComboBox);
            this.Controls.Add(this.versionSelectionPanel);
            this.Controls.Add(this.occupiedSecondsRadioButton);
            this.Controls.Add(this.changePeriodButton);
            this.Controls.Add(this.endPeriodPicker);
            this.Controls.Add(this.beginPeriodLabel);
            this.Controls.Add(this.endPeriodLabel);
            this.Name = "MediaPlanForm";
            this.Load += new System.EventHandler(this.MediaPlanForm_Load);
            this.Shown += new System.EventHandler(this.MediaPlanForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MediaPlanForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MediaPlanForm_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.selectionDetailsPanel.ResumeLayout(false);
            this.selectionDetailsPanel.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.selectionDetailsToolStrip.ResumeLayout(false);
            this.selectionDetailsToolStrip.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.discountsGroupBox.ResumeLayout(false);
            this.discountsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.discountsGrid)).EndInit();
            this.discountsToolStrip.ResumeLayout(false);
            this.discountsToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trailersGrid)).EndInit();
            this.trailersToolStrip.ResumeLayout(false);
            this.trailersToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trailersSource)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.versionSelectionPanel.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
