/*
 * Lets the user choose a new covenantee, user and schedule for one media plan from lists loaded
 * through the control's DataAccessor. Each list starts at the plan's current Id and is enabled
 * only when the control grants its permission. The three properties read the choices back. OK
 * writes one log entry with old and new names if any Id changed, then closes with OK. Cancel
 * closes without logging.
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
	/// Picks the covenantee, the responsible user and the schedule a media plan moves to. Each
	/// choice starts at the plan's own value and can be changed only with its right
	/// (SetMediaPlanCovenantee, SetMediaPlanUser, SetMediaPlanSchedule); the control's
	/// MoveMediaPlan applies the result.
	/// </summary>
	public class MoveMediaPlanForm : Form
	{
		private MediaPlannerControl component;
		private MediaPlan mediaPlan;

		private Label covenanteeLabel;
		private ComboBox covenanteeComboBox;
		private Label userLabel;
		private ComboBox userComboBox;
		private Label scheduleLabel;
		private ComboBox scheduleComboBox;
		private Button okButton;
		private Button cancelButton;

		public MoveMediaPlanForm(MediaPlannerControl component, MediaPlan mediaPlan)
		{
			// Must run first, because it creates the combo boxes and sets the base title that the
			// plan name is appended to.
			InitializeComponent();
			this.component = component;
			this.mediaPlan = mediaPlan;
			Text = String.Format("{0} - {1}", Text, mediaPlan.Name);

			covenanteeComboBox.DataSource = component.DataAccessor.GetCovenantees();
			covenanteeComboBox.DisplayMember = "Name";
			covenanteeComboBox.ValueMember = "Id";
			// Set after DisplayMember and ValueMember, so the plan's Id is matched against each
			// item's Id.
			covenanteeComboBox.SelectedValue = mediaPlan.Covenantee.Id;

			userComboBox.DataSource = component.DataAccessor.GetUsers();
			userComboBox.DisplayMember = "FullName";
			userComboBox.ValueMember = "Id";
			userComboBox.SelectedValue = mediaPlan.User.Id;

			scheduleComboBox.DataSource = component.DataAccessor.GetSchedules();
			scheduleComboBox.DisplayMember = "Name";
			scheduleComboBox.ValueMember = "Id";
			scheduleComboBox.SelectedValue = mediaPlan.Schedule.Id;

			covenanteeComboBox.Enabled = component.CheckPermission(Permissions.SetMediaPlanCovenantee, true);
			userComboBox.Enabled = component.CheckPermission(Permissions.SetMediaPlanUser, true);
			scheduleComboBox.Enabled = component.CheckPermission(Permissions.SetMediaPlanSchedule, true);
		}

		/// <summary>
		/// The chosen covenantee; the plan's own when nothing else is chosen.
		/// </summary>
		public Covenantee Covenantee
		{
			// When no item is selected, SelectedItem is null and the plan's current covenantee is
			// returned instead.
			get { return covenanteeComboBox.SelectedItem as Covenantee ?? mediaPlan.Covenantee; }
		}

		public User User
		{
			get { return userComboBox.SelectedItem as User ?? mediaPlan.User; }
		}

		public Schedule Schedule
		{
			get { return scheduleComboBox.SelectedItem as Schedule ?? mediaPlan.Schedule; }
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Choices are compared by Id, so reselecting the same items writes no log entry. Users
			// are logged by Login, not FullName.
			if (Covenantee.Id != mediaPlan.Covenantee.Id || User.Id != mediaPlan.User.Id || Schedule.Id != mediaPlan.Schedule.Id)
				component.WriteLog(mediaPlan.Id.ToString(),
					String.Format("{0}; {1}; {2}", mediaPlan.Covenantee.Name, mediaPlan.User.Login, mediaPlan.Schedule.Name),
					String.Format("{0}; {1}; {2}", Covenantee.Name, User.Login, Schedule.Name), Actions.MoveMediaPlan);
			// Setting DialogResult closes the dialog, whether or not anything changed.
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.covenanteeLabel = new Label();
			this.covenanteeComboBox = new ComboBox();
			this.userLabel = new Label();
			this.userComboBox = new ComboBox();
			this.scheduleLabel = new Label();
			this.scheduleComboBox = new ComboBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			// 
			// covenanteeLabel
			// 
			this.covenanteeLabel.Location = new Point(12, 15);
			this.covenanteeLabel.Size = new Size(100, 20);
			this.covenanteeLabel.Name = "covenanteeLabel";
			this.covenanteeLabel.Text = "Covenantee:";
			// 
			// covenanteeComboBox
			// 
			this.covenanteeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.covenanteeComboBox.Location = new Point(120, 12);
			this.covenanteeComboBox.Size = new Size(240, 21);
			this.covenanteeComboBox.Name = "covenanteeComboBox";
			// 
			// userLabel
			// 
			this.userLabel.Location = new Point(12, 43);
			this.userLabel.Size = new Size(100, 20);
			this.userLabel.Name = "userLabel";
			this.userLabel.Text = "Manager:";
			// 
			// userComboBox
			// 
			this.userComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.userComboBox.Location = new Point(120, 40);
			this.userComboBox.Size = new Size(240, 21);
			this.userComboBox.Name = "userComboBox";
			// 
			// scheduleLabel
			// 
			this.scheduleLabel.Location = new Point(12, 71);
			this.scheduleLabel.Size = new Size(100, 20);
			this.scheduleLabel.Name = "scheduleLabel";
			this.scheduleLabel.Text = "Schedule:";
			// 
			// scheduleComboBox
			// 
			this.scheduleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.scheduleComboBox.Location = new Point(120, 68);
			this.scheduleComboBox.Size = new Size(240, 21);
			this.scheduleComboBox.Name = "scheduleComboBox";
			// 
			// okButton
			// 
			this.okButton.Location = new Point(204, 104);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(285, 104);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			// 
			// MoveMediaPlanForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(374, 139);
			this.Controls.Add(this.covenanteeLabel);
			this.Controls.Add(this.covenanteeComboBox);
			this.Controls.Add(this.userLabel);
			this.Controls.Add(this.userComboBox);
			this.Controls.Add(this.scheduleLabel);
			this.Controls.Add(this.scheduleComboBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoveMediaPlanForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Move media plan";
			this.ResumeLayout(false);
		}
	}
}
