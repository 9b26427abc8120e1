/*
 * Drives the editor's grid and its spots. SetSchedule builds a MediaGridView over the schedule's
 * grid and the plan, then hands it to the planning grid, both tariff calculators and the three
 * detail panels; every later action works on that view. Spot actions map the selection or active
 * cell to real coordinates and wrap their changes in Begin/EndBatchModifications. They then log
 * the count through the host and rebuild the conflict list. The view's Changed event discards the
 * tariff grids and starts the cost timer, and UpdateCost reads the cost back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dspot_Plugin;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Reports;
using MediaPlanner.Utilities;
using storm.controls.planningGrid;

namespace MediaPlanner.Forms
{
	/// <summary>
	/// The editor's grid, spots, cost and saving: the members that the designer wires and the other
	/// parts of the form call.
	/// </summary>
	public partial class MediaPlanForm
	{
		/// <summary>
		/// Placement for new spots; AdjustAddParameters updates it from the index of the
		/// placementMethods combo.
		/// </summary>
		private TrailerPlacementMethod placementMethod = TrailerPlacementMethod.ClockBound;
		private bool bonus;
		/// <summary>
		/// Id the shortcuts are registered under. It is copied from the plan at registration, so
		/// removing the shortcuts and looking up keys use the same id even if the plan's id changes
		/// later.
		/// </summary>
		private int shortcutObjectId;
		/// <summary>
		/// Delegates registered with the host, kept so that UnRegisterShortcutEvents removes
		/// exactly the same instances; null while none are registered.
		/// </summary>
		private Dictionary<ShortCutType, EventHandler> shortcutHandlers;

		#region IMediaPlanEditor

		public Phonogram GetPhonogram(int number)
		{
			// Linear search by plan number; returns null when no phonogram of the plan has that
			// number.
			foreach (Phonogram phonogram in phonograms)
			{
				if (phonogram.PlanNumber == number)
					return phonogram;
			}
			return null;
		}

		#endregion

		#region Load, schedule and tariff scale

		private void MediaPlanForm_Load(object sender, EventArgs e)
		{
			// Grid settings are created on load and saved by SaveProfile.
			gridSettings = new GridSettings(component, this);

			Schedule schedule = mediaPlan.Schedule;
			schedulesComboBox.DisplayMember = "Name";
			// Every schedule from the data accessor is listed; a plan without a schedule falls
			// back to the first one returned.
			foreach (Schedule item in component.DataAccessor.GetSchedules())
			{
				schedulesComboBox.Items.Add(item);
				if (schedule == null)
					schedule = item;
			}
			// A stored plan changes its schedule only by moving it (the menu's move item).
			if (!mediaPlan.IsNew())
				schedulesComboBox.Enabled = false;
			// Builds the grid view; a null schedule, as when no schedules exist, leaves the form
			// without one.
			SetSchedule(schedule);
			CheckInvalidBlocks();
			planningGrid.DragOver += planningGrid_DragOver;
			planningGrid.DragDrop += planningGrid_DragDrop;
		}

		/// <summary>
		/// Shows the plan on a schedule's grid: the plan of a new media plan takes the schedule and
		/// its latest tariff scale; a moved plan has its schedule set already.
		/// </summary>
		public void SetSchedule(Schedule schedule)
		{
			if (schedule == null)
				return;
			// The combo entry is matched by id, because the plan's schedule object need not be one
			// of the listed instances.
			foreach (Schedule item in schedulesComboBox.Items)
			{
				if (item.Id == schedule.Id)
					schedulesComboBox.SelectedItem = item;
			}
			// Only a new plan, or one without a schedule, takes the given schedule; a stored plan
			// keeps its own.
			if (mediaPlan.IsNew() || mediaPlan.Schedule == null)
				mediaPlan.Schedule = schedule;

			// A missing scale, or a scale of another schedule, is replaced by the one the
			// tariffication returns for this schedule. A matching scale with no base costs is set
			// up in place.
			if (mediaPlan.TariffScale == null || mediaPlan.TariffScale.Schedule == null || mediaPlan.TariffScale.Schedule.Id != schedule.Id)
				mediaPlan.TariffScale = tariffication.GetTariffScale(schedule);
			else if (mediaPlan.TariffScale.BaseCosts.Count == 0)
				tariffication.SetupTariffScale(mediaPlan.TariffScale);
			// Shows the scale and rebinds the discounts before the new view exists, so the
			// calculators receive the discount list first.
			ApplyTariffScale();

			// The old view is detached from the grid, unhooked from Changed and disposed before
			// the new one is built, so nothing keeps handling a disposed view.
			if (mediaGridView != null)
			{
				planningGrid.MediaPlan = null;
				mediaGridView.Changed -= mediaGridView_Changed;
				mediaGridView.Dispose();
			}
			// The view covers the period chosen in the pickers, which need not be the plan's
			// stored dates.
			mediaGridView = new MediaGridView(component.GetMediaGrid(schedule), mediaPlan, this,
				beginPeriodPicker.Value, endPeriodPicker.Value);
			// The filters copy the toolbar buttons' states, so a rebuilt view shows the same kinds
			// of blocks as before.
			mediaGridView.Filters[GridBlockType.Advertisement] = advertisingBlocksBtn.Checked;
			mediaGridView.Filters[GridBlockType.Show] = showBlocksBtn.Checked;
			mediaGridView.Filters[GridBlockType.News] = newsBlocksBtn.Checked;
			mediaGridView.Filters[GridBlockType.Music] = musicBlocksBtn.Checked;
			mediaGridView.Filters[GridBlockType.Undefined] = untypedBlocksBtn.Checked;
			mediaGridView.Filters.HideEmptyRows = onlyFilledRowsBtn.Checked;
			mediaGridView.Filters.HideEmptyColumns = onlyFilledColumnsBtn.Checked;
			ApplyOccupationType();
			// Attached only once the view is set up; its handler discards the tariff grids and
			// starts the cost timer.
			mediaGridView.Changed += mediaGridView_Changed;

			// Both calculators and all three detail panels must receive the new view, or they keep
			// the disposed one.
			tariffication.MediaGridView = mediaGridView;
			pureTariffication.MediaGridView = mediaGridView;
			foreach (MediaPlanCellDetailsControl details in new[] { previousCellDetails, currentCellDetails, nextCellDetails })
				details.MediaGridView = mediaGridView;

			// ApplyVersion and AdjustAddParameters set the view's current version before the
			// planning grid receives the view.
			ApplyVersion();
			AdjustAddParameters();
			planningGrid.MediaPlan = mediaGridView;
			InitScrollBar();
			RefreshConflicts();
			UpdateCost();
		}

		/// <summary>
		/// Shows the plan's tariff scale and the discounts it offers.
		/// </summary>
		private void ApplyTariffScale()
		{
			TariffScale scale = mediaPlan.TariffScale;
			// The same discount list feeds the grid and both calculators, so edits made in the
			// grid reach the cost.
			Tariffication.UsedDiscountsList discounts = tariffication.GetUsedDiscounts(mediaPlan);
			discountsGrid.AutoGenerateColumns = false;
			discountsGrid.DataSource = discounts;
			tariffication.Discounts = discounts;
			pureTariffication.Discounts = discounts;
			// Shows the scale's abbreviation, begin date and type, or a no-scale text when the
			// plan has no scale.
			SelectedTariffScaleName.Text = scale == null ? Resources.Str_NoTariffScales :
				string.Format("{0} {1:d} ({2})", Resources.Str_TariffScaleAbbr, scale.BeginDate, scale.Type);
		}

		private void schedulesComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Schedule schedule = (Schedule)schedulesComboBox.SelectedItem;
			// Only a new plan reacts to a schedule chosen in the combo.
			if (schedule != null && mediaPlan.IsNew())
				SetSchedule(schedule);
		}

		private void changeTariffScaleMenuItem_Click(object sender, EventArgs e)
		{
			// Without a schedule there are no scales to offer.
			if (mediaPlan.Schedule == null)
				return;
			List<TariffScale> scales = component.DataAccessor.GetTariffScales(mediaPlan.Schedule);
			if (scales.Count == 0)
			{
				MessageBox.Show(Resources.Str_NoTariffScales, Resources.Str_Warning);
				return;
			}
			using (Form dialog = new Form())
			{
				ListBox list = new ListBox { Dock = DockStyle.Fill };
				foreach (TariffScale scale in scales)
				{
					// Each entry pairs its display text with the scale; DisplayMember "Key" shows
					// the text.
					int index = list.Items.Add(new KeyValuePair<string, TariffScale>(
						string.Format("{0} {1:d} ({2})", Resources.Str_TariffScaleAbbr, scale.BeginDate, scale.Type), scale));
					// Preselects the plan's current scale when it is among the listed scales.
					if (mediaPlan.TariffScale != null && scale.Id == mediaPlan.TariffScale.Id)
						list.SelectedIndex = index;
				}
				list.DisplayMember = "Key";
				Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
				dialog.Text = changeTariffScaleMenuItem.Text;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.ClientSize = new Size(300, 200);
				dialog.Controls.Add(list);
				dialog.Controls.Add(ok);
				dialog.AcceptButton = ok;
				// Closing the dialog, or confirming with nothing selected, changes nothing.
				if (dialog.ShowDialog(this) != DialogResult.OK || list.SelectedItem == null)
					return;
				TariffScale chosen = ((KeyValuePair<string, TariffScale>)list.SelectedItem).Value;
				// Choosing the current scale again changes nothing.
				if (mediaPlan.TariffScale != null && chosen.Id == mediaPlan.TariffScale.Id)
					return;
				if (MessageBox.Show(Resources.Str_TariffScaleChangeConfirmation, Resources.Str_Confirmation,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;
				// The change is logged only for a stored plan that already had a scale, with the
				// old and new scale ids.
				if (!mediaPlan.IsNew() && mediaPlan.TariffScale != null)
					component.WriteLog(mediaPlan.Id.ToString(), mediaPlan.TariffScale.Id.ToString(), chosen.Id.ToString(), Actions.ChangeTariffScale);
				// The chosen scale has its costs set up before it becomes the plan's scale and the
				// cost is recounted.
				tariffication.SetupTariffScale(chosen);
				mediaPlan.TariffScale = chosen;
				ApplyTariffScale();
				UpdateCost();
			}
		}

		public void RefreshCovenantee()
		{
			string name = mediaPlan.Covenantee != null ? mediaPlan.Covenantee.Name : string.Empty;
			covenanteeName.Text = name;
			// Title shows the plan name and covenantee, plus a read-only mark when the form is
			// view-only.
			Text = string.Format("{0}: {1} - {2}{3}", Resources.Str_MediaPlanTitle, mediaPlan.Name, name,
				viewonlyFlag ? " " + Resources.Str_ReadOnlyMark : string.Empty);
		}

		private void changePeriodButton_Click(object sender, EventArgs e)
		{
			// Uses the same check as ValidateData, so a reversed period is neither shown nor
			// saved.
			if (beginPeriodPicker.Value.Date > endPeriodPicker.Value.Date)
			{
				errorProvider.SetError(endPeriodPicker, Resources.Str_BeginPeriodMoreThanLast);
				return;
			}
			// The cost is counted over the plan's dates, so they follow the period shown; saving
			// narrows them to the placed spots.
			mediaPlan.BeginDate = beginPeriodPicker.Value.Date;
			mediaPlan.EndDate = endPeriodPicker.Value.Date;
			// Without a view only the plan's dates change.
			if (mediaGridView == null)
				return;
			using (new HourGlassCursor())
			{
				// The view takes the new period first; then both calculators drop their grids,
				// because the cost depends on the cells shown.
				mediaGridView.SetPeriod(mediaPlan.BeginDate, mediaPlan.EndDate);
				tariffication.DiscardGrid();
				pureTariffication.DiscardGrid();
				InitScrollBar();
				RefreshConflicts();
				UpdateCost();
			}
		}

		#endregion

		#region Grid view

		private void mediaGridView_Changed(object sender, EventArgs e)
		{
			// Any change to the view discards both calculators' grids; the cost itself is
			// recounted later through costTimer, not here.
			tariffication.DiscardGrid();
			pureTariffication.DiscardGrid();
			costTimer.Start();
			RefreshDetails();
		}

		/// <summary>
		/// The cells that an action applies to, in grid coordinates: the selection, or else the
		/// active cell.
		/// </summary>
		private IEnumerable<CellLocation> GetSelectionOrActiveCells()
		{
			// Selected cells win over the active cell. With neither a selection nor an active cell
			// the list is empty and callers change nothing.
			if (planningGrid.Selection.HasSelection)
				return planningGrid.Selection.Cells;
			List<CellLocation> result = new List<CellLocation>();
			if (planningGrid.ActiveCell != CellLocation.Empty)
				result.Add(planningGrid.ActiveCell);
			return result;
		}

		private void InitScrollBar()
		{
			// Example: with 10 visible rows and LargeChange 5, Maximum is 9 + 5 - 1 = 13, so the
			// largest value the bar can scroll to is 9, the last row.
			int rows = mediaGridView == null ? 0 : mediaGridView.GetVisibleRowsCount();
			detailsScrollBar.Minimum = 0;
			detailsScrollBar.Maximum = Math.Max(0, rows - 1) + detailsScrollBar.LargeChange - 1;
			// With no rows, Maximum is LargeChange - 1 and the bar is disabled.
			detailsScrollBar.Enabled = rows > 0;
			RefreshDetails();
		}

		/// <summary>
		/// The three detail panels show the active cell and the cells above and below it.
		/// </summary>
		private void RefreshDetails()
		{
			if (mediaGridView == null)
				return;
			CellLocation active = planningGrid.ActiveCell;
			// An active cell beyond the current row or column mapping, for instance after filters
			// hid rows, clears all three panels and the label.
			if (active == CellLocation.Empty || active.Row >= planningGrid.RowMapping.Count || active.Column >= planningGrid.ColumnMapping.Count)
			{
				previousCellDetails.ShowDetails(CellLocation.Empty);
				currentCellDetails.ShowDetails(CellLocation.Empty);
				nextCellDetails.ShowDetails(CellLocation.Empty);
				selectionDetailsLabel.Text = string.Empty;
				return;
			}
			SetDetails(active.Column, active.Row - 1, previousCellDetails);
			SetDetails(active.Column, active.Row, currentCellDetails);
			SetDetails(active.Column, active.Row + 1, nextCellDetails);
			// The scroll bar follows the active row only while that row lies within its range.
			if (active.Row <= detailsScrollBar.Maximum)
				detailsScrollBar.Value = active.Row;
			// The mappings turn the grid's visible column and row into the view's real ones for
			// the date and the row header.
			selectionDetailsLabel.Text = string.Format("{0:d} {1}", mediaGridView.GetColumnDate(planningGrid.ColumnMapping[active.Column]),
				mediaGridView.GetRowHeader(planningGrid.RowMapping[active.Row]));
		}

		private void planningGrid_ActiveCellChanged(object sender, EventArgs e)
		{
			RefreshDetails();
		}

		private void planningGrid_PerformingClickAction(object sender, ClickActionEventArgs e)
		{
			// Clicks outside any cell, or before a view exists, are left to the grid.
			if (mediaGridView == null || e.Location == CellLocation.Empty)
				return;
			bool inSelection = false;
			// Checks whether the clicked cell belongs to the selection.
			foreach (CellLocation cell in planningGrid.Selection.Cells)
				inSelection |= cell == e.Location;
			if (e.Action == PlanningGridClickActions.AddTrailer)
			{
				// A click outside the selection moves the active cell to the clicked cell before
				// adding.
				if (!inSelection)
					planningGrid.ActiveCell = e.Location;
				AddSpot();
				e.Handled = true;
			}
			else if (e.Action == SpecialClickActions.SetReleasedPhonograms || e.Action == SpecialClickActions.SetNotReleasedPhonograms)
			{
				if (!inSelection && planningGrid.ActiveCell != e.Location)
					planningGrid.ActiveCell = e.Location;
				// Passes true for the released action and false for the not-released one.
				SetSpotsParameter("released", e.Action == SpecialClickActions.SetReleasedPhonograms, Actions.ChangeSpotStatus);
				e.Handled = true;
			}
		}

		private void planningGrid_PerformingMouseAction(object sender, MouseActionEventArgs e)
		{
		}

		/// <summary>
		/// Spots dragged from this grid's cells may be dropped on an editable grid.
		/// </summary>
		private void planningGrid_DragOver(object sender, DragEventArgs e)
		{
			bool editable = !viewonlyFlag && mediaGridView != null && !mediaGridView.ReadOnly;
			// Only data that carries this very grid under the PlanningGrid type name is accepted,
			// so drags from another grid are refused.
			e.Effect = editable && e.Data.GetData(typeof(PlanningGrid).FullName) == planningGrid ?
				DragDropEffects.Move : DragDropEffects.None;
		}

		/// <summary>
		/// Moves the plan's spots of the dragged cells (the selection, or the active cell) so that
		/// the active cell lands on the cell dropped on.
		/// </summary>
		private void planningGrid_DragDrop(object sender, DragEventArgs e)
		{
			// A refused drag, or one with no active cell to measure from, drops nothing.
			if (e.Effect != DragDropEffects.Move || planningGrid.ActiveCell == CellLocation.Empty)
				return;
			// Screen coordinates from the event are converted to the grid's client coordinates
			// before the hit test.
			CellLocation target = planningGrid.GetCellAt(planningGrid.PointToClient(new Point(e.X, e.Y)));
			if (target == CellLocation.Empty)
				return;
			// The offset is measured from the active cell. For example, with the active cell at
			// row 2, column 1, a drop on row 5, column 1 moves the spots three rows down.
			MoveSpots(target.Row - planningGrid.ActiveCell.Row, target.Column - planningGrid.ActiveCell.Column);
		}

		private void MoveSpots(int rows, int columns)
		{
			// Nothing moves in read-only mode or for a zero offset.
			if (mediaGridView == null || viewonlyFlag || mediaGridView.ReadOnly || (rows == 0 && columns == 0))
				return;
			// For a move down, the comparer puts higher rows first. Moving rows 3 and 4 down by
			// one therefore moves row 4 to 5 first, and only then row 3 to 4.
			List<CellLocation> cells = new List<CellLocation>(GetSelectionOrActiveCells());
			// Cells are moved from the far end first, so that no spot is moved twice.
			cells.Sort((a, b) => (b.Row - a.Row) * Math.Sign(rows) + (b.Column - a.Column) * Math.Sign(columns));
			int moved = 0;
			mediaGridView.BeginBatchModifications();
			foreach (CellLocation cell in cells)
			{
				// Cells whose target lies outside the grid's mapped rows or columns are skipped,
				// and their spots stay where they are.
				int row = cell.Row + rows, column = cell.Column + columns;
				if (row < 0 || column < 0 || row >= planningGrid.RowMapping.Count || column >= planningGrid.ColumnMapping.Count)
					continue;
				// Both ends are converted from grid to real view coordinates, since the grid may
				// hide filtered rows and columns.
				CellLocation from = planningGrid.GetRealLocation(cell);
				CellLocation to = planningGrid.GetRealLocation(new CellLocation(row, column));
				// MoveTrailers takes the row before the column, unlike GetBlock, which takes the
				// column first.
				if (mediaGridView.MoveTrailers(from.Row, from.Column, to.Row, to.Column))
					moved++;
			}
			mediaGridView.EndBatchModifications();
			if (moved > 0)
			{
				// The log records how many cells had spots moved.
				component.WriteLog(mediaPlan.Id.ToString(), string.Empty, moved.ToString(), Actions.MoveSpot);
				// The active cell follows the moved spots by the same offset.
				planningGrid.ActiveCell = new CellLocation(planningGrid.ActiveCell.Row + rows, planningGrid.ActiveCell.Column + columns);
				RefreshConflicts();
			}
		}

		private void planningGrid_ShowingContextMenu(object sender, EventArgs e)
		{
			UpdateContextMenu(false);
		}

		private void planningGrid_ShowingSpotContextMenu(object sender, EventArgs e)
		{
			UpdateContextMenu(true);
		}

		/// <summary>
		/// Editing items are enabled only for an editable grid, spot items only for a click on a
		/// spot, and pasting only when the clipboard holds copied spots.
		/// </summary>
		private void UpdateContextMenu(bool onSpot)
		{
			// Same editability test as for dragging.
			bool editable = !viewonlyFlag && mediaGridView != null && !mediaGridView.ReadOnly;
			foreach (ToolStripItem item in planningGrid.ContextMenu.Items)
			{
				MpShortcut shortcut = item.Tag as MpShortcut;
				if (shortcut != null)
					item.Enabled = editable || shortcut.ShortCutType == ShortCutType.SpotPlay || shortcut.ShortCutType == ShortCutType.HelpMenuItem;
			}
			// The position item is looked up by name and may be absent.
			ToolStripItem position = planningGrid.ContextMenu.Items["Position"];
			if (position != null)
				position.Enabled = editable && onSpot;
			// Pasting needs copied spots in the buffer and an editable grid; both paste items
			// share the same state.
			PasteWithAppend.Enabled = editable && GridBlocksBuffer.IsContainsSpots();
			PasteWithRewrite.Enabled = PasteWithAppend.Enabled;
		}

		private void planningGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+C and Ctrl+Insert copy. Ctrl+V and Shift+Insert paste with rewrite, but only
			// into an editable view; the key is marked handled either way.
			if ((e.Control && e.KeyCode == Keys.C) || (e.Control && e.KeyCode == Keys.Insert))
			{
				SpotsCopy();
				e.Handled = true;
			}
			else if ((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
			{
				if (mediaGridView != null && !mediaGridView.ReadOnly)
					SpotsPaste(GridBlocksXmlFormat.AppendType.Rewrite);
				e.Handled = true;
			}
			else if (component.GetShortcutByKeyCode(shortcutObjectId, (int)e.KeyData) != null)
			{
				component.CallShortcutEvent(shortcutObjectId, (int)e.KeyData);
				e.Handled = true;
			}
		}

		private void planningGrid_KeyUp(object sender, KeyEventArgs e)
		{
		}

		private void planningGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void CallEvent(object sender, EventArgs e)
		{
			// Menu items carry their MpShortcut in Tag; the item's own object id and code are
			// passed to the host.
			MpShortcut shortcut = (MpShortcut)((ToolStripItem)sender).Tag;
			component.CallShortcutEvent(shortcut.ShortCutObjectId, shortcut.ShortCutCode);
		}

		#endregion

		#region Shortcuts

		private void RegisterShortcutEvents(MediaPlannerControl component)
		{
			shortcutObjectId = mediaPlan.Id;
			// Each shortcut calls the same method the menu or mouse uses. Setting released to null
			// puts spots back in the common state, and the position shortcuts set the placement
			// method through SetSpotsParameter.
			shortcutHandlers = new Dictionary<ShortCutType, EventHandler>
			{
				{ ShortCutType.SpotInsert, delegate { AddSpot(); } },
				{ ShortCutType.SpotReplace, delegate { if (!viewonlyFlag) ChangeAtSelection(); } },
				{ ShortCutType.SpotDelete, delegate { DeleteSpots(false); } },
				{ ShortCutType.SpotsDelete, delegate { DeleteSpots(true); } },
				{ ShortCutType.SpotPlay, delegate { PlayPhonogram(GetActiveSpot()); } },
				{ ShortCutType.SpotAsBonused, delegate { SetSpotsParameter("is_bonus", true, Actions.ChangeSpotBonusState); } },
				{ ShortCutType.SpotAsUnBonused, delegate { SetSpotsParameter("is_bonus", false, Actions.ChangeSpotBonusState); } },
				{ ShortCutType.SpotAsCommonState, delegate { SetSpotsParameter("released", null, Actions.ChangeSpotStatus); } },
				{ ShortCutType.SpotAsUnExitState, delegate { SetSpotsParameter("released", false, Actions.ChangeSpotStatus); } },
				{ ShortCutType.MarkAsExportedAd, delegate { SetSpotsParameter("released", true, Actions.ChangeSpotStatus); } },
				{ ShortCutType.SpotToFirstPosition, delegate { SetSpotsParameter("placementMethod", TrailerPlacementMethod.FirstInBlock, Actions.MoveSpot); } },
				{ ShortCutType.SpotToSecondPosition, delegate { SetSpotsParameter("placementMethod", TrailerPlacementMethod.SecondInBlock, Actions.MoveSpot); } },
				{ ShortCutType.SpotToThirdPosition, delegate { SetSpotsParameter("placementMethod", TrailerPlacementMethod.ThirdInBlock, Actions.MoveSpot); } },
				{ ShortCutType.SpotToLastPosition, delegate { SetSpotsParameter("placementMethod", TrailerPlacementMethod.LastInBlock, Actions.MoveSpot); } },
				{ ShortCutType.ShowGridEmptyRows, delegate { onlyFilledRowsBtn.Checked = !onlyFilledRowsBtn.Checked; onlyFilledRowsBtn_Click(onlyFilledRowsBtn, EventArgs.Empty); } },
			};
			// Each handler is registered with the host under the stored id.
			foreach (KeyValuePair<ShortCutType, EventHandler> pair in shortcutHandlers)
				component.CreateShortcutEvent(shortcutObjectId, pair.Key, pair.Value);
		}

		private void UnRegisterShortcutEvents(MediaPlannerControl component)
		{
			// Calling it a second time, or before registration, does nothing.
			if (shortcutHandlers == null)
				return;
			foreach (KeyValuePair<ShortCutType, EventHandler> pair in shortcutHandlers)
				component.RemoveShortcutEvent(shortcutObjectId, pair.Key, pair.Value);
			shortcutHandlers = null;
		}

		#endregion

		#region Spots

		private Phonogram SelectedPhonogram
		{
			// Current row of the phonogram list's binding source; null when the list is empty or
			// the current item is not a Phonogram.
			get { return trailersSource.Current as Phonogram; }
		}

		/// <summary>
		/// Placement and bonus of new spots, and the version they go to.
		/// </summary>
		private void AdjustAddParameters()
		{
			// The combo's index is cast directly, so its items must follow the order of the
			// TrailerPlacementMethod values.
			if (placementMethods.SelectedIndex >= 0)
				placementMethod = (TrailerPlacementMethod)placementMethods.SelectedIndex;
			bonus = bonusCheckBox.Checked;
			if (mediaGridView != null)
			{
				// The first showVersions entry means the manager version; any other index means
				// the formal version.
				mediaGridView.CurrentVersion = showVersions.SelectedIndex == 0 ?
					MediaPlanBlockVersion.VERSION_MANAGER : MediaPlanBlockVersion.VERSION_FORMAL;
			}
		}

		private void placementMethods_SelectedIndexChanged(object sender, EventArgs e)
		{
			AdjustAddParameters();
		}

		private void bonusCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			AdjustAddParameters();
		}

		/// <summary>
		/// Places the phonogram chosen in the list into the selected cells, or the active cell.
		/// </summary>
		private void AddSpot()
		{
			// Adding needs an editable view.
			if (mediaGridView == null || viewonlyFlag || mediaGridView.ReadOnly)
				return;
			Phonogram phonogram = SelectedPhonogram;
			if (phonogram == null)
			{
				MessageBox.Show(Resources.Str_PhonogramNotSelected, Resources.Str_Warning);
				return;
			}
			int added = 0;
			// The additions are grouped between BeginBatchModifications and EndBatchModifications.
			mediaGridView.BeginBatchModifications();
			foreach (CellLocation cell in GetSelectionOrActiveCells())
			{
				CellLocation real = planningGrid.GetRealLocation(cell);
				// Counts the cells where AddTrailer succeeds; for example, three selected cells
				// with one refused log count:2.
				if (mediaGridView.AddTrailer(real.Row, real.Column, phonogram, placementMethod, bonus))
					added++;
			}
			mediaGridView.EndBatchModifications();
			if (added > 0)
			{
				// The log detail holds the phonogram's plan identifier and the number of cells.
				component.WriteLog(mediaPlan.Id.ToString(), string.Empty,
					string.Format("spot:{0} count:{1}", phonogram.PlanIdentifier, added), Actions.AddSpot);
				RefreshConflicts();
			}
		}

		/// <summary>
		/// Removes the spot chosen in the active cell, or, for all or with no spot chosen, the
		/// plan's spots of the selected cells.
		/// </summary>
		private void DeleteSpots(bool all)
		{
			if (mediaGridView == null || viewonlyFlag || mediaGridView.ReadOnly)
				return;
			int removed = 0;
			mediaGridView.BeginBatchModifications();
			// With a spot chosen (TrailerIndex >= 0) in the active cell, only that spot goes;
			// otherwise, or for all, every cell of the selection or the active cell is cleared.
			if (!all && planningGrid.ActiveCell != CellLocation.Empty && planningGrid.TrailerIndex >= 0)
			{
				CellLocation real = planningGrid.GetRealLocation(planningGrid.ActiveCell);
				if (mediaGridView.RemoveTrailer(real.Row, real.Column, planningGrid.TrailerIndex))
					removed++;
			}
			else
			{
				foreach (CellLocation cell in GetSelectionOrActiveCells())
				{
					CellLocation real = planningGrid.GetRealLocation(cell);
					// Counts cells, not spots: a cell that loses three spots adds one.
					if (mediaGridView.RemoveTrailers(real.Row, real.Column))
						removed++;
				}
			}
			mediaGridView.EndBatchModifications();
			if (removed > 0)
			{
				component.WriteLog(mediaPlan.Id.ToString(), removed.ToString(), string.Empty, Actions.DeleteSpot);
				RefreshConflicts();
			}
		}

		/// <summary>
		/// Sets a parameter of the spot chosen in the active cell, or of the plan's spots in the
		/// selected cells.
		/// </summary>
		private void SetSpotsParameter(string parameter, object value, Actions action)
		{
			if (mediaGridView == null || viewonlyFlag || mediaGridView.ReadOnly)
				return;
			bool changed = false;
			mediaGridView.BeginBatchModifications();
			foreach (CellLocation cell in GetSelectionOrActiveCells())
			{
				// The chosen spot index is used only for the active cell when there is no
				// selection; any other cell is passed -1 rather than a spot index.
				int trailerIndex = !planningGrid.Selection.HasSelection && cell == planningGrid.ActiveCell ? planningGrid.TrailerIndex : -1;
				CellLocation real = planningGrid.GetRealLocation(cell);
				// Once one cell reports a change, changed stays true.
				changed |= mediaGridView.SetTrailersParameter(real.Row, real.Column, trailerIndex, parameter, value);
			}
			mediaGridView.EndBatchModifications();
			if (changed)
			{
				// Logs the parameter name and the value as text; a null value is logged as an
				// empty string.
				component.WriteLog(mediaPlan.Id.ToString(), parameter, Convert.ToString(value), action);
				RefreshConflicts();
			}
		}

		/// <summary>
		/// The phonogram of the spot chosen in the active cell, or the one chosen in the list.
		/// </summary>
		private Phonogram GetActiveSpot()
		{
			if (mediaGridView != null && planningGrid.ActiveCell != CellLocation.Empty && planningGrid.TrailerIndex >= 0)
			{
				CellLocation real = planningGrid.GetRealLocation(planningGrid.ActiveCell);
				List<ReferenceSet<Phonogram>.ReferenceItem> items = mediaGridView.GetTrailerItems(mediaGridView.GetBlock(real.Column, real.Row));
				// An index beyond the cell's items falls back to the phonogram chosen in the list.
				if (planningGrid.TrailerIndex < items.Count)
					return items[planningGrid.TrailerIndex].Value;
			}
			return SelectedPhonogram;
		}

		private void OnChangeSpotProps(object sender, EventArgs e)
		{
			// Redraws the view after a detail panel changed a spot.
			if (mediaGridView != null)
				mediaGridView.RefreshAll();
		}

		private void UpdatePositioning()
		{
			if (mediaGridView != null)
				mediaGridView.RefreshAll();
			RefreshConflicts();
		}

		/// <summary>
		/// Leaving the draft statuses, the plan's spots whose sound is marked deleted are reported.
		/// </summary>
		private void CheckSpotsByStatus()
		{
			List<string> removed = new List<string>();
			foreach (Phonogram phonogram in phonograms)
			{
				// Only the plan's own phonogram list is checked, not what the grid holds.
				if (phonogram.RemovedFlag)
					removed.Add(phonogram.PlanIdentifier + ". " + phonogram.Text);
			}
			if (removed.Count > 0)
				MessageBox.Show(Resources.Str_PhonogramMarkedDeleted + "\n" + string.Join("\n", removed.ToArray()),
					Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Lists the conflicts of the plan's blocks in the period: overfull blocks, a phonogram
		/// placed twice in a block, and more than one spot on a fixed place.
		/// </summary>
		private void RefreshConflicts()
		{
			conflicts.Items.Clear();
			if (mediaGridView == null)
				return;
			// Every block of the view is visited column by column, and blocks without spots are
			// skipped.
			for (int column = 0; column < mediaGridView.ColumnsCount; column++)
			{
				for (int row = 0; row < mediaGridView.RowsCount; row++)
				{
					GridBlock block = mediaGridView.GetBlock(column, row);
					List<ReferenceSet<Phonogram>.ReferenceItem> items = mediaGridView.GetTrailerItems(block);
					if (items.Count == 0)
						continue;
					string place = string.Format("{0:dd.MM} {1}: ", block.Date, mediaGridView.GetRowHeader(row));
					int seconds = 0;
					foreach (Phonogram phonogram in mediaGridView.GetPhonograms(block, true))
						seconds += phonogram.Duration;
					// Phonogram durations are compared, multiplied by 1000, with the block's
					// Duration. Spots of 20 and 15 in a block of 30000 give 35000 > 30000, so an
					// overflow is reported.
					if (seconds * 1000 > block.Duration)
						conflicts.Items.Add(place + Resources.Str_BlockLengthOverflow);
					List<Phonogram> placed = new List<Phonogram>();
					Dictionary<TrailerPlacementMethod, int> places = new Dictionary<TrailerPlacementMethod, int>();
					foreach (ReferenceSet<Phonogram>.ReferenceItem item in items)
					{
						// Each repeat of a phonogram in the block adds one entry, so three copies
						// give two entries.
						if (placed.Contains(item.Value))
							conflicts.Items.Add(place + Utils.ConflictToString(ObjectModel.Conflicts.IdenticalPhonogram));
						placed.Add(item.Value);
						// Spots without a placementMethod count as clock-bound, a place that is
						// not checked below.
						TrailerPlacementMethod method = item["placementMethod"] == null ? TrailerPlacementMethod.ClockBound :
							(TrailerPlacementMethod)Convert.ToInt32(item["placementMethod"]);
						int count;
						// TryGetValue leaves count at 0 for a method not seen yet, so the first
						// spot stores 1.
						places.TryGetValue(method, out count);
						places[method] = count + 1;
					}
					// Only the four fixed places are checked, and each over-full place gives one
					// line however many spots share it.
					AddPlaceConflict(places, TrailerPlacementMethod.FirstInBlock, place + Resources.Str_MoreThenOneFirstTrailer);
					AddPlaceConflict(places, TrailerPlacementMethod.SecondInBlock, place + Resources.Str_MoreThenOneSecondTrailer);
					AddPlaceConflict(places, TrailerPlacementMethod.ThirdInBlock, place + Resources.Str_MoreThenOneThirdTrailer);
					AddPlaceConflict(places, TrailerPlacementMethod.LastInBlock, place + Resources.Str_MoreThenOneLastTrailer);
				}
			}
		}

		private void AddPlaceConflict(Dictionary<TrailerPlacementMethod, int> places, TrailerPlacementMethod method, string text)
		{
			int count;
			if (places.TryGetValue(method, out count) && count > 1)
				conflicts.Items.Add(text);
		}

		#endregion

		#region Phonograms list

		private void trailersGrid_SelectionChanged(object sender, EventArgs e)
		{
			// The panels' add buttons are enabled only while a phonogram row is selected.
			bool selected = trailersGrid.SelectedRows.Count != 0;
			previousCellDetails.UpdateButtonState(selected);
			currentCellDetails.UpdateButtonState(selected);
			nextCellDetails.UpdateButtonState(selected);
		}

		private void trailersGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Double clicks on the header row (index -1) are ignored.
			if (e.RowIndex >= 0)
				AddSpot();
		}

		private void trailersToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}

		private void addTrailerMenuItem1_Click(object sender, EventArgs e)
		{
			AddPhonogram(TrailerShowType.Show);
		}

		private void addTrailerMenuItem2_Click(object sender, EventArgs e)
		{
			AddPhonogram(TrailerShowType.DirectInclusion);
		}

		private void addTrailerMenuItem3_Click(object sender, EventArgs e)
		{
			AddPhonogram(TrailerShowType.Sponsoring);
		}

		/// <summary>
		/// A new phonogram of the plan takes the next plan number.
		/// </summary>
		private void AddPhonogram(TrailerShowType type)
		{
			Phonogram phonogram = PhonogramInput.Get(component, type);
			// A cancelled input adds nothing.
			if (phonogram == null)
				return;
			// The new number is one past the highest: numbers 1, 2 and 5 give 6, and an empty list
			// gives 1.
			short number = 0;
			foreach (Phonogram item in phonograms)
				number = Math.Max(number, item.PlanNumber);
			phonogram.PlanNumber = (short)(number + 1);
			phonogram.MediaPlan = mediaPlan;
			if (mediaPlan.Covenantee != null)
				phonogram.CovenanteeID = mediaPlan.Covenantee.Id;
			phonograms.Add(phonogram);
			// Moves the list to its last row, where the new phonogram was appended.
			trailersSource.Position = phonograms.Count - 1;
		}

		private void changeTrailerToolStripButton_Click(object sender, EventArgs e)
		{
			Phonogram phonogram = SelectedPhonogram;
			if (phonogram == null)
				return;
			if (PhonogramInput.Edit(component, phonogram, this))
			{
				// Redraws the edited row and the grid, whose cells show the phonogram's text.
				trailersSource.ResetCurrentItem();
				if (mediaGridView != null)
					mediaGridView.RefreshAll();
			}
		}

		/// <summary>
		/// A phonogram placed in the grid cannot be removed from the plan.
		/// </summary>
		private void removeTrailerToolStripButton_Click(object sender, EventArgs e)
		{
			Phonogram phonogram = SelectedPhonogram;
			if (phonogram == null || mediaGridView == null)
				return;
			// The view's cells are searched by plan number first; then the data accessor is asked
			// whether the phonogram is in use.
			for (int column = 0; column < mediaGridView.ColumnsCount; column++)
			{
				for (int row = 0; row < mediaGridView.RowsCount; row++)
				{
					foreach (ReferenceSet<Phonogram>.ReferenceItem item in mediaGridView.GetTrailerItems(mediaGridView.GetBlock(column, row)))
					{
						if (item.Value.PlanNumber == phonogram.PlanNumber)
						{
							MessageBox.Show(Resources.Str_PhonogramIsInUse, Resources.Str_Warning);
							return;
						}
					}
				}
			}
			if (component.DataAccessor.CheckPhonogramInUse(phonogram))
			{
				MessageBox.Show(Resources.Str_PhonogramIsInUse, Resources.Str_Warning);
				return;
			}
			if (MessageBox.Show(Resources.Str_PhonogramRemoveConfirmation, Resources.Str_Confirmation,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			phonograms.Remove(phonogram);
		}

		private void playTrailerToolStripButton_Click(object sender, EventArgs e)
		{
			PlayPhonogram(SelectedPhonogram);
		}

		private void PlayPhonogram(Phonogram phonogram)
		{
			// Sponsoring phonograms are not played. Any other phonogram plays each of its host
			// phonograms in turn through the host callback, with this form's window handle.
			if (phonogram == null || phonogram.Type == TrailerShowType.Sponsoring)
				return;
			foreach (ExternalPhonogram external in phonogram.GetExternalPhonograms())
				component.CallbackTable.PlayTrailer(Handle.ToInt32(), external.Id);
		}

		#endregion

		#region Cost and discounts

		/// <summary>
		/// Shows the cost of the plan's spots with and without the discounts, their number, and the
		/// bonus spots.
		/// </summary>
		private void UpdateCost()
		{
			if (mediaGridView == null || tariffication == null || tariffication.Discounts == null)
			{
				cost = null;
				costTextBox.Text = string.Empty;
				totalCostWithoutDiscoutsTextBox.Text = string.Empty;
				return;
			}
			// In currency mode every amount is divided by the scale's exchange rate; with no scale
			// or a zero rate the divisor is 1. For example, a cost of 1500 at rate 30 shows as
			// 50.00.
			decimal rate = currencyCheckBox.Checked && mediaPlan.TariffScale != null && mediaPlan.TariffScale.ExchangeRate != 0 ?
				mediaPlan.TariffScale.ExchangeRate : 1;
			// cost keeps the undivided value, while the text boxes show the divided one.
			cost = tariffication.GetCost(false);
			costTextBox.Text = (cost.Value / rate).ToString("N2");
			// pureTariffication counts the same spots without discounts.
			totalCostWithoutDiscoutsTextBox.Text = (pureTariffication.GetCost(false) / rate).ToString("N2");
			totalPhonogramsTextBox.Text = tariffication.GetCount(false).ToString();
			bonusReleasesCountTextBox.Text = tariffication.GetBonusCount().ToString();
			bonusReleasesCostTextBox.Text = (tariffication.GetBonusCost() / rate).ToString("N2");
		}

		private void paymentWay_IndexChanged(object sender, EventArgs e)
		{
			// The combo's index is cast to PaymentWay, so the items must follow the enum's order.
			if (paymentWay.SelectedIndex >= 0)
				mediaPlan.Payment = (PaymentWay)paymentWay.SelectedIndex;
		}

		private void discountsGrid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// A single click on the selection column starts editing at once; a read-only grid
			// ignores it.
			if (e.RowIndex >= 0 && e.ColumnIndex == discountSelectedColumn.Index && !discountsGrid.ReadOnly)
				discountsGrid.BeginEdit(true);
		}

		/// <summary>
		/// A discount's value stays within its limits.
		/// </summary>
		private void discountsGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex != discountValueColumn.Index)
				return;
			UsedDiscount discount = (UsedDiscount)discountsGrid.Rows[e.RowIndex].DataBoundItem;
			if (discount == null || discount.Discount == null)
				return;
			if (discount.Value < discount.Discount.MinValue || discount.Value > discount.Discount.MaxValue)
			{
				MessageBox.Show(string.Format("{0} ({1}..{2})", Resources.Str_DiscountValueInvalidRange,
					discount.Discount.MinValue, discount.Discount.MaxValue), Resources.Str_Warning);
				// Out-of-range values are clamped after the warning: with limits 0..20, 25 becomes
				// 20 and -3 becomes 0.
				discount.Value = Math.Max(discount.Discount.MinValue, Math.Min(discount.Discount.MaxValue, discount.Value));
				discountsGrid.InvalidateRow(e.RowIndex);
			}
			// Any validated value, changed or not, discards both calculators' grids and starts the
			// cost timer.
			tariffication.DiscardGrid();
			pureTariffication.DiscardGrid();
			costTimer.Start();
		}

		private void discountsGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0)
				return;
			UsedDiscount discount = discountsGrid.Rows[e.RowIndex].DataBoundItem as UsedDiscount;
			// Disabled discounts are drawn in grey text.
			if (discount != null && !discount.Enabled)
				e.CellStyle.ForeColor = SystemColors.GrayText;
		}

		private void discountsGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			// The ID column is hidden again after each data binding.
			ID.Visible = false;
		}

		#endregion

		#region Versions, view and menu

		private void showAirButton_CheckedChanged(object sender, EventArgs e)
		{
			previousCellDetails.ShowAir = showAirButton.Checked;
			currentCellDetails.ShowAir = showAirButton.Checked;
			nextCellDetails.ShowAir = showAirButton.Checked;
		}

		private void ApplyOccupationType()
		{
			// Either seconds option shows seconds in the grid; any other choice shows numbers.
			bool seconds = freeSecondsRadioButton.Checked || occupiedSecondsRadioButton.Checked;
			if (mediaGridView != null)
				mediaGridView.BlockOccupationType = seconds ? BlockOccupationType.Seconds : BlockOccupationType.Numbers;
			// The panels hide their header seconds only when the free-state option is chosen.
			bool show = !freeStateRadioButton.Checked;
			previousCellDetails.ShowBlockOccupation = show;
			currentCellDetails.ShowBlockOccupation = show;
			nextCellDetails.ShowBlockOccupation = show;
		}

		private void occupationCalcCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ApplyOccupationType();
		}

		private void freeSecondsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ApplyOccupationType();
		}

		private void occupiedSecondsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ApplyOccupationType();
		}

		private void freeStateRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ApplyOccupationType();
		}

		private void menuButton_Click(object sender, EventArgs e)
		{
			// The menu opens just below the button.
			mainMenu.Show(menuButton, new Point(0, menuButton.Height));
		}

		/// <summary>
		/// Moves the plan to another covenantee, user or schedule through the main window, which
		/// saves this form first when the schedule changes.
		/// </summary>
		private void moveMediaPlanMenuItem_Click(object sender, EventArgs e)
		{
			component.MoveMediaPlanDialog(mediaPlan);
		}

		private void arrangePhonogramsMenuItem_Click(object sender, EventArgs e)
		{
			// Rearranging needs a grid view and a form that is not view-only.
			if (mediaGridView == null || viewonlyFlag)
				return;
			// The dialog is kept in a field after it closes.
			phonogramArrangeForm = new ArrangeLostPhonogramsForm(component, mediaPlan.Schedule);
			if (phonogramArrangeForm.ShowDialog(this) != DialogResult.OK)
				return;
			List<string> messages = new List<string>();
			// The view fills messages, and each one is sent to the host as an information message.
			mediaGridView.ArrangeInvalidBlocks(phonogramArrangeForm.ArrangeType, ref messages);
			foreach (string message in messages)
				component.SendMessage(PluginMessageType.Information, message);
			RefreshConflicts();
			UpdateCost();
		}

		private void mediaPlanReportMenuItem_Click(object sender, EventArgs e)
		{
			// A plan that was never saved gets a warning instead of a report.
			if (mediaPlan.IsNew())
			{
				MessageBox.Show(Resources.Str_InFirstRequestMustSaved, Resources.Str_Warning);
				return;
			}
			MediaPlanReportForm reportForm = new MediaPlanReportForm(component, mediaPlan, true);
			ReportHelper.CallReport(component, ReportTypes.MediaPlan, reportForm, true);
		}

		private void airCertificateReportMenuItem_Click(object sender, EventArgs e)
		{
			if (mediaPlan.IsNew())
			{
				MessageBox.Show(Resources.Str_InFirstRequestMustSaved, Resources.Str_Warning);
				return;
			}
			MediaPlanReportForm reportForm = new MediaPlanReportForm(component, mediaPlan, true);
			reportForm.SetTitle(AvailableReports.GetReportByType(ReportTypes.AirCertificate).Name);
			// The air certificate is built from the formal version of the plan.
			reportForm.SetVersion(MediaPlanBlockVersion.VERSION_FORMAL);
			ReportHelper.CallReport(component, ReportTypes.AirCertificate, reportForm, true);
		}

		private void gridReportMenuItem_Click(object sender, EventArgs e)
		{
			if (mediaGridView != null)
				PrintGridReport();
		}

		private void refreshMenuItem_Click(object sender, EventArgs e)
		{
			if (mediaGridView == null)
				return;
			// Clears the grid's cache before redrawing, so the data is read again.
			mediaGridView.MediaGrid.ResetCache();
			mediaGridView.RefreshAll();
			RefreshConflicts();
			UpdateCost();
		}

		private void releaseControlMenuItem_Click(object sender, EventArgs e)
		{
			using (ReleasedForm form = new ReleasedForm(component))
			{
				form.ShowDialog(this);
			}
			// After the dialog, the grid is reloaded as by the refresh menu item.
			refreshMenuItem_Click(sender, e);
		}

		#endregion

		#region Saving

		private void okButton_Click(object sender, EventArgs e)
		{
			Close(true);
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			// A read-only form saves nothing, as its disabled OK button does not.
			if (viewonlyFlag)
				return;
			// Nothing below runs when saving fails.
			if (TrySaveData())
			{
				// The saved status is the one Cancel returns to, and the view and count are again
				// those the version selector stands for.
				initialStatus = mediaPlan.Status;
				// Both calculators go back to counting all spots, not only released ones.
				tariffication.CountReleasedOnly = pureTariffication.CountReleasedOnly = false;
				ApplyVersion();
				mediaGridView.MediaGrid.ResetCache();
				RefreshCovenantee();
				UpdateCost();
			}
		}

		/// <summary>
		/// A plan needs a name, a schedule and a period that does not end before it begins.
		/// </summary>
		private bool ValidateData()
		{
			// Every check runs, so every faulty field shows its error at the same time.
			bool valid = true;
			errorProvider.SetError(mediaplanNameTextBox, string.Empty);
			errorProvider.SetError(endPeriodPicker, string.Empty);
			if (string.IsNullOrEmpty(mediaplanNameTextBox.Text.Trim()))
			{
				errorProvider.SetError(mediaplanNameTextBox, Resources.Str_EmptyInputValue);
				valid = false;
			}
			if (beginPeriodPicker.Value.Date > endPeriodPicker.Value.Date)
			{
				errorProvider.SetError(endPeriodPicker, Resources.Str_BeginPeriodMoreThanLast);
				valid = false;
			}
			// A missing schedule, covenantee or grid view also fails validation but sets no error
			// mark.
			if (schedulesComboBox.SelectedItem == null || mediaPlan.Covenantee == null || mediaGridView == null)
				valid = false;
			return valid;
		}

		private void SaveProfile()
		{
			// Without grid settings, as before the form has loaded, nothing is saved.
			if (gridSettings != null)
				gridSettings.SaveSettings();
		}

		#endregion
	}
}
