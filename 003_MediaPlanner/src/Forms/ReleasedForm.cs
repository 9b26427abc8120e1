/*
 * Lists every position of the chosen schedule's media plans that falls on the chosen day, ordered
 * by time and block, and lets the user mark the selected rows released or not released. Changing
 * the schedule or the day rebuilds the grid through UpdatePositions. The buttons call SetReleased,
 * which logs each change through the component, stores it in mp_positions and rewrites that row's
 * status cell. Each grid row carries its Position in Tag, and SetReleased relies on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;

namespace MediaPlanner.Forms
{
	/// <summary>
	/// Release control: the positions placed on one day of a schedule, with whether each went on
	/// air. Selected positions are marked released (with the time of marking) or not released.
	/// </summary>
	public class ReleasedForm : Form
	{
		private MediaPlannerControl component;

		private Label scheduleLabel;
		private ComboBox scheduleComboBox;
		private Label dayLabel;
		private DateTimePicker dayPicker;
		private DataGridView positionsGrid;
		private DataGridViewTextBoxColumn timeColumn;
		private DataGridViewTextBoxColumn blockColumn;
		private DataGridViewTextBoxColumn covenanteeColumn;
		private DataGridViewTextBoxColumn mediaPlanColumn;
		private DataGridViewTextBoxColumn spotColumn;
		private DataGridViewTextBoxColumn releasedColumn;
		private Button releasedButton;
		private Button notReleasedButton;
		private Button closeButton;

		public ReleasedForm(MediaPlannerControl component)
		{
			InitializeComponent();
			// Stored before the day and the data source are set, so any change events those
			// assignments raise can already reload the grid.
			this.component = component;
			releasedButton.Text = Properties.Resources.Str_SetPhonogramReleased;
			notReleasedButton.Text = Properties.Resources.Str_SetPhonogramNotReleased;
			// The day starts at today; only the date part is compared when positions are filtered.
			dayPicker.Value = DateTime.Now.Date;
			scheduleComboBox.DisplayMember = "Name";
			scheduleComboBox.ValueMember = "Id";
			scheduleComboBox.DataSource = component.DataAccessor.GetSchedules();
			UpdatePositions();
		}

		private void UpdatePositions()
		{
			positionsGrid.Rows.Clear();
			Schedule schedule = scheduleComboBox.SelectedItem as Schedule;
			if (schedule == null)
				return;
			DateTime day = dayPicker.Value.Date;
			List<Position> positions = new List<Position>();
			foreach (MediaPlan mediaPlan in component.DataAccessor.GetMediaPlans(schedule))
			{
				foreach (Position position in component.DataAccessor.GetPositions(mediaPlan))
				{
					if (position.Date.Date == day)
						positions.Add(position);
				}
			}
			// Ordered by full date and time, then by block number: two positions at 10:00 in
			// blocks 2 and 1 list block 1 first.
			positions.Sort(delegate(Position a, Position b)
			{
				int result = a.Date.CompareTo(b.Date);
				return result != 0 ? result : a.BlockNumber.CompareTo(b.BlockNumber);
			});
			foreach (Position position in positions)
			{
				int index = positionsGrid.Rows.Add(position.Date.ToShortTimeString(), position.BlockNumber,
					position.MediaPlan.Covenantee.Name, position.MediaPlan.Name, position.PlanNumber, ReleasedText(position));
				// The row keeps its Position so SetReleased can update and store it without
				// looking it up again.
				positionsGrid.Rows[index].Tag = position;
			}
		}

		private static string ReleasedText(Position position)
		{
			// A null Released means the status was never set and shows an empty cell; true shows
			// the released label followed by the release date.
			if (position.Released == null)
				return String.Empty;
			return position.Released.Value
				? String.Format("{0} {1}", Properties.Resources.Str_PhonogramReleased, position.ReleaseDate)
				: Properties.Resources.Str_PhonogramNotReleased;
		}

		private void SetReleased(bool released)
		{
			foreach (DataGridViewRow row in positionsGrid.SelectedRows)
			{
				Position position = (Position)row.Tag;
				// Logged before the position changes, so both the old status text and the new
				// label are recorded.
				component.WriteLog(position.MediaPlan.Id.ToString(), ReleasedText(position),
					released ? Properties.Resources.Str_PhonogramReleased : Properties.Resources.Str_PhonogramNotReleased, Actions.ChangeSpotStatus);
				position.Released = released;
				// Marking released stamps the current time; marking not released clears the
				// release date.
				position.ReleaseDate = released ? DateTime.Now : (DateTime?)null;
				component.DataAccessor.ExecuteUpdateQuery("mp_positions", "id = " + position.Id,
					new Dictionary<string, object> {
						{ "released", position.Released },
						{ "release_date", position.ReleaseDate }
					});
				// Only the status cell is rewritten; row order and the other cells stay as loaded.
				row.Cells[releasedColumn.Index].Value = ReleasedText(position);
			}
		}

		private void releasedButton_Click(object sender, EventArgs e)
		{
			SetReleased(true);
		}

		private void notReleasedButton_Click(object sender, EventArgs e)
		{
			SetReleased(false);
		}

		private void filter_Changed(object sender, EventArgs e)
		{
			// Events wired in InitializeComponent can fire before the constructor stores the
			// component; those are ignored.
			if (component != null)
				UpdatePositions();
		}

		private void InitializeComponent()
		{
			this.scheduleLabel = new Label();
			this.scheduleComboBox = new ComboBox();
			this.dayLabel = new Label();
			this.dayPicker = new DateTimePicker();
			this.positionsGrid = new DataGridView();
			this.timeColumn = new DataGridViewTextBoxColumn();
			this.blockColumn = new DataGridViewTextBoxColumn();
			this.covenanteeColumn = new DataGridViewTextBoxColumn();
			this.mediaPlanColumn = new DataGridViewTextBoxColumn();
			this.spotColumn = new DataGridViewTextBoxColumn();
			this.releasedColumn = new DataGridViewTextBoxColumn();
			this.releasedButton = new Button();
			this.notReleasedButton = new Button();
			this.closeButton = new Button();
			((ISupportInitialize)(this.positionsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// scheduleLabel
			// 
			this.scheduleLabel.Location = new Point(12, 15);
			this.scheduleLabel.Size = new Size(70, 20);
			this.scheduleLabel.Name = "scheduleLabel";
			this.scheduleLabel.Text = "Schedule:";
			// 
			// scheduleComboBox
			// 
			this.scheduleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.scheduleComboBox.Location = new Point(88, 12);
			this.scheduleComboBox.Size = new Size(200, 21);
			this.scheduleComboBox.Name = "scheduleComboBox";
			this.scheduleComboBox.SelectedIndexChanged += new EventHandler(this.filter_Changed);
			// 
			// dayLabel
			// 
			this.dayLabel.Location = new Point(304, 15);
			this.dayLabel.Size = new Size(40, 20);
			this.dayLabel.Name = "dayLabel";
			this.dayLabel.Text = "Day:";
			// 
			// dayPicker
			// 
			this.dayPicker.Format = DateTimePickerFormat.Short;
			this.dayPicker.Location = new Point(350, 12);
			this.dayPicker.Size = new Size(110, 20);
			this.dayPicker.Name = "dayPicker";
			this.dayPicker.ValueChanged += new EventHandler(this.filter_Changed);
			// 
			// positionsGrid
			// 
			this.positionsGrid.AllowUserToAddRows = false;
			this.positionsGrid.AllowUserToDeleteRows = false;
			this.positionsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.positionsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.positionsGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.timeColumn,
				this.blockColumn,
				this.covenanteeColumn,
				this.mediaPlanColumn,
				this.spotColumn,
				this.releasedColumn});
			this.positionsGrid.Location = new Point(12, 44);
			this.positionsGrid.Size = new Size(600, 300);
			this.positionsGrid.Name = "positionsGrid";
			this.positionsGrid.ReadOnly = true;
			this.positionsGrid.RowHeadersVisible = false;
			this.positionsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			// 
			// columns
			// 
			this.timeColumn.HeaderText = "Time";
			this.timeColumn.Name = "timeColumn";
			this.blockColumn.HeaderText = "Block";
			this.blockColumn.Name = "blockColumn";
			this.covenanteeColumn.HeaderText = "Covenantee";
			this.covenanteeColumn.Name = "covenanteeColumn";
			this.mediaPlanColumn.HeaderText = "Media plan";
			this.mediaPlanColumn.Name = "mediaPlanColumn";
			this.spotColumn.HeaderText = "Spot";
			this.spotColumn.Name = "spotColumn";
			this.releasedColumn.HeaderText = "Released";
			this.releasedColumn.Name = "releasedColumn";
			// 
			// releasedButton
			// 
			this.releasedButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.releasedButton.Location = new Point(12, 352);
			this.releasedButton.Size = new Size(120, 23);
			this.releasedButton.Name = "releasedButton";
			this.releasedButton.Click += new EventHandler(this.releasedButton_Click);
			// 
			// notReleasedButton
			// 
			this.notReleasedButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.notReleasedButton.Location = new Point(138, 352);
			this.notReleasedButton.Size = new Size(120, 23);
			this.notReleasedButton.Name = "notReleasedButton";
			this.notReleasedButton.Click += new EventHandler(this.notReleasedButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.OK;
			this.closeButton.Location = new Point(537, 352);
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.Name = "closeButton";
			this.closeButton.Text = "Close";
			// 
			// ReleasedForm
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(624, 387);
			this.Controls.Add(this.scheduleLabel);
			this.Controls.Add(this.scheduleComboBox);
			this.Controls.Add(this.dayLabel);
			this.Controls.Add(this.dayPicker);
			this.Controls.Add(this.positionsGrid);
			this.Controls.Add(this.releasedButton);
			this.Controls.Add(this.notReleasedButton);
			this.Controls.Add(this.closeButton);
			this.MinimizeBox = false;
			this.Name = "ReleasedForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Release control";
			((ISupportInitialize)(this.positionsGrid)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
