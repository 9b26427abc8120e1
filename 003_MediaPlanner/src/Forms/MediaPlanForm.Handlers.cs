/*
 * Handles the events of the media plan editing form. It copies user settings into the planning
 * grid and its three cell-detail panels, and moves the active cell from the scroll buttons. It
 * also runs the plan's status progress bar, toggles the block filters, and restarts cost
 * calculation when currency or discounts change. Status clicks go through statusButton_Click,
 * AskStatus and ApplyNewStatus, which share the currentStatus, initialStatus and statusButtons
 * fields. Close(true) sets DialogResult to OK only after TrySaveData succeeds, and FormClosing
 * rejects grid edits on any other result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using storm.controls;
using MediaPlanner.ObjectModel;
using storm.controls.planningGrid;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using MediaPlanner.Reports;

namespace MediaPlanner.Forms
{
	public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm
	{
		#region Grid

		/// <summary>
		/// Copies colors, mouse and click bindings and trailer styles from component.Settings onto
		/// the grid and the detail panels. Settings_Changed calls it again, so every binding list
		/// is rebuilt from the settings, and each panel's list is cleared before it is refilled.
		/// </summary>
		private void RefreshGridColors()
		{
			planningGrid.FullCellColor = component.Settings.FullCellColor;
			planningGrid.FullCellOutlineColor = component.Settings.FullCellOutlineColor;
			planningGrid.EmptyCellColor = component.Settings.EmptyCellColor;
			planningGrid.PartialCellColor = component.Settings.PartialCellColor;
			planningGrid.DisabledCellColor = component.Settings.DisabledCellColor;
			planningGrid.ConflictColor = component.Settings.ConflictColor;
			planningGrid.CommaColor = component.Settings.CommaColor;
			planningGrid.WeekendCellColor = component.Settings.WeekendCellColor;
			planningGrid.ClosedDayCellColor = component.Settings.ClosedDayCellColor;

			// Only the manager and formal block versions get a color of their own here.
			planningGrid.SetVersionColor(MediaPlanBlockVersion.VERSION_MANAGER, component.Settings.ManagerVersionColor);
			planningGrid.SetVersionColor(MediaPlanBlockVersion.VERSION_FORMAL, component.Settings.TrafficManagerVersionColor);

			// A setting can list several buttons, and GetBindings yields one binding per button.
			// An action with two configured buttons adds two bindings; one with no buttons adds
			// none.
			List<MouseActionBinding> bindings = new List<MouseActionBinding>();			
			bindings.AddRange(GetBindings(BaseGridMouseActions.NewSelection, component.Settings.NewSelectionButtons));
			bindings.AddRange(GetBindings(BaseGridMouseActions.AddSelection, component.Settings.AddSelectionButtons));
			bindings.AddRange(GetBindings(BaseGridMouseActions.BeginDragDrop, component.Settings.BeginDragDropButtons));
			planningGrid.SetMouseActionBindings(bindings.ToArray());

			List<ClickActionBinding> clickBindings = new List<ClickActionBinding>();
			clickBindings.AddRange(GetBindings(BaseGridClickActions.ShowContextMenu, component.Settings.ContextMenuButtons));
			clickBindings.AddRange(GetBindings(PlanningGridClickActions.AddTrailer, component.Settings.AddTrailerButtons));
			clickBindings.AddRange(GetBindings(SpecialClickActions.SetReleasedPhonograms, component.Settings.SetPhonogramReleasedClick));
			clickBindings.AddRange(GetBindings(SpecialClickActions.SetNotReleasedPhonograms, component.Settings.SetPhonogramNotReleasedClick));
			planningGrid.SetClickActionBindings(clickBindings.ToArray());

			// Detail panels get the same actions as the grid except AddTrailer, in place of the ones
			// they had.
			clickBindings = new List<ClickActionBinding>();
			clickBindings.AddRange(GetBindings(BaseGridClickActions.ShowContextMenu, component.Settings.ContextMenuButtons));
			clickBindings.AddRange(GetBindings(SpecialClickActions.SetReleasedPhonograms, component.Settings.SetPhonogramReleasedClick));
			clickBindings.AddRange(GetBindings(SpecialClickActions.SetNotReleasedPhonograms, component.Settings.SetPhonogramNotReleasedClick));
			previousCellDetails.ClickActionBindings.Clear();
			previousCellDetails.ClickActionBindings.AddRange(clickBindings);
			currentCellDetails.ClickActionBindings.Clear();
			currentCellDetails.ClickActionBindings.AddRange(clickBindings);
			nextCellDetails.ClickActionBindings.Clear();
			nextCellDetails.ClickActionBindings.AddRange(clickBindings);

			planningGrid.TrailerStyles[PlanningGridStyleSettings.Default] = component.Settings.DefaultTrailerStyle;
			planningGrid.TrailerStyles[PlanningGridStyleSettings.Released] = component.Settings.ReleasedTrailerStyle;
			planningGrid.TrailerStyles[PlanningGridStyleSettings.NotReleased] = component.Settings.NotReleasedTrailerStyle;
			planningGrid.TrailerStyles[PlanningGridStyleSettings.Bonus] = component.Settings.BonusReleaseStyle;
		}

		/// <summary>
		/// This is a lazy iterator: no binding is created until AddRange enumerates it, and an
		/// empty button list yields an empty sequence.
		/// </summary>
		internal static IEnumerable<MouseActionBinding> GetBindings(storm.controls.MouseAction action, IEnumerable<MouseButtonInfo> buttons)
		{
			foreach (MouseButtonInfo button in buttons)
			{
				yield return new MouseActionBinding(action, button);
			}
		}

		/// <summary>
		/// Click-action counterpart of the overload above; the argument types pick which one runs.
		/// </summary>
		private IEnumerable<ClickActionBinding> GetBindings(ClickAction action, IEnumerable<MouseClickInfo> buttons)
		{
			foreach (MouseClickInfo button in buttons)
			{
				yield return new ClickActionBinding(action, button);
			}
		}

		/// <summary>
		/// x is the column and y is the row in the visible grid. CellLocation takes (row, column),
		/// hence new CellLocation(y, x). A row outside 0 to the visible count minus 1 shows
		/// CellLocation.Empty; otherwise the visible position is turned into the grid's real
		/// location first.
		/// </summary>
		private void SetDetails(int x, int y, MediaPlanCellDetailsControl ctl)
		{
			if (y < 0 || y >= mediaGridView.GetVisibleRowsCount())
			{
				ctl.ShowDetails(CellLocation.Empty);
			}
			else
			{
				CellLocation loc = planningGrid.GetRealLocation(new CellLocation(y, x));
				ctl.ShowDetails(loc);
			}
			// The panel's buttons depend on whether any row of the trailers grid is selected.
			ctl.UpdateButtonState(trailersGrid.SelectedRows.Count != 0 );
		}

		#endregion Grid

		#region Button handlers

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close(false);
		}

		/// <summary>
		/// Any close that did not end with DialogResult.OK rolls back unsaved grid edits, including
		/// the window's close box. Close(true) sets OK only after a successful save, so saved
		/// changes are not rejected.
		/// </summary>
		private void MediaPlanForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK	&&	mediaGridView != null)
			{
				mediaGridView.RejectChanges();
			}
		}

		/// <summary>
		/// A row of 0 or below leaves the active cell where it is; otherwise it moves up one row in
		/// the same column.
		/// </summary>
		private void scrollUpButton_Click(object sender, EventArgs e)
		{
			if (planningGrid.ActiveCell.Row > 0)
			{
				planningGrid.ActiveCell = new CellLocation(planningGrid.ActiveCell.Row-1,planningGrid.ActiveCell.Column);
			}
		}

		private void scrollTopButton_Click(object sender, EventArgs e)
		{
			if (planningGrid.ActiveCell.Row > 0)
			{
				planningGrid.ActiveCell = new CellLocation(0, planningGrid.ActiveCell.Column);
			}
		}

		/// <summary>
		/// h is the last visible row. With 10 visible rows h is 9: from row 8 the cell moves to 9,
		/// and from row 9 or from a negative row nothing happens.
		/// </summary>
		private void scrollDownButton_Click(object sender, EventArgs e)
		{
			int h = mediaGridView.GetVisibleRowsCount() - 1;
			if (planningGrid.ActiveCell.Row < h && planningGrid.ActiveCell.Row >= 0)
			{
				planningGrid.ActiveCell = new CellLocation(planningGrid.ActiveCell.Row+1, planningGrid.ActiveCell.Column);
			}
		}

		/// <summary>
		/// Jumps straight to row h. With 10 visible rows, row 3 goes to row 9.
		/// </summary>
		private void scrollBottomButton_Click(object sender, EventArgs e)
		{
			int h = mediaGridView.GetVisibleRowsCount() - 1;
			if (planningGrid.ActiveCell.Row < h && planningGrid.ActiveCell.Row >= 0)
			{
				planningGrid.ActiveCell = new CellLocation(h, planningGrid.ActiveCell.Column);
			}
		}

		#endregion Button handlers

		#region Status

		/// <summary>
		/// Creates the status buttons in progress order. With SimplifiedMediaPlanStateCheck the
		/// Reserved and Approved steps are left out, giving five buttons instead of seven.
		/// </summary>
		private void InitStatuses()
		{
			statusButtons.Add(MediaPlanStatus.None, progressControl.CreateButton());
			statusButtons.Add(MediaPlanStatus.Agreed, progressControl.CreateButton());
			if (!component.Settings.SimplifiedMediaPlanStateCheck)
			{
				statusButtons.Add(MediaPlanStatus.Reserved, progressControl.CreateButton());
				statusButtons.Add(MediaPlanStatus.Approved, progressControl.CreateButton());

				statusButtons[MediaPlanStatus.Approved].Text = Resources.Str_MediaPlanApprovedStatus;
				statusButtons[MediaPlanStatus.Reserved].Text = Resources.Str_MediaPlanReservedStatus;
			}
			
			statusButtons.Add(MediaPlanStatus.ToAir, progressControl.CreateButton());
			statusButtons.Add(MediaPlanStatus.Closed, progressControl.CreateButton());
			statusButtons.Add(MediaPlanStatus.Blocked, progressControl.CreateButton());

			statusButtons[MediaPlanStatus.None].Text = Resources.Str_MediaPlanNoneStatus;
			statusButtons[MediaPlanStatus.Agreed].Text = Resources.Str_MediaPlanAgreedStatus;
			statusButtons[MediaPlanStatus.ToAir].Text = Resources.Str_MediaPlanToAirStatus;
			statusButtons[MediaPlanStatus.Closed].Text = Resources.Str_MediaPlanClosedStatus;
			statusButtons[MediaPlanStatus.Blocked].Text = Resources.Str_MediaPlanBlockedStatus;

			// initialStatus must be a key of statusButtons, or the Dictionary indexer throws
			// KeyNotFoundException. Under the simplified check, Reserved and Approved are not
			// keys.
			statusButtons[initialStatus].Status = ProgressStatus.Current;
			foreach (IProgressButton button in statusButtons.Values)
			{
				// Every button shares one handler, which finds the button's status again through
				// GetStatus.
				button.Click += new EventHandler(this.statusButton_Click);
				progressControl.Buttons.Add(button);
			}
		}

		/// <summary>
		/// Enables the transitions allowed from mediaPlan.Status. In full mode Agreed can go to
		/// None, Reserved or Approved, and ToAir to Approved, Closed or Blocked. In simplified mode
		/// Agreed can go to None or ToAir, and ToAir to Agreed, Closed or Blocked. Blocked can
		/// always go to ToAir or Closed, and Closed to ToAir.
		/// </summary>
		private void SetAllowedStatuses()
		{
			if (component.CheckPermission(Permissions.ChangeMediaPlanStatus, true))
			{
				statusButtons[MediaPlanStatus.None].Enabled = mediaPlan.Status == MediaPlanStatus.Agreed;
				statusButtons[MediaPlanStatus.Agreed].Enabled = mediaPlan.Status == MediaPlanStatus.None || mediaPlan.Status == MediaPlanStatus.Approved || mediaPlan.Status == MediaPlanStatus.Reserved || (mediaPlan.Status == MediaPlanStatus.ToAir && component.Settings.SimplifiedMediaPlanStateCheck) ;				
				if (!component.Settings.SimplifiedMediaPlanStateCheck)
				{
					statusButtons[MediaPlanStatus.Reserved].Enabled = mediaPlan.Status == MediaPlanStatus.Agreed || mediaPlan.Status == MediaPlanStatus.Approved;
					statusButtons[MediaPlanStatus.Approved].Enabled = mediaPlan.Status == MediaPlanStatus.Agreed || mediaPlan.Status == MediaPlanStatus.Reserved || mediaPlan.Status == MediaPlanStatus.ToAir;
				}
				statusButtons[MediaPlanStatus.ToAir].Enabled = (mediaPlan.Status == MediaPlanStatus.Agreed && component.Settings.SimplifiedMediaPlanStateCheck) || mediaPlan.Status == MediaPlanStatus.Approved || mediaPlan.Status == MediaPlanStatus.Closed || mediaPlan.Status == MediaPlanStatus.Blocked;
				statusButtons[MediaPlanStatus.Closed].Enabled = mediaPlan.Status == MediaPlanStatus.Blocked || mediaPlan.Status == MediaPlanStatus.ToAir;
				statusButtons[MediaPlanStatus.Blocked].Enabled = mediaPlan.Status == MediaPlanStatus.ToAir;
			}
			else
			{
				foreach (IProgressButton button in statusButtons.Values)
				{
					button.Enabled = false;
				}
			}
			// The current status's button stays enabled even without the permission. Clicking it
			// reverts to initialStatus, as statusButton_Click shows.
			statusButtons[mediaPlan.Status].Enabled = true;
		}

		private void statusButton_Click(object sender, EventArgs e)
		{
			IProgressButton newButton = (IProgressButton)sender;
			MediaPlanStatus newStatus = GetStatus(newButton);

			// Clicking the button of the status the form opened with, while it is still current,
			// changes nothing.
			if (newStatus == initialStatus && currentStatus == newStatus) 
				return;

			// Clicking the current button when it differs from the initial one reverts. For
			// example, initial Agreed and current Reserved: clicking Reserved targets Agreed, and
			// clicking Approved targets Approved.
			MediaPlanStatus targetStatus = newStatus == currentStatus ? initialStatus : newStatus;

            if (!AskStatus(currentStatus, targetStatus))
				return;

			// Reserved, when picked, needs a reservation term from the dialog; cancelling the dialog
			// leaves the status unchanged. The previous status is kept in PrevStatus.
			if (newStatus == MediaPlanStatus.Reserved && targetStatus == newStatus)
			{
				Reservation reserv = new Reservation(); 
				if (DialogResult.OK != reserv.ShowDialog())				
					return;

				mediaPlan.ReservTerm = reserv.ReservationTerm;
				mediaPlan.ReservDateFrom = DateTime.Now;
				mediaPlan.PrevStatus = currentStatus;
			}

			mediaPlan.Status = targetStatus;

			// Spots are checked only when the status being left ranks below Reserved in the enum's
			// order.
			if (currentStatus < MediaPlanStatus.Reserved)
				CheckSpotsByStatus();

			// oldStatus keeps the status from before ApplyNewStatus so its button can be toggled
			// back to Awaiting. If applying fails, mediaPlan.Status is set back to currentStatus
			// and the buttons are left as they were.
			MediaPlanStatus oldStatus = currentStatus;
			if (!ApplyNewStatus())
			{
				mediaPlan.Status = currentStatus;
				return;
			}

			// Buttons are swapped only after the status is applied: the button of the new status
			// becomes Current and the previous one Awaiting.
			SwitchStatus(statusButtons[targetStatus]);
			SwitchStatus(statusButtons[oldStatus]);
		}

		/// <summary>
		/// A same-status request returns false without asking. Otherwise the Yes/No box defaults to
		/// No, so pressing Enter declines. The parameter currentStatus hides the field of the same
		/// name.
		/// </summary>
		private bool AskStatus(MediaPlanStatus currentStatus, MediaPlanStatus newStatus)
		{
			if (currentStatus == newStatus)
			{
				return false;
			}
            return MessageBox.Show(
				string.Format(Resources.Str_StatusChangeConfirmation + " \"{0}\"?", statusButtons[newStatus].Text.ToLower()),
				Resources.Str_Confirmation,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.Yes;
		}

		/// <summary>
		/// Toggles a button between Awaiting and Current and leaves any other ProgressStatus as it
		/// is. Calling it on the target button and then on the old one swaps which button is
		/// Current.
		/// </summary>
		private static void SwitchStatus(IProgressButton button)
		{
			if (button == null)
				return;

			switch (button.Status)
			{
				case ProgressStatus.Awaiting:
					button.Status = ProgressStatus.Current;
					break;
				case ProgressStatus.Current:
					button.Status = ProgressStatus.Awaiting;
					break;
			}
		}

		private MediaPlanStatus GetCurrentStatus()
		{
			return currentStatus;
		}

		/// <summary>
		/// Reverse lookup by reference over the few entries in the map; a button that is not in the
		/// map gives None.
		/// </summary>
		private MediaPlanStatus GetStatus(IProgressButton button)
		{
			foreach (MediaPlanStatus status in statusButtons.Keys)
			{
				if (statusButtons[status] == button)
					return status;
			}
			return MediaPlanStatus.None;
		}

		/// <summary>
		/// Runs for each cell, so the whole trailer row takes ConflictColor when its phonogram has
		/// inner phonograms and at least one external phonogram carries RemovedFlag. The loop stops
		/// at the first flagged one.
		/// </summary>
		private void trailersGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{			
			DataGridView gridView = (DataGridView)sender;
			Phonogram ph = (Phonogram)gridView.Rows[e.RowIndex].DataBoundItem;
			if (ph != null && ph.InnerPhonograms.Count > 0)
			{
				foreach (ExternalPhonogram external in ph.GetExternalPhonograms())
				{
					if (external.RemovedFlag)
					{
						e.CellStyle.BackColor = component.Settings.ConflictColor;
						break;
					}
				}
			}
		}
		#endregion Status		

		/// <summary>
		/// The cost of a single block is taken from pureTariffication, not from tariffication.
		/// </summary>
		public decimal GetBlockCost(GridBlock block)
		{
			return pureTariffication.GetBlockCost(block, false);
		}
		
		/// <summary>
		/// Drops the cached grids of both tariffications when they exist, and starts costTimer so
		/// the cost is recalculated on its tick rather than here.
		/// </summary>
		private void currencyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (tariffication != null)
			{
				tariffication.DiscardGrid();
				pureTariffication.DiscardGrid();
			}

			costTimer.Start();
		}

		private void discountsGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Mono stores a typed value after CellValidated, so its range is checked here too.
			discountsGrid_CellValidated(sender, e);
			if (tariffication != null)
			{
				tariffication.DiscardGrid();
				pureTariffication.DiscardGrid();
			}

			costTimer.Start();			
		}

		/// <summary>
		/// Re-showing the panel's own location after AddSpot makes it list the newly added spot.
		/// </summary>
		private void CellDetailsControl_AddTrailer(object sender, EventArgs e)
		{
			MediaPlanCellDetailsControl ctl = (MediaPlanCellDetailsControl) sender;
			AddSpot();
			ctl.ShowDetails(ctl.CellLocation);
		}

		/// <summary>
		/// Index 0 gives the range MANAGER to MANAGER, index 1 gives FORMAL to FORMAL, and any
		/// other index gives MANAGER to FORMAL. The grid is read-only when the panel is visible and
		/// index 0 is chosen, or when it is visible, index 1 is chosen and ModifyVersion1MediaPlan
		/// is missing. It is also read-only when the panel is hidden and the own-plan or
		/// others'-plan Version0 permission is missing, and always when the plan opened Closed or
		/// Blocked.
		/// </summary>
		private void ApplyVersion()
		{
			if (mediaGridView == null)
				return;

			mediaGridView.SetVersionRange(showVersions.SelectedIndex == 1 ? MediaPlanBlockVersion.VERSION_FORMAL : MediaPlanBlockVersion.VERSION_MANAGER, showVersions.SelectedIndex == 0 ? MediaPlanBlockVersion.VERSION_MANAGER : MediaPlanBlockVersion.VERSION_FORMAL);
			mediaGridView.ReadOnly = (versionSelectionPanel.Visible && showVersions.SelectedIndex == 0 || versionSelectionPanel.Visible && showVersions.SelectedIndex == 1 && !component.CheckPermission(Permissions.ModifyVersion1MediaPlan, true) || !versionSelectionPanel.Visible && !component.CheckPermission((mediaPlan.User == component.GetCurrentUser())? Permissions.ModifyVersion0OwnMediaPlan : Permissions.ModifyVersion0OthersMediaPlan, true)
				|| initialStatus == MediaPlanStatus.Closed || initialStatus == MediaPlanStatus.Blocked);

		}

		/// <summary>
		/// SelectionChangeCommitted fires only on a user choice, while SelectedIndexChanged also
		/// fires on programmatic changes and only refreshes add parameters and cost.
		/// </summary>
		private void showVersions_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ApplyVersion();
		}

		

		#region Filter

		/// <summary>
		/// Each filter button shows or hides one block type according to its Checked state. The
		/// using block disposes the hourglass cursor once the grid has refiltered, even if
		/// refiltering throws.
		/// </summary>
		private void advertisingBlocksBtn_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Advertisement] = advertisingBlocksBtn.Checked;
			}
		}

		private void showBlocksBtn_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Show] = showBlocksBtn.Checked;
			}
		}

		private void newsBlocksBtn_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.News] = newsBlocksBtn.Checked;
			}
		}

		private void musicBlocksBtn_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Music] = musicBlocksBtn.Checked;
			}
		}

		private void untypedBlocksBtn_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters[GridBlockType.Undefined] = untypedBlocksBtn.Checked;
			}
		}

		/// <summary>
		/// Row and column hiding are separate switches on the same Filters object.
		/// </summary>
		private void onlyFilledRowsBtn_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters.HideEmptyRows = onlyFilledRowsBtn.Checked;
			}
		}

		private void onlyFilledColumnsBtn_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;

			using (new HourGlassCursor())
			{
				mediaGridView.Filters.HideEmptyColumns = onlyFilledColumnsBtn.Checked;
			}
		}

		#endregion Filter

		/// <summary>
		/// The scroll bar's new value is used directly as the row index, and only while a column is
		/// active.
		/// </summary>
		private void detailsScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			if (planningGrid.ActiveCell.Column >= 0)
			{
				planningGrid.ActiveCell = new CellLocation(e.NewValue, planningGrid.ActiveCell.Column);
			}
		}

		#region Discounts


		private void discountsGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// An edit in column 1 is committed at once, so its value reaches the data source and
		/// CellValueChanged fires without leaving the cell. Any dirty change also restarts cost
		/// calculation.
		/// </summary>
		private void discountsGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (discountsGrid.CurrentCell.ColumnIndex == 1)
			{
				discountsGrid.CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
			}

			tariffication.DiscardGrid();
			pureTariffication.DiscardGrid();
			costTimer.Start();
		}
		#endregion Discounts

		/// <summary>
		/// Grid colors and conflict marks both depend on the settings, so both are refreshed.
		/// </summary>
		private void Settings_Changed(object sender, EventArgs e)
		{
			RefreshGridColors();
			RefreshConflicts();
		}

		#region Save data

		/// <summary>
		/// Returns false and keeps the form open when saving fails. Cancelling puts back the status
		/// the plan opened with, undoing any status clicks in memory. The profile is saved before
		/// the form closes in both cases.
		/// </summary>
		public bool Close(bool saveData)
		{
			if (saveData)
			{
				if (TrySaveData())
				{
					mediaGridView.MediaGrid.ResetCache();
					DialogResult = DialogResult.OK;
				}
				else
				{
					return false;
				}
			}
			else
			{
				MediaPlan.Status = initialStatus;
				DialogResult = DialogResult.Cancel;
			}
			SaveProfile();
			Close();
			return true;
		}

		/// <summary>
		/// Returns false before writing anything if the plan has no tariff scale or fails
		/// validation. Change-log entries for existing plans are written while mediaPlan still
		/// holds its stored status, schedule and name, before they are overwritten below.
		/// </summary>
		public bool TrySaveData()
		{
			if (mediaPlan.TariffScale == null)
			{
				return false;
			}

			if (!ValidateData())
			{
				return false;
			}

			if (!mediaPlan.IsNew())
			{
				if (mediaPlan.Status != initialStatus)
				{
					// Reserved entries also record the reservation term, written as 0 when none is
					// set.
					if (mediaPlan.Status == MediaPlanStatus.Reserved)
						component.WriteLog(MediaPlan.Id.ToString(), initialStatus.ToString(), string.Format("{0}. Время бронирования:{1}час(а)", mediaPlan.Status.ToString(), mediaPlan.ReservTerm ?? 0), Actions.ChangeStatus);
					else
						component.WriteLog(MediaPlan.Id.ToString(), initialStatus.ToString(), mediaPlan.Status.ToString(), Actions.ChangeStatus);
				}
				Schedule selectedSchedule = (Schedule)schedulesComboBox.SelectedItem;
				if (selectedSchedule.Id != mediaPlan.Schedule.Id)
				{
					component.WriteLog(MediaPlan.Id.ToString(), mediaPlan.Schedule.Name, selectedSchedule.Name, Actions.ChangeSchedule);
				}
				if (MediaPlan.Name != this.mediaplanNameTextBox.Text)
				{
					component.WriteLog(MediaPlan.Id.ToString(), MediaPlan.Name, mediaplanNameTextBox.Text, Actions.ChangeMediaPlanName);
				}
			}

			// A plan that opened Closed or Blocked saves only its status. Name, cost, phonograms,
			// grid changes and discounts are not written.
			if (initialStatus == MediaPlanStatus.Blocked || initialStatus == MediaPlanStatus.Closed)
			{
				mediaPlan.Status = GetCurrentStatus();
				component.DataAccessor.UpdateMediaPlan(mediaPlan);		
				return true;
			}

			mediaPlan.Name = mediaplanNameTextBox.Text;
			mediaPlan.ModifyDate = DateTime.Now;
			if (mediaPlan.User == null)
			{
				mediaPlan.User = component.GetCurrentUser();	
			}

			mediaPlan.Status = GetCurrentStatus();
			// At Reserved or later in enum order, ReleasedCost is computed over the FORMAL version
			// with the discounts currently in the grid.
			if (mediaPlan.Status >= MediaPlanStatus.Reserved)
			{				
				tariffication.DiscardGrid();
				pureTariffication.DiscardGrid();				
				tariffication.Discounts = (Tariffication.UsedDiscountsList) discountsGrid.DataSource;
				pureTariffication.Discounts = tariffication.Discounts;
				mediaGridView.SetVersionRange(MediaPlanBlockVersion.VERSION_FORMAL, MediaPlanBlockVersion.VERSION_FORMAL);
				UpdateCost();
				mediaPlan.ReleasedCost = tariffication.GetCost(false);
			}

			// If the view is not MANAGER only, both tariffications are switched to count released
			// spots and the view is reset to MANAGER, and the cost is recomputed before it is
			// stored. CountReleasedOnly stays true afterwards.
			if (mediaGridView.FromVersion != MediaPlanBlockVersion.VERSION_MANAGER || mediaGridView.ToVersion != MediaPlanBlockVersion.VERSION_MANAGER)
			{
				tariffication.DiscardGrid();
				pureTariffication.DiscardGrid();
				tariffication.MediaGridView = mediaGridView;
				pureTariffication.MediaGridView = mediaGridView;
				tariffication.CountReleasedOnly = true;
				pureTariffication.CountReleasedOnly = true;
				mediaGridView.SetVersionRange(MediaPlanBlockVersion.VERSION_MANAGER, MediaPlanBlockVersion.VERSION_MANAGER);
				UpdateCost();
			}
			mediaPlan.Cost = cost;

			// A new plan gets today as both begin and end date and takes the id returned by
			// AddMediaPlan. Later log entries and the grid save use that id.
			if (mediaPlan.IsNew())
			{
				mediaPlan.BeginDate = DateTime.Today;
				mediaPlan.EndDate = DateTime.Today;
				mediaPlan.Id = component.DataAccessor.AddMediaPlan(mediaPlan);
				component.WriteLog("{NewMp}", "{CreateMediaPlan}", mediaPlan.Id.ToString(), Actions.CreateMediaPlan);
			}
			else
			{
				component.DataAccessor.UpdateMediaPlan(mediaPlan);
			}
			// Removed phonograms are deleted before the remaining ones are updated.
			foreach (Phonogram ph in phonograms.ReferenceSet.RemovedValues)
			{
				component.DataAccessor.DeletePhonogram(ph);
			}
			foreach (Phonogram ph in phonograms.ReferenceSet.Items)
			{				
				component.DataAccessor.UpdatePhonogram(ph);
			}
			mediaGridView.SaveChanges();

			{
                // Each discount row is logged with its id, name, value and enabled flag, and then
                // the whole list is written.
                Tariffication.UsedDiscountsList discounts = (Tariffication.UsedDiscountsList)discountsGrid.DataSource;
                foreach (UsedDiscount discountRow in discounts)
                {
                    component.WriteLog(mediaPlan.Id.ToString(), "{Discount}", string.Format("id:{0}; name:{1}; value:{2}; enable:{3}", discountRow.Id, discountRow.Name, discountRow.Value, discountRow.Enabled), Actions.ChangeDiscount);
                }
                discounts.Update(component);
				foreach (Phonogram ph in phonograms.ReferenceSet.Items)
				{
					ph.MediaPlan = mediaPlan;
				}
				// The reservation term, start and PrevStatus are cleared unless the saved status
				// is Reserved.
				if (mediaPlan.Status != MediaPlanStatus.Reserved)
				{
					mediaPlan.ReservTerm = null;
					mediaPlan.ReservDateFrom = null;
					mediaPlan.PrevStatus = null;
				}
				// The second UpdateMediaPlan writes the cleared reservation fields and whatever
				// RefreshMediaPlanDates set.
				component.DataAccessor.RefreshMediaPlanDates(mediaPlan);
				component.DataAccessor.UpdateMediaPlan(mediaPlan);
				return true;
			}
		}

		#endregion Save data

		private void beginPeriodPicker_ValueChanged(object sender, EventArgs e)
		{
			// Changing the begin date clears the error marks on both pickers.
			errorProvider.SetError(beginPeriodPicker, "");
			errorProvider.SetError(endPeriodPicker, "");
		}

		private void MediaPlanForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			UnRegisterShortcutEvents(component);
			if (mediaGridView != null)
			{
				mediaGridView.Dispose();
			}
			if (decrementTrailers != null)
			{
				decrementTrailers.Dispose();
			}
			if (lockEditor != null)
			{
				// The error handler is detached before Dispose so the lock editor no longer calls
				// back into this closing form.
				lockEditor.OnError -= lockEditor_OnError;
				lockEditor.Dispose();
			}
		}

		private void MediaPlanForm_Shown(object sender, EventArgs e)
		{
		}

		private void showVersions_SelectedIndexChanged(object sender, EventArgs e)
		{
			AdjustAddParameters();
			UpdateCost();
		}

		private void discountsGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
		}

		private void discountsGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Handling DataError keeps the grid from showing its default error dialog.
			e.Cancel = false;
		}

		private void discountsGrid_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			// Text in the value column that does not parse as a short, such as "abc" or "40000"
			// (above 32767), is replaced by the row's current Value, so the edit reverts.
			if (discountsGrid.Columns[e.ColumnIndex].Name == discountValueColumn.Name)
			{
				short value;
				if(!short.TryParse(e.Value.ToString(), out value))
				{                                          
					e.Value = ((UsedDiscount)discountsGrid.Rows[e.RowIndex].DataBoundItem).Value;
				}
			}
		}

		private void printBtn_Click(object sender, EventArgs e)
		{			
		}

		#region Report methods

		private void PrintGridReport()
		{
			// The schedule report covers the grid view over the period in the two pickers and uses
			// the grid's block occupation type.
			ScheduleReportForm printForm = new ScheduleReportForm(component);
			printForm.SelectMediaGridView(mediaGridView, beginPeriodPicker.Value, endPeriodPicker.Value);
			printForm.BlockOccupationType = mediaGridView.BlockOccupationType;
			ReportHelper.CallReport(component, ReportTypes.Schedule, printForm, true);
		}
		#endregion Report methods		
	}
}
