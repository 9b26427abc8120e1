/*
 * Edits a Covenantee object in place. The constructor binds users to the manager list, loads the
 * stored organizations of an existing covenantee and fills the fields. Organizations typed in the
 * form are kept apart in newOrganizations and only displayed next to the stored ones. OK
 * validates, writes log entries, copies the fields into the covenantee and adds or updates it.
 * Only after that does it store each new organization with the covenantee attached, so a new
 * covenantee already has its Id. Closing without OK changes nothing and drops the typed
 * organizations.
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
	/// A covenantee's properties: name, contacts, agency, responsible manager and its paying
	/// organizations. Opened modeless; OK saves a new or changed covenantee and closes. A read-only
	/// form shows the same fields and saves nothing.
	/// </summary>
	public class CovenanteeForm : Form
	{
		private MediaPlannerControl component;
		private Covenantee covenantee;
		private bool readOnly;
		/// <summary>
		/// These are the organizations already stored for the covenantee. Nothing in this form
		/// removes them.
		/// </summary>
		private List<Organization> organizations;
		/// <summary>
		/// These were added in this form and are not stored until OK succeeds.
		/// </summary>
		private List<Organization> newOrganizations = new List<Organization>();

		private IContainer components;
		private Label nameLabel;
		private TextBox nameTextBox;
		private Label contactsLabel;
		private TextBox contactsTextBox;
		private Label agencyLabel;
		private TextBox agencyTextBox;
		private Label managerLabel;
		private ComboBox managerComboBox;
		private GroupBox organizationsGroupBox;
		private ListBox organizationsListBox;
		private TextBox organizationTextBox;
		private Button addOrganizationButton;
		private Button removeOrganizationButton;
		private Button okButton;
		private Button cancelButton;
		private ErrorProvider eP;

		public CovenanteeForm(MediaPlannerControl component, Covenantee covenantee, bool readOnly)
		{
			InitializeComponent();
			this.component = component;
			this.covenantee = covenantee;
			this.readOnly = readOnly;

			List<User> users = component.DataAccessor.GetUsers();
			managerComboBox.DataSource = users;
			managerComboBox.DisplayMember = "FullName";
			managerComboBox.ValueMember = "Id";

			// A new covenantee cannot have stored organizations, so the accessor is not queried
			// for it.
			organizations = covenantee.IsNew() ? new List<Organization>() : component.DataAccessor.GetOrganizations(covenantee);
			organizationsListBox.DisplayMember = "Name";
			UpdateOrganizationsList();

			Text = Properties.Resources.Str_CovenanteeProperties;
			if (covenantee.IsNew())
			{
				// A new covenantee is managed by the user who creates it.
				managerComboBox.SelectedValue = component.GetCurrentUser().Id;
			}
			else
			{
				nameTextBox.Text = covenantee.Name;
				contactsTextBox.Text = covenantee.Contacts;
				agencyTextBox.Text = covenantee.Agency;
				// With no stored manager, the combo keeps the user that binding selected, and OK
				// would assign that user.
				if (covenantee.ResponsibleManager != null)
					managerComboBox.SelectedValue = covenantee.ResponsibleManager.Id;
				Text += " - " + covenantee.Name;
			}

			// Editing is blocked here and OK is disabled. okButton_Click also returns early when
			// readOnly is set.
			if (readOnly)
			{
				Text += " " + Properties.Resources.Str_ReadOnlyMark;
				nameTextBox.ReadOnly = true;
				contactsTextBox.ReadOnly = true;
				agencyTextBox.ReadOnly = true;
				managerComboBox.Enabled = false;
				organizationTextBox.ReadOnly = true;
				addOrganizationButton.Enabled = false;
				removeOrganizationButton.Enabled = false;
				okButton.Enabled = false;
			}
		}

		private void UpdateOrganizationsList()
		{
			// A fresh list of stored plus new organizations is bound each time, so the display
			// always reflects both.
			List<Organization> all = new List<Organization>(organizations);
			all.AddRange(newOrganizations);
			organizationsListBox.DataSource = null;
			organizationsListBox.DataSource = all;
			organizationsListBox.DisplayMember = "Name";
		}

		private void addOrganizationButton_Click(object sender, EventArgs e)
		{
			// Input of only whitespace trims to empty and is rejected. Names are not checked for
			// duplicates.
			string name = organizationTextBox.Text.Trim();
			if (name == String.Empty)
			{
				eP.SetError(organizationTextBox, Properties.Resources.Str_EmptyOrganizationNameError);
				return;
			}
			Organization organization = new Organization();
			organization.Name = name;
			newOrganizations.Add(organization);
			organizationTextBox.Text = String.Empty;
			UpdateOrganizationsList();
		}

		private void removeOrganizationButton_Click(object sender, EventArgs e)
		{
			// Only organizations added in this form and not yet stored can be taken back.
			Organization organization = organizationsListBox.SelectedItem as Organization;
			// Remove returns false for stored organizations, so they stay and the list is not
			// refreshed.
			if (organization != null && newOrganizations.Remove(organization))
				UpdateOrganizationsList();
		}

		private void organizationTextBox_TextChanged(object sender, EventArgs e)
		{
			eP.SetError(organizationTextBox, String.Empty);
		}

		private void nameTextBox_TextChanged(object sender, EventArgs e)
		{
			eP.SetError(nameTextBox, String.Empty);
		}

		private bool ValidateData()
		{
			// The name is trimmed and compared case-insensitively against every other covenantee,
			// and a record with the same Id is skipped. For example, " Acme " clashes with a
			// stored "ACME".
			string name = nameTextBox.Text.Trim();
			if (name == String.Empty)
			{
				eP.SetError(nameTextBox, Properties.Resources.Str_EmptyCovenanteeNameError);
				return false;
			}
			foreach (Covenantee other in component.DataAccessor.GetCovenantees())
			{
				if (other.Id != covenantee.Id && String.Compare(other.Name.Trim(), name, true) == 0)
				{
					eP.SetError(nameTextBox, Properties.Resources.Str_ExistsCovenanteeNameError);
					return false;
				}
			}
			// This is null when the accessor returned no users.
			if (managerComboBox.SelectedItem == null)
			{
				eP.SetError(managerComboBox, Properties.Resources.Str_EmptyResponsableManagersList);
				return false;
			}
			return true;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// This repeats the disabled OK button's restriction in case the handler is reached
			// anyway.
			if (readOnly)
				return;
			if (!ValidateData())
				return;
			User manager = (User)managerComboBox.SelectedItem;
			string name = nameTextBox.Text.Trim();

			// As in the bill form, the log compares the stored covenantee with the controls, so it
			// is written before the fields are overwritten.
			if (covenantee.IsNew())
				component.WriteLog("", "{CreateContractor}", name, Actions.CreateContractor);
			else
			{
				if (covenantee.Name != name)
					component.WriteLog("", covenantee.Name, name, Actions.ChangeContractor);
				// A stored null Agency counts as equal to an empty box, but Contacts is compared
				// as stored.
				if (covenantee.Contacts != contactsTextBox.Text || (covenantee.Agency ?? String.Empty) != agencyTextBox.Text)
					component.WriteLog("", String.Format("{0}; {1}", covenantee.Contacts, covenantee.Agency),
						String.Format("{0}; {1}", contactsTextBox.Text, agencyTextBox.Text), Actions.ChangeContractorProperties);
				// The old login is logged as empty when no manager was stored.
				if (covenantee.ResponsibleManager == null || covenantee.ResponsibleManager.Id != manager.Id)
					component.WriteLog("", covenantee.ResponsibleManager != null ? covenantee.ResponsibleManager.Login : String.Empty,
						manager.Login, Actions.ChangeManagerOfContractor);
			}

			// The fields are overwritten only after the log has compared old and new values.
			covenantee.Name = name;
			covenantee.Contacts = contactsTextBox.Text;
			covenantee.Agency = agencyTextBox.Text;
			covenantee.ResponsibleManager = manager;

			// AddCovenantee returns the new Id. It is assigned before the organizations below
			// reference the covenantee.
			if (covenantee.IsNew())
				covenantee.Id = component.DataAccessor.AddCovenantee(covenantee);
			else
				component.DataAccessor.UpdateCovenantee(covenantee);

			// Each new organization is stored with its Covenantee set and takes the Id the
			// accessor returns.
			foreach (Organization organization in newOrganizations)
			{
				organization.Covenantee = covenantee;
				organization.Id = component.DataAccessor.AddOrganization(organization);
			}
			// Moving them into the stored list keeps the two lists disjoint.
			organizations.AddRange(newOrganizations);
			newOrganizations.Clear();

			// Setting DialogResult alone does not close a modeless form, so Close is called as
			// well.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Cancel discards the typed organizations and leaves the covenantee unchanged.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// okButton has no DialogResult of its own, so Enter runs okButton_Click through
		/// AcceptButton, and validation decides whether the form closes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.nameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.contactsLabel = new Label();
			this.contactsTextBox = new TextBox();
			this.agencyLabel = new Label();
			this.agencyTextBox = new TextBox();
			this.managerLabel = new Label();
			this.managerComboBox = new ComboBox();
			this.organizationsGroupBox = new GroupBox();
			this.organizationsListBox = new ListBox();
			this.organizationTextBox = new TextBox();
			this.addOrganizationButton = new Button();
			this.removeOrganizationButton = new Button();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.eP = new ErrorProvider(this.components);
			this.organizationsGroupBox.SuspendLayout();
			((ISupportInitialize)(this.eP)).BeginInit();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new Point(12, 15);
			this.nameLabel.Size = new Size(100, 20);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Text = "Name:";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new Point(120, 12);
			this.nameTextBox.Size = new Size(280, 20);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.TextChanged += new EventHandler(this.nameTextBox_TextChanged);
			// 
			// contactsLabel
			// 
			this.contactsLabel.Location = new Point(12, 43);
			this.contactsLabel.Size = new Size(100, 20);
			this.contactsLabel.Name = "contactsLabel";
			this.contactsLabel.Text = "Contacts:";
			// 
			// contactsTextBox
			// 
			this.contactsTextBox.Location = new Point(120, 40);
			this.contactsTextBox.Size = new Size(280, 60);
			this.contactsTextBox.Multiline = true;
			this.contactsTextBox.ScrollBars = ScrollBars.Vertical;
			this.contactsTextBox.Name = "contactsTextBox";
			// 
			// agencyLabel
			// 
			this.agencyLabel.Location = new Point(12, 111);
			this.agencyLabel.Size = new Size(100, 20);
			this.agencyLabel.Name = "agencyLabel";
			this.agencyLabel.Text = "Agency:";
			// 
			// agencyTextBox
			// 
			this.agencyTextBox.Location = new Point(120, 108);
			this.agencyTextBox.Size = new Size(280, 20);
			this.agencyTextBox.Name = "agencyTextBox";
			// 
			// managerLabel
			// 
			this.managerLabel.Location = new Point(12, 139);
			this.managerLabel.Size = new Size(100, 20);
			this.managerLabel.Name = "managerLabel";
			this.managerLabel.Text = "Manager:";
			// 
			// managerComboBox
			// 
			this.managerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.managerComboBox.Location = new Point(120, 136);
			this.managerComboBox.Size = new Size(280, 21);
			this.managerComboBox.Name = "managerComboBox";
			// 
			// organizationsGroupBox
			// 
			this.organizationsGroupBox.Controls.Add(this.organizationsListBox);
			this.organizationsGroupBox.Controls.Add(this.organizationTextBox);
			this.organizationsGroupBox.Controls.Add(this.addOrganizationButton);
			this.organizationsGroupBox.Controls.Add(this.removeOrganizationButton);
			this.organizationsGroupBox.Location = new Point(12, 168);
			this.organizationsGroupBox.Size = new Size(388, 150);
			this.organizationsGroupBox.Name = "organizationsGroupBox";
			this.organizationsGroupBox.Text = "Organizations";
			// 
			// organizationsListBox
			// 
			this.organizationsListBox.Location = new Point(8, 20);
			this.organizationsListBox.Size = new Size(372, 82);
			this.organizationsListBox.Name = "organizationsListBox";
			// 
			// organizationTextBox
			// 
			this.organizationTextBox.Location = new Point(8, 114);
			this.organizationTextBox.Size = new Size(200, 20);
			this.organizationTextBox.Name = "organizationTextBox";
			this.organizationTextBox.TextChanged += new EventHandler(this.organizationTextBox_TextChanged);
			// 
			// addOrganizationButton
			// 
			this.addOrganizationButton.Location = new Point(224, 112);
			this.addOrganizationButton.Size = new Size(75, 23);
			this.addOrganizationButton.Name = "addOrganizationButton";
			this.addOrganizationButton.Text = "Add";
			this.addOrganizationButton.Click += new EventHandler(this.addOrganizationButton_Click);
			// 
			// removeOrganizationButton
			// 
			this.removeOrganizationButton.Location = new Point(305, 112);
			this.removeOrganizationButton.Size = new Size(75, 23);
			this.removeOrganizationButton.Name = "removeOrganizationButton";
			this.removeOrganizationButton.Text = "Remove";
			this.removeOrganizationButton.Click += new EventHandler(this.removeOrganizationButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new Point(244, 330);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new Point(325, 330);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// eP
			// 
			this.eP.ContainerControl = this;
			// 
			// CovenanteeForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(424, 365);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.contactsLabel);
			this.Controls.Add(this.contactsTextBox);
			this.Controls.Add(this.agencyLabel);
			this.Controls.Add(this.agencyTextBox);
			this.Controls.Add(this.managerLabel);
			this.Controls.Add(this.managerComboBox);
			this.Controls.Add(this.organizationsGroupBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CovenanteeForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.organizationsGroupBox.ResumeLayout(false);
			this.organizationsGroupBox.PerformLayout();
			((ISupportInitialize)(this.eP)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
