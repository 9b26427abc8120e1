/*
 * Lets the user close a day of a schedule or reopen a closed one through the accessor. The list of
 * closed days is reloaded and sorted after each change and whenever the selected schedule changes.
 * LastClosedDay is one value for all schedules. Closing a later day raises it, while reopening the
 * day it names recomputes it from the remaining days of that schedule only. Each right is checked
 * once to enable its button and checked again on click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
	/// <summary>
	/// Closes and opens days of a schedule. Closed days are stored by the accessor per schedule;
	/// the latest closed day is kept in the settings and the next day is offered by default.
	/// Closing needs the CloseDay right, opening the OpenDay right.
	/// </summary>
	public class CloseDayForm : Form
	{
		/// <summary>
		/// This is null until the constructor assigns it, and the selection handler tests it for
		/// that reason.
		/// </summary>
		private MediaPlannerControl component;

		private IContainer components;
		private Label scheduleLabel;
		private ComboBox scheduleComboBox;
		private Label dayLabel;
		private DateTimePicker dayPicker;
		private Button closeDayButton;
		private Label closedDaysLabel;
		private ListBox closedDaysListBox;
		private Button openDayButton;
		private Button okButton;
		private ErrorProvider eP;

		public CloseDayForm(MediaPlannerControl component)
		{
			InitializeComponent();
			this.component = component;

			// The list is filled before the schedules are bound, because binding selects the
			// first schedule and reloads the list through SelectedIndexChanged.
			closedDaysListBox.DisplayMember = "Day";
			closedDaysListBox.FormatString = "d";
			closedDaysListBox.FormattingEnabled = true;
			scheduleComboBox.DisplayMember = "Name";
			scheduleComboBox.ValueMember = "Id";
			scheduleComboBox.DataSource = component.DataAccessor.GetSchedules();

			DateTime lastClosedDay = component.Settings.LastClosedDay;
			// When last closed day D is stored, D + 1 is offered. DateTime.MinValue means none is
			// stored, and today is offered.
			dayPicker.Value = lastClosedDay > DateTime.MinValue ? lastClosedDay.Date.AddDays(1) : DateTime.Now.Date;

			closeDayButton.Enabled = component.CheckPermission(Permissions.CloseDay, true);
			openDayButton.Enabled = component.CheckPermission(Permissions.OpenDay, true);
			// Reloading here fills the list even if binding raised no selection change, for
			// example when there are no schedules.
			UpdateClosedDays();
		}

		private Schedule SelectedSchedule
		{
			get { return scheduleComboBox.SelectedItem as Schedule; }
		}

		private void UpdateClosedDays()
		{
			// With no selected schedule an empty list is bound, so the DataSource is never null.
			List<ClosedDay> days = SelectedSchedule != null ? component.DataAccessor.GetClosedDays(SelectedSchedule.Id) : new List<ClosedDay>();
			// The sort is ascending by Day and runs in place, so the list does not depend on the
			// accessor's order.
			days.Sort(delegate(ClosedDay a, ClosedDay b) { return a.Day.CompareTo(b.Day); });
			closedDaysListBox.DataSource = days;
		}

		private void scheduleComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (component != null)
				UpdateClosedDays();
		}

		private void dayPicker_ValueChanged(object sender, EventArgs e)
		{
			eP.SetError(dayPicker, String.Empty);
		}

		private void closeDayButton_Click(object sender, EventArgs e)
		{
			// The right is checked again at click time, not just through the button's Enabled
			// state.
			if (SelectedSchedule == null || !component.CheckPermission(Permissions.CloseDay))
				return;
			DateTime day = dayPicker.Value.Date;
			// A day that is already closed is found by its date part. In that case an error is
			// shown and nothing is stored.
			foreach (ClosedDay closed in component.DataAccessor.GetClosedDays(SelectedSchedule.Id))
			{
				if (closed.Day.Date == day)
				{
					eP.SetError(dayPicker, Properties.Resources.Str_OnCloseDayNotification);
					return;
				}
			}
			ClosedDay closedDay = new ClosedDay();
			closedDay.ScheduleId = SelectedSchedule.Id;
			closedDay.Day = day;
			component.DataAccessor.AddClosedDay(closedDay);
			// This only moves forward: closing a day earlier than the stored one leaves the
			// setting unchanged.
			if (day > component.Settings.LastClosedDay)
			{
				component.Settings.LastClosedDay = day;
				component.Settings.Save(component.DataAccessor, null);
			}
			UpdateClosedDays();
			// Advancing the picker lets repeated clicks close consecutive days one after another.
			dayPicker.Value = day.AddDays(1);
		}

		private void openDayButton_Click(object sender, EventArgs e)
		{
			ClosedDay closedDay = closedDaysListBox.SelectedItem as ClosedDay;
			if (closedDay == null || !component.CheckPermission(Permissions.OpenDay))
				return;
			// The entry is deleted first and the list reloaded, so the scan below sees only the
			// remaining days.
			component.DataAccessor.DeleteClosedDay(closedDay);
			UpdateClosedDays();
			// The stored last closed day follows when the day it names is opened again.
			if (closedDay.Day.Date == component.Settings.LastClosedDay.Date)
			{
				// If no closed day remains, MinValue is stored, and the constructor then offers
				// today.
				DateTime last = DateTime.MinValue;
				foreach (ClosedDay closed in component.DataAccessor.GetClosedDays(closedDay.ScheduleId))
				{
					if (closed.Day > last)
						last = closed.Day;
				}
				component.Settings.LastClosedDay = last;
				component.Settings.Save(component.DataAccessor, null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// okButton, captioned "Close", is also the CancelButton, so Escape closes the form with
		/// DialogResult.OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.scheduleLabel = new Label();
			this.scheduleComboBox = new ComboBox();
			this.dayLabel = new Label();
			this.dayPicker = new DateTimePicker();
			this.closeDayButton = new Button();
			this.closedDaysLabel = new Label();
			this.closedDaysListBox = new ListBox();
			this.openDayButton = new Button();
			this.okButton = new Button();
			this.eP = new ErrorProvider(this.components);
			((ISupportInitialize)(this.eP)).BeginInit();
			this.SuspendLayout();
			// 
			// scheduleLabel
			// 
			this.scheduleLabel.Location = new Point(12, 15);
			this.scheduleLabel.Size = new Size(80, 20);
			this.scheduleLabel.Name = "scheduleLabel";
			this.scheduleLabel.Text = "Schedule:";
			// 
			// scheduleComboBox
			// 
			this.scheduleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.scheduleComboBox.Location = new Point(100, 12);
			this.scheduleComboBox.Size = new Size(200, 21);
			this.scheduleComboBox.Name = "scheduleComboBox";
			this.scheduleComboBox.SelectedIndexChanged += new EventHandler(this.scheduleComboBox_SelectedIndexChanged);
			// 
			// dayLabel
			// 
			this.dayLabel.Location = new Point(12, 43);
			this.dayLabel.Size = new Size(80, 20);
			this.dayLabel.Name = "dayLabel";
			this.dayLabel.Text = "Day:";
			// 
			// dayPicker
			// 
			this.dayPicker.Format = DateTimePickerFormat.Short;
			this.dayPicker.Location = new Point(100, 40);
			this.dayPicker.Size = new Size(110, 20);
			this.dayPicker.Name = "dayPicker";
			this.dayPicker.ValueChanged += new EventHandler(this.dayPicker_ValueChanged);
			// 
			// closeDayButton
			// 
			this.closeDayButton.Location = new Point(225, 39);
			this.closeDayButton.Size = new Size(75, 23);
			this.closeDayButton.Name = "closeDayButton";
			this.closeDayButton.Text = "Close day";
			this.closeDayButton.Click += new EventHandler(this.closeDayButton_Click);
			// 
			// closedDaysLabel
			// 
			this.closedDaysLabel.Location = new Point(12, 72);
			this.closedDaysLabel.Size = new Size(200, 20);
			this.closedDaysLabel.Name = "closedDaysLabel";
			this.closedDaysLabel.Text = "Closed days:";
			// 
			// closedDaysListBox
			// 
			this.closedDaysListBox.Location = new Point(12, 92);
			this.closedDaysListBox.Size = new Size(198, 134);
			this.closedDaysListBox.Name = "closedDaysListBox";
			// 
			// openDayButton
			// 
			this.openDayButton.Location = new Point(225, 92);
			this.openDayButton.Size = new Size(75, 23);
			this.openDayButton.Name = "openDayButton";
			this.openDayButton.Text = "Open day";
			this.openDayButton.Click += new EventHandler(this.openDayButton_Click);
			// 
			// okButton
			// 
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(225, 232);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Text = "Close";
			// 
			// eP
			// 
			this.eP.ContainerControl = this;
			// 
			// CloseDayForm
			// 
			this.CancelButton = this.okButton;
			this.ClientSize = new Size(314, 267);
			this.Controls.Add(this.scheduleLabel);
			this.Controls.Add(this.scheduleComboBox);
			this.Controls.Add(this.dayLabel);
			this.Controls.Add(this.dayPicker);
			this.Controls.Add(this.closeDayButton);
			this.Controls.Add(this.closedDaysLabel);
			this.Controls.Add(this.closedDaysListBox);
			this.Controls.Add(this.openDayButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CloseDayForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Closed days";
			((ISupportInitialize)(this.eP)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
