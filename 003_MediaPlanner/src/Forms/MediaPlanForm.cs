/*
 * Provides a Windows Forms editor for one media plan. The constructor checks its arguments, sets
 * up two tariff calculators (one with discounts, one without) and fills the combo boxes. It then
 * binds the plan's phonograms to the trailers grid, links the three cell-detail panels and builds
 * the planning grid's context menu from the configured shortcuts plus copy and paste items. Last,
 * it takes an edit lock and drops to read-only if the lock fails. Grid coordinates shown on screen
 * are always translated through ColumnMapping and RowMapping before the media grid view is
 * touched. Status changes go through ApplyNewStatus, which creates or deletes the formal block
 * version when the status crosses ToAir.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.Collections;
using MediaPlanner.Controls;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using Wintellect.PowerCollections;
using storm.controls.planningGrid;




#endregion

namespace MediaPlanner.Forms {
	public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm {
		#region Fields

		/// <summary>
		/// Holds one progress button per media plan status; the dictionary reference is readonly
		/// but its entries can still be added.
		/// </summary>
		private readonly Dictionary<MediaPlanStatus, storm.controls.IProgressButton> statusButtons =
			new Dictionary<MediaPlanStatus, storm.controls.IProgressButton>();

		private MediaGridView mediaGridView;
		private DecrementTrailers decrementTrailers;
		private BindingSet<Phonogram> phonograms;
		private MediaPlannerControl component;
		private MediaPlan mediaPlan;
		/// <summary>
		/// The plan's status when the form opened; with SimplifiedMediaPlanStateCheck on, Approved
		/// and Reserved are recorded here as ToAir.
		/// </summary>
		private MediaPlanStatus initialStatus;
		/// <summary>
		/// The status the block versions were last applied for; ApplyNewStatus compares the plan's
		/// status against it to detect a crossing of the ToAir boundary.
		/// </summary>
		private MediaPlanStatus currentStatus;
		/// <summary>
		/// Built in the constructor with UseDiscounts set to true, while pureTariffication gets
		/// false, so costs can be computed both with and without discounts.
		/// </summary>
		private readonly Tariffication tariffication;
		private readonly Tariffication pureTariffication;
		private decimal? cost;
		private GridSettings gridSettings;
		private ArrangeLostPhonogramsForm phonogramArrangeForm;
		private ToolStripMenuItem CopySpots;
		private ToolStripMenuItem PasteWithAppend;
		private ToolStripMenuItem PasteWithRewrite;
		private LockEditor lockEditor;
		private ContentChecker contentChecker;

		/// <summary>
		/// Once started, this timer fires after 50 ms, recalculates the cost and stops itself, so
		/// it works as a one-shot delay rather than a repeating timer.
		/// </summary>
		private readonly Timer costTimer = new Timer();
		/// <summary>
		/// Set from the constructor's viewonly argument or a failed lock, and forced to true on a
		/// lock error; SpotsPaste refuses to paste while it is set.
		/// </summary>
		private bool viewonlyFlag;

		private IContainer components;
		private TextBox mediaplanNameTextBox;
		private Label mediaplanNameLabel;
		private Button changePeriodButton;
		private DateTimePicker endPeriodPicker;
		private Label endPeriodLabel;
		private ComboBox schedulesComboBox;
		private Label frequencyLabel;
		private Label beginPeriodLabel;
		private SplitContainer splitContainer1;
		private storm.controls.planningGrid.PlanningGrid planningGrid;
		private SplitContainer splitContainer2;
		private SplitContainer splitContainer3;
		private Label label2;
		private ComboBox placementMethods;
		private ToolStrip trailersToolStrip;
		private ToolStripLabel toolStripLabel2;
		private ToolStripButton removeTrailerToolStripButton;
		private ToolStripButton changeTrailerToolStripButton;
		private ToolStripDropDownButton addTrailerBtn;
		private ToolStripMenuItem addTrailerMenuItem1;
		private ToolStripMenuItem addTrailerMenuItem2;
		private ToolStripMenuItem addTrailerMenuItem3;
		private ToolStripButton playTrailerToolStripButton;
		private GroupBox discountsGroupBox;
		private TextBox costTextBox;
		private CheckBox currencyCheckBox;
		private Label costLabel;
		private ToolStrip discountsToolStrip;
		private ToolStripLabel counterpartyToolStripLabel;
		private ToolStripButton editDiscountsToolStripButton;
		private Panel selectionDetailsPanel;
		private TableLayoutPanel tableLayoutPanel;
		private MediaPlanCellDetailsControl nextCellDetails;
		private MediaPlanCellDetailsControl currentCellDetails;
		private MediaPlanCellDetailsControl previousCellDetails;
		private ToolStrip selectionDetailsToolStrip;
		private ToolStripLabel selectionDetailsLabel;
		private Panel bottomPanel;
		private Label statusLabel;
		private storm.controls.ProgressControl progressControl;
		private Button cancelButton;
		private Button okButton;
		private ErrorProvider errorProvider;
		private Label covenanteeName;
		private Label label3;
		private SplitContainer splitContainer4;
		private ListBox conflicts;
		private ComboBox showVersions;
		private Label label4;
		private Panel versionSelectionPanel;
		private ToolStrip toolStrip1;
		private ToolStripLabel toolStripLabel1;
		private ToolStripButton advertisingBlocksBtn;
		private ToolStripButton showBlocksBtn;
		private ToolStripButton newsBlocksBtn;
		private ToolStripButton musicBlocksBtn;
		private ToolStripButton untypedBlocksBtn;
		private ToolStripButton onlyFilledRowsBtn;
		private VScrollBar detailsScrollBar;
		private DataGridViewColumnSelector dataGridViewColumnSelector1;
		private System.Windows.Forms.Panel panel1;
		private BindingSource trailersSource;
		private storm.controls.DataGridViewEx trailersGrid;
		private DataGridView discountsGrid;
		private GridContextMenu gridContextMenu1;
		private TextBox totalPhonogramsTextBox;
		private Label label6;
		private TextBox totalCostWithoutDiscoutsTextBox;
		private Label label5;
		private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private Label label7;
		private ToolTip toolTip;
		private ToolStripButton showAirButton;
		private Button menuButton;
		private ContextMenuStrip mainMenu;
		private ToolStripMenuItem mediaPlanMenuItem;
		private ToolStripMenuItem moveMediaPlanMenuItem;
		private ToolStripMenuItem changeTariffScaleMenuItem;
		private ToolStripMenuItem printMenuItem;
		private ToolStripMenuItem serviceMenuItem;
		private ToolStripMenuItem mediaPlanReportMenuItem;
		private ToolStripMenuItem airCertificateReportMenuItem;
		private ToolStripMenuItem gridReportMenuItem;
		private ToolStripMenuItem releaseControlMenuItem;
		private CheckBox bonusCheckBox;
		private Label bonusReleasesCountLabel;
		private Label bonusReleasesCostLabel;
		private TextBox bonusReleasesCountTextBox;
		private TextBox bonusReleasesCostTextBox;
		private RadioButton freeSecondsRadioButton;
		private RadioButton occupiedSecondsRadioButton;
		private RadioButton occupationCalcCheckBox;
		private ToolStripMenuItem arrangePhonogramsMenuItem;
		private DataGridViewCheckBoxColumn discountSelectedColumn;
		private DataGridViewTextBoxColumn discountNameColumn;
		private DataGridViewTextBoxColumn discountValueColumn;
		private storm.controls.DataGridViewTextBoxColumnEx trailerNumberColumn;
		private DataGridViewTextBoxColumn PlanIdentifier;
		private DataGridViewTextBoxColumn trailersDbId;
		private storm.controls.DataGridViewTextBoxColumnEx CovenanteeColumn;
		private storm.controls.DataGridViewTextBoxColumnEx trailerTypeColumn;
		private storm.controls.DataGridViewTextBoxColumnEx trailerTextColumn;
		private storm.controls.DataGridViewTextBoxColumnEx trailerLengthColumn;
		private DataGridViewTextBoxColumn mediaPlanColum;
		private DataGridViewTextBoxColumn externalPhsColumn;
		private DataGridViewTextBoxColumn ID;
		private DataGridViewTextBoxColumn mediaPlanNameColumn;
		private ToolStripButton onlyFilledColumnsBtn;
		private Label SelectedTariffScaleName;
		private RadioButton freeStateRadioButton;
		private ComboBox paymentWay;
		private Label label1;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem refreshMenuItem;
		private DateTimePicker beginPeriodPicker;
		private Button applyButton;
		
		#endregion

		public MediaPlanForm(MediaPlannerControl component, MediaPlan mediaPlan, bool viewonly) {
			InitializeComponent();
			// Whenever the bound list's metadata changes, including when DataSource is assigned
			// below, the spots are checked again through CheckSpots.
			trailersSource.CurrencyManager.MetaDataChanged += TrailersSource_MetaDataChanged;
			if (component == null) {
				throw new ArgumentNullException("component");
			}
			if (mediaPlan == null) {
				throw new ArgumentNullException("mediaPlan");
			}

			// Both calculators share the same component, and only the UseDiscounts flag tells them
			// apart.
			tariffication = new Tariffication(component);
			tariffication.UseDiscounts = true;
			pureTariffication = new Tariffication(component);
			pureTariffication.UseDiscounts = false;

			// The combo boxes must be filled before anything sets their SelectedIndex, such as
			// ApplyNewStatus and the payment selection below.
			FillLocalizeVersionTypes();
			FillLocalizePlacementMethods();

			this.mediaPlan = mediaPlan;
			this.component = component;
			this.component.Settings.Changed += Settings_Changed;
			RefreshGridColors();

			beginPeriodPicker.Value = this.mediaPlan.BeginDate;
			endPeriodPicker. Value = this.mediaPlan.EndDate;


			// The trailers grid binds to this BindingSet built over the plan's phonograms, and
			// CheckSpots enumerates the same set.
			phonograms = new BindingSet<Phonogram>(mediaPlan.Phonograms);
			planningGrid.TrailerIndex = -1;
			trailersSource.DataSource = phonograms;
			mediaplanNameTextBox.Text = mediaPlan.Name;
			initialStatus = mediaPlan.Status;

			// Only initialStatus is remapped here; currentStatus takes the plan's raw status a few
			// lines below.
			if (component.Settings.SimplifiedMediaPlanStateCheck) {
				if (initialStatus == MediaPlanStatus.Approved || initialStatus == MediaPlanStatus.Reserved) {
					initialStatus = MediaPlanStatus.ToAir;
				}
			}

			FillLocalizePaymentWay();
			// The payment combo maps the Payment value directly to an item index, so the order in
			// FillLocalizePaymentWay must match that enum's numbering; a null payment selects
			// DirectSale, the fourth item added.
			paymentWay.SelectedIndex = mediaPlan.Payment == null ? (short)PaymentWay.DirectSale : (short)mediaPlan.Payment;

			// Because currentStatus equals the plan's status, the ApplyNewStatus call below finds
			// no ToAir crossing, so opening the form neither creates nor deletes a version and
			// never shows the delete prompt.
			currentStatus = mediaPlan.Status;
			// Each panel receives the same three-element array as its sync list, the grid's
			// version colour lookup, the component and the plan-opening delegate.
			var cellDetails = new[] { previousCellDetails, currentCellDetails, nextCellDetails };
			foreach (var details in cellDetails) {
				details.ColorFunc = version => planningGrid.GetRealVersionColor(version);
				details.SyncControls = cellDetails;
				details.OpenMediaPlanDelegate = this.component.OpenMediaPlan;
				details.Component = this.component;
				details.ChangeSpotProps += OnChangeSpotProps;
			}

			// InitStatuses and InitScrollBar run before ApplyNewStatus, which in turn calls
			// SetAllowedStatuses, ApplyVersion and UpdateCost.
			InitStatuses();
			InitScrollBar();
			ApplyNewStatus();
			{
				// Splits the details table into three equal rows, one for each of the previous,
				// current and next cell panels.
				for (int i = 0; i < 3; i++) {
					tableLayoutPanel.RowStyles[i].SizeType = SizeType.Percent;
					tableLayoutPanel.RowStyles[i].Height = (1f / 3f);
				}

				// The menu is cleared and rebuilt from the settings, so only shortcut items and
				// the copy and paste entries added below remain.
				planningGrid.ContextMenu.Items.Clear();
				var shortcuts = new List<MpShortcut>(component.Settings.ShortCuts.ToArray());
				foreach ( var shortcut in shortcuts) {
					// A separator is inserted before the help item to set it apart from the rest.
					if (shortcut.ShortCutType == ShortCutType.HelpMenuItem) {
						planningGrid.ContextMenu.Items.Add(new ToolStripSeparator());
					}
					var menuItem = new ToolStripMenuItem {
						Text = shortcut.Description, Name = shortcut.ShortCutType.ToString(),
						ShortcutKeyDisplayString = shortcut.ShortCut
					};
					// Only the copy receives this plan's id and goes into the item's Tag, so the
					// shortcut object held in the settings list keeps its own id.
					var newShortcut = shortcut.CreateCopy();
					newShortcut.ShortCutObjectId = MediaPlan.Id;
					menuItem.Tag = newShortcut;
					menuItem.Click += CallEvent;
					// This relies on the enum order: every type from MoveBackward to
					// MarkAsExportedAd goes into a shared "Position" submenu. That submenu is
					// created on the first match, when the lookup by key returns null.
					if (shortcut.ShortCutType >= ShortCutType.MoveBackward && shortcut.ShortCutType <= ShortCutType.MarkAsExportedAd) {
						const string KEY = "Position";
						ToolStripMenuItem positionItem = (ToolStripMenuItem)planningGrid.ContextMenu.Items[KEY];
						if (positionItem == null) {
							positionItem = new ToolStripMenuItem {Text = Resources.Str_SpotPositioning, Name = KEY};
							planningGrid.ContextMenu.Items.Add(positionItem);
						}
						positionItem.DropDownItems.Add(menuItem);
					} else {
						planningGrid.ContextMenu.Items.Add(menuItem);
					}
				}
			
				//Copy-Paste
				planningGrid.ContextMenu.Items.Add(new ToolStripSeparator());
				// ShortcutKeyDisplayString only shows text next to the item; it does not bind any
				// key.
				CopySpots = new ToolStripMenuItem(Resources.Str_Context_CopySpots);
				CopySpots.ShortcutKeyDisplayString = "Ctrl + C, Ctrl + Insert";
				CopySpots.Click += CopySpots_Click;
				planningGrid.ContextMenu.Items.Add(CopySpots);
				

				PasteWithAppend = new ToolStripMenuItem(Resources.Str_Context_PasteSpotsWithAppend);
				PasteWithAppend.Click += PasteWithAppend_Click;

				PasteWithRewrite = new ToolStripMenuItem(Resources.Str_Context_PasteSpotsWithRewrite);
				PasteWithRewrite.ShortcutKeyDisplayString = "Ctrl + V, Shift + Insert";
				PasteWithRewrite.Click += PasteWithRewrite_Click;
				
				// Rewrite is listed first, and only it shows a shortcut hint; append has none.
				var pasteMenuItem = new ToolStripMenuItem(Resources.Str_Context_PasteSpots) { Name = "Paste" };
				pasteMenuItem.DropDownItems.AddRange(new ToolStripItem[] { PasteWithRewrite, PasteWithAppend });
				planningGrid.ContextMenu.Items.Add(pasteMenuItem);
			}

			// The lock key joins the plan's name and id, so a plan named "Spring" with id 42 is
			// locked as "Spring_42".
			lockEditor = new LockEditor(component, string.Format("{0}_{1}", mediaPlan.Name, mediaPlan.Id));
			lockEditor.OnError += lockEditor_OnError;
			// New plans skip locking entirely; for an existing plan, a failed lock turns the form
			// read-only instead of refusing to open it.
			if (!MediaPlan.IsNew() && !lockEditor.Lock()) {
				viewonly = true;
			}
			viewonlyFlag = viewonly;
			RefreshCovenantee();
			if (viewonly) {
				SetReadOnlyState();
			}

			// Sets the 50 ms delay between a cost timer start and its single recalculation.
			costTimer.Interval = 50;
			costTimer.Tick += costTimer_Tick;
			RegisterShortcutEvents(component);
		}

		public MediaPlan MediaPlan {
			get { return mediaPlan; }
		}

		private void TrailersSource_MetaDataChanged(object sender, EventArgs e) {
			CheckSpots();
		}

		/// <summary>
		/// The checker is created lazily on first use over trailersGrid; null entries are dropped
		/// before the remaining phonograms are passed to StartCheck.
		/// </summary>
		private void CheckSpots() {
			if (contentChecker == null) {
				contentChecker = new ContentChecker(trailersGrid);
			}
			List<Phonogram> spots = new List<Phonogram>();
			foreach (var phonogram in phonograms) {
				if (phonogram != null) {
					spots.Add(phonogram);
				}
			}
			contentChecker.StartCheck(spots);
		}

		/// <summary>
		/// Index order matters: ApplyNewStatus selects 0 or 1, and ChangeAtSelection treats 0 as
		/// the manager version and any other index, including 2 for both versions, as the formal
		/// one.
		/// </summary>
		private void FillLocalizeVersionTypes() {
			showVersions.Items.Add(Resources.Str_ManagerVersion);
			showVersions.Items.Add(Resources.Str_TrafficManagerVersion);
			showVersions.Items.Add(Resources.Str_BothVersion);
			showVersions.SelectedIndex = 0;
		}

		/// <summary>
		/// The first entry, clock-bound placement, is selected by default.
		/// </summary>
		private void FillLocalizePlacementMethods() {
			placementMethods.Items.Add(Resources.Str_ClockBound);
			placementMethods.Items.Add(Resources.Str_Unbound);
			placementMethods.Items.Add(Resources.Str_FirstInBlock);
			placementMethods.Items.Add(Resources.Str_SecondInBlock);
			placementMethods.Items.Add(Resources.Str_ThirdInBlock);
			placementMethods.Items.Add(Resources.Str_LastInBlock);
			placementMethods.SelectedIndex = 0;
		}

		/// <summary>
		/// No item is selected here; the constructor picks one from the plan's Payment value right
		/// after this call.
		/// </summary>
		private void FillLocalizePaymentWay() {
			paymentWay.Items.Add(Resources.Str_Barter);
			paymentWay.Items.Add(Resources.Str_Promo);
			paymentWay.Items.Add(Resources.Str_Agency);
			paymentWay.Items.Add(Resources.Str_DirectSale);
			paymentWay.Items.Add(Resources.Str_RegionalSale);
			
		}

		/// <summary>
		/// Cancel stays enabled, and so does the copy path through the context menu, so a read-only
		/// form can still copy spots and be closed.
		/// </summary>
		private void SetReadOnlyState() {
			schedulesComboBox.Enabled = false;
			mediaplanNameTextBox.Enabled = false;
			changeTariffScaleMenuItem.Enabled = false;
			discountsGrid.ReadOnly = true;
			progressControl.Enabled = false;
			placementMethods.Enabled = false;
			bonusCheckBox.Enabled = false;
			okButton.Enabled = false;
			trailersToolStrip.Enabled = false;
			trailersGrid.ReadOnly = true;
			currencyCheckBox.Enabled = false;
			paymentWay.Enabled = false;
			planningGrid.ReadOnly = true;
			previousCellDetails.ViewOnly = true;
			currentCellDetails.ViewOnly = true;
			nextCellDetails.ViewOnly = true;
		}

		/// <summary>
		/// On a lock error the form becomes read-only first, then releases the lock, then shows the
		/// lock's error text together with the read-only notice.
		/// </summary>
		private void lockEditor_OnError(object sender, EventArgs e) {
			viewonlyFlag = true;
			SetReadOnlyState();
			lockEditor.Unlock();
			MessageBox.Show(string.Format("{0}\n{1}", lockEditor.ErrorText, Resources.Str_MpOnlyForReading), Resources.Str_Alert, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		/// <summary>
		/// Copying works even in view-only mode. It does nothing without an active cell; otherwise
		/// it copies the selection or the active cell.
		/// </summary>
		private void SpotsCopy() {
			if (planningGrid.ActiveCell == CellLocation.Empty) {
				return;
			}
			var gridLocations = new List<CellLocation>();
			foreach (CellLocation gridLocation in GetSelectionOrActiveCells()) {
				// Each displayed cell is mapped through the grid's mappings to its media grid
				// position, and CellLocation takes the row first, then the column.
				int column = planningGrid.ColumnMapping[gridLocation.Column];
				int row = planningGrid.RowMapping[gridLocation.Row];
				gridLocations.Add(new CellLocation(row, column));
			}
			GridBlocksBuffer.CopyCells(mediaGridView, gridLocations);
		}

		/// <summary>
		/// View-only mode blocks pasting, but copying is still allowed. With no active cell, nothing
		/// is pasted.
		/// </summary>
		private void SpotsPaste(GridBlocksXmlFormat.AppendType appendType) {
			if (viewonlyFlag || planningGrid.ActiveCell == CellLocation.Empty) {
				return;
			}
			// The paste target is the active cell only, mapped to media grid coordinates the same
			// way as in SpotsCopy.
			var column = planningGrid.ColumnMapping[planningGrid.ActiveCell.Column];
			var row = planningGrid.RowMapping[planningGrid.ActiveCell.Row];
			var cellLocation = new CellLocation(row, column);
			
			GridBlocksBuffer.PasteCells(mediaGridView, cellLocation, appendType);
			// A paste can extend the grid past the plan's end, so the end picker follows
			// mediaGridView.End; it is assigned only when the value differs.
			if (endPeriodPicker.Value != mediaGridView.End) {
				endPeriodPicker.Value = mediaGridView.End;
			}
			UpdateCost();
		}

		private void PasteWithRewrite_Click(object sender, EventArgs e) {
			SpotsPaste(GridBlocksXmlFormat.AppendType.Rewrite);
		}

		private void PasteWithAppend_Click(object sender, EventArgs e) {
			SpotsPaste(GridBlocksXmlFormat.AppendType.Append);
		}

		private void CopySpots_Click(object sender, EventArgs e) {
			SpotsCopy();
		}

		/// <summary>
		/// Recalculates the cost, then stops the timer, so one start gives exactly one UpdateCost.
		/// </summary>
		private void costTimer_Tick(object sender, EventArgs e) {
			UpdateCost();
			costTimer.Stop();
		}
		#region StateControl

		/// <summary>
		/// Returns false only when the user cancels the formal-version deletion; then currentStatus
		/// stays as it was and the remaining updates are skipped. Crossing up to ToAir or above
		/// creates the formal version and updates positioning. Crossing back below ToAir deletes it
		/// after confirmation.
		/// </summary>
		private bool ApplyNewStatus() {
			if (mediaPlan.Status >= MediaPlanStatus.ToAir && currentStatus < MediaPlanStatus.ToAir) {
				mediaGridView.MakeVersion(MediaPlanBlockVersion.VERSION_FORMAL);
				UpdatePositioning();
			} else if (mediaPlan.Status < MediaPlanStatus.ToAir && currentStatus >= MediaPlanStatus.ToAir) {
				if (MessageBox.Show(Resources.Str_VersionDeleteWarning, "", MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning) != DialogResult.OK) {
					return false;
				}
				mediaGridView.DeleteVersion(MediaPlanBlockVersion.VERSION_FORMAL);
			}

			// Closed and Blocked plans get a read-only name and a disabled splitContainer3; every
			// other status re-enables both.
			if (mediaPlan.Status == MediaPlanStatus.Closed || mediaPlan.Status == MediaPlanStatus.Blocked) {
				mediaplanNameTextBox.ReadOnly = true;
				splitContainer3.Enabled = false;
			} else {
				mediaplanNameTextBox.ReadOnly = false;
				splitContainer3.Enabled = true;
			}

			// The version combo shows the manager version for None and Agreed and the traffic
			// manager version otherwise, matching the version panel's visibility below.
			showVersions.SelectedIndex =
				(mediaPlan.Status == MediaPlanStatus.None || mediaPlan.Status == MediaPlanStatus.Agreed) ? 0 : 1;

			changeTariffScaleMenuItem.Enabled = (mediaPlan.Status == MediaPlanStatus.None);
			versionSelectionPanel.Visible = (mediaPlan.Status != MediaPlanStatus.Agreed &&
			                                 mediaPlan.Status != MediaPlanStatus.None);

			SetAllowedStatuses();
			// currentStatus is updated before ApplyVersion and UpdateCost, so both see the new
			// status as already applied.
			currentStatus = mediaPlan.Status;
			ApplyVersion();
			UpdateCost();
			return true;
		}
	#endregion

		/// <summary>
		/// Works on the selected cells, or on the active cell when nothing is selected. It gathers
		/// the phonograms of this plan, asks for a replacement and applies it in the chosen
		/// version. Every path after BeginBatchModifications reaches EndBatchModifications,
		/// including the early return when the user declines.
		/// </summary>
		private void ChangeAtSelection() {
			if (mediaGridView == null) {
				return;
			}
			Cursor = Cursors.WaitCursor;
			mediaGridView.BeginBatchModifications();
			var phonogramsToChange = new List<Phonogram>();
			var blockLocations = new List<Point>();

			if (planningGrid.Selection.HasSelection) {
				foreach (CellLocation gridLocation in planningGrid.Selection.Cells) {
					// Point stores the media grid column as X and the row as Y, so GetBlock
					// receives the column first, while ChangeTrailers below receives Y, the row,
					// first.
					blockLocations.Add(new Point(planningGrid.ColumnMapping[gridLocation.Column],
					                             planningGrid.RowMapping[gridLocation.Row]));
				}
			} else if (planningGrid.ActiveCell != CellLocation.Empty) {
				blockLocations.Add(new Point(planningGrid.ColumnMapping[planningGrid.ActiveCell.Column],
					planningGrid.RowMapping[planningGrid.ActiveCell.Row]));
			}

			foreach (Point blockLocation in blockLocations) {
				GridBlock gridBlock = mediaGridView.GetBlock(blockLocation.X, blockLocation.Y);
				List<Phonogram> phonogramList = mediaGridView.GetPhonograms(gridBlock, true);

				foreach (Phonogram phonogram in phonogramList) {
					// Phonograms from other plans that share the block are left untouched.
					if (phonogram.MediaPlan != mediaGridView.MediaPlan) continue;
					// A phonogram found in several blocks is listed only once.
					if (!phonogramsToChange.Contains(phonogram)) {
						phonogramsToChange.Add(phonogram);
					}
				}
			}

			Cursor = Cursors.Default;

			// The replacement choices are a separate list holding every phonogram bound to this
			// form, not only those found in the selection.
			var replacementForm = new PhonogramReplacementForm {
				FindWhatTrailers = phonogramsToChange,
				ReplaceWithTrailers = new List<Phonogram>(phonograms)
			};
			if (replacementForm.ShowDialog() == DialogResult.OK) {

				if (MessageBox.Show(Resources.Str_AreYouSureDoReplacement, Resources.Str_Confirmation, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
					replacementForm.Dispose();
					mediaGridView.EndBatchModifications();
					return;
				}

				Cursor = Cursors.WaitCursor;
				// Index 0 edits the manager version; indexes 1 and 2 both edit the formal version.
				int version = (showVersions.SelectedIndex == 0) ? MediaPlanBlockVersion.VERSION_MANAGER : MediaPlanBlockVersion.VERSION_FORMAL;
				foreach (Point blockLocation in blockLocations) {
					mediaGridView.ChangeTrailers(blockLocation.Y, blockLocation.X, replacementForm.FindPhonogram,
					                             replacementForm.ReplacePhonograms, version);
				}
				Cursor = Cursors.Default;
			}
			replacementForm.Dispose();
			mediaGridView.EndBatchModifications();
		}

		/// <summary>
		/// Uses the formal version when the version panel is visible, that is for statuses other
		/// than None and Agreed, and the manager version otherwise. It loads the blocks for the
		/// whole plan period, then visits each day in turn.
		/// </summary>
		private void CheckInvalidBlocks() {
			var version = versionSelectionPanel.Visible ?
				MediaPlanBlockVersion.VERSION_FORMAL :
				MediaPlanBlockVersion.VERSION_MANAGER;
			mediaGridView.MediaGrid.LoadBlocks(mediaPlan.BeginDate, mediaPlan.EndDate);
			foreach (DateTime date in Utils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate)) {
				// Each day's block list is disposed at the end of its iteration by the using
				// statement.
				using (GridBlockList list = mediaGridView.MediaGrid[date]) {
					foreach (var pair in list.InvalidPhonograms) {
						if ((int)pair.Second["version"] != version) continue;
						if (pair.Second.Value.MediaPlan != mediaPlan) continue;
						// Sends one error message per invalid phonogram of this plan in the chosen
						// version; the format places start time, schedule name, phonogram text and
						// plan name in slots 0 to 3.
						component.CallbackTable.SendMessage(Dspot_Plugin.PluginMessageType.Error, string.Format("Cannot find grid block for phonogram \"{2}\" beginning at {0} on schedule {1} mediaplan {3}",
							pair.First, pair.Second.Value.MediaPlan.Schedule.Name, pair.Second.Value.Text, pair.Second.Value.MediaPlanName));
					}
				}
			}
		}
	}
}
