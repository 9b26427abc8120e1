/*
 * Lets the user pick host phonograms into a list and confirm a selection from it. The Pick handler
 * fills the list view and keeps each phonogram in its item's Tag. The OK handler reads the
 * phonograms back through SelectedPhonograms and refuses an empty selection or one that holds a
 * phonogram flagged removed; the error provider shows the reason. Cancel closes the form through
 * the button's own dialog result.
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
	/// Selects host phonograms: the Pick button opens the host's picker (through the accessor and
	/// the host callback) and lists what was picked; OK returns the selected rows. With multiSelect
	/// off only one phonogram can be selected.
	/// </summary>
	public class ExternalPhonogramsSelectForm : Form
	{
		/// <summary>
		/// Host control whose data accessor supplies the picked phonograms.
		/// </summary>
		private MediaPlannerControl component;

		private IContainer components;
		private ListView phonogramsListView;
		private ColumnHeader nameColumn;
		private ColumnHeader durationColumn;
		private ColumnHeader fileColumn;
		private Button pickButton;
		private Button okButton;
		private Button cancelButton;
		private ErrorProvider eP;

		public ExternalPhonogramsSelectForm(MediaPlannerControl component, bool multiSelect)
		{
			InitializeComponent();
			this.component = component;
			// MultiSelect on the list view decides whether OK can return more than one phonogram.
			phonogramsListView.MultiSelect = multiSelect;
			Text = Properties.Resources.Str_Phonograms;
		}

		/// <summary>
		/// The selected phonograms in list order.
		/// </summary>
		public List<ExternalPhonogram> SelectedPhonograms
		{
			get
			{
				List<ExternalPhonogram> result = new List<ExternalPhonogram>();
				foreach (ListViewItem item in phonogramsListView.SelectedItems)
					result.Add((ExternalPhonogram)item.Tag);
				return result;
			}
		}

		private void pickButton_Click(object sender, EventArgs e)
		{
			// Clears any error left by a refused OK before a new pick.
			eP.SetError(phonogramsListView, String.Empty);
			List<ExternalPhonogram> picked = component.DataAccessor.GetExternalPhonograms(this);
			// Earlier rows stay in the list but are deselected, so after a pick only the newly
			// added rows can be selected.
			phonogramsListView.SelectedItems.Clear();
			foreach (ExternalPhonogram phonogram in picked)
			{
				ListViewItem item = new ListViewItem(new string[] { phonogram.Name, phonogram.Duration.ToString(), phonogram.FileName });
				item.Tag = phonogram;
				// Phonograms flagged removed are shown grey, and OK refuses a selection that
				// contains one.
				if (phonogram.RemovedFlag)
					item.ForeColor = Color.Gray;
				phonogramsListView.Items.Add(item);
				// What was just picked is selected; with single selection only the first.
				if (phonogramsListView.MultiSelect || phonogramsListView.SelectedItems.Count == 0)
					item.Selected = true;
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			List<ExternalPhonogram> selected = SelectedPhonograms;
			if (selected.Count == 0)
			{
				eP.SetError(phonogramsListView, Properties.Resources.Str_PhonogramNotSelected);
				return;
			}
			foreach (ExternalPhonogram phonogram in selected)
			{
				if (phonogram.RemovedFlag)
				{
					eP.SetError(phonogramsListView, Properties.Resources.Str_PhonogramMarkedDeleted);
					return;
				}
			}
			// Setting DialogResult closes the modal form with OK; the early returns above leave it
			// open with the error shown.
			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.phonogramsListView = new ListView();
			this.nameColumn = new ColumnHeader();
			this.durationColumn = new ColumnHeader();
			this.fileColumn = new ColumnHeader();
			this.pickButton = new Button();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.eP = new ErrorProvider(this.components);
			((ISupportInitialize)(this.eP)).BeginInit();
			this.SuspendLayout();
			// 
			// phonogramsListView
			// 
			this.phonogramsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.phonogramsListView.Columns.AddRange(new ColumnHeader[] { this.nameColumn, this.durationColumn, this.fileColumn });
			this.phonogramsListView.FullRowSelect = true;
			this.phonogramsListView.HideSelection = false;
			this.phonogramsListView.Location = new Point(12, 12);
			this.phonogramsListView.Size = new Size(440, 200);
			this.phonogramsListView.Name = "phonogramsListView";
			this.phonogramsListView.View = View.Details;
			this.nameColumn.Text = "Name";
			this.nameColumn.Width = 200;
			this.durationColumn.Text = "Duration";
			this.durationColumn.Width = 60;
			this.fileColumn.Text = "File";
			this.fileColumn.Width = 170;
			// 
			// pickButton
			// 
			this.pickButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.pickButton.Location = new Point(12, 222);
			this.pickButton.Size = new Size(75, 23);
			this.pickButton.Name = "pickButton";
			this.pickButton.Text = "Pick...";
			this.pickButton.Click += new EventHandler(this.pickButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.Location = new Point(296, 222);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(377, 222);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			// 
			// eP
			// 
			this.eP.ContainerControl = this;
			// 
			// ExternalPhonogramsSelectForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(464, 257);
			this.Controls.Add(this.phonogramsListView);
			this.Controls.Add(this.pickButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.MinimizeBox = false;
			this.Name = "ExternalPhonogramsSelectForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			((ISupportInitialize)(this.eP)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
