/*
 * Edits the ordered contents of a sponsoring phonogram in a modal dialog. The constructor copies
 * the phonogram's inner items into a working list. Every add, edit or remove changes only that
 * list and then rebuilds the list view through UpdateItems, which also sums the durations. OK
 * refuses an empty list; otherwise it replaces the phonogram's inner items with the working list
 * in order and sets its type to sponsoring. Nothing is written to the phonogram before OK, so
 * Cancel leaves it as it was.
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
	/// A sponsoring spot: an ordered list of host phonograms and texts played together. The list is
	/// edited on a copy; OK writes it back into the phonogram (stored items keep their rows) and
	/// makes the phonogram a sponsoring one.
	/// </summary>
	public class PhonogramForm2 : Form
	{
		private MediaPlannerControl component;
		private Phonogram phonogram;
		/// <summary>
		/// The working copy. The rows are rebuilt from it in order, so a row index equals a list
		/// index, and edit and remove depend on that.
		/// </summary>
		private List<IPhonogramItem> items;

		private IContainer components;
		private ListView itemsListView;
		private ColumnHeader kindColumn;
		private ColumnHeader nameColumn;
		private ColumnHeader durationColumn;
		private Button addPhonogramButton;
		private Button addTextButton;
		private Button editButton;
		private Button removeButton;
		private Label totalLabel;
		private Button okButton;
		private Button cancelButton;
		private ErrorProvider eP;

		public PhonogramForm2(MediaPlannerControl component, Phonogram phonogram)
		{
			InitializeComponent();
			this.component = component;
			this.phonogram = phonogram;
			items = new List<IPhonogramItem>(phonogram.InnerPhonograms.Items);
			Text = TrailerShowType.Sponsoring.ToString();
			UpdateItems();
		}

		/// <summary>
		/// Any item that is not a TextPhonogram is cast to ExternalPhonogram, so the list must hold
		/// only these two kinds. The total is summed while rows are built, e.g. a 15-second text
		/// plus a 30-second spot shows 45 seconds.
		/// </summary>
		private void UpdateItems()
		{
			itemsListView.Items.Clear();
			int total = 0;
			foreach (IPhonogramItem item in items)
			{
				ListViewItem row;
				if (item is TextPhonogram)
				{
					TextPhonogram text = (TextPhonogram)item;
					row = new ListViewItem(new string[] { Properties.Resources.Str_TextItemName, text.Text, text.Duration.ToString() });
					total += text.Duration;
				}
				else
				{
					ExternalPhonogram external = (ExternalPhonogram)item;
					row = new ListViewItem(new string[] { Properties.Resources.Str_PhItemName, external.Name, external.Duration.ToString() });
					total += external.Duration;
				}
				row.Tag = item;
				itemsListView.Items.Add(row);
			}
			totalLabel.Text = String.Format("{0}: {1} {2}", Properties.Resources.Str_TrailersDuration, total, Properties.Resources.Str_Seconds);
		}

		private int SelectedIndex
		{
			// Returns -1 when nothing is selected. MultiSelect is off, so at most one row can be
			// selected.
			get { return itemsListView.SelectedIndices.Count > 0 ? itemsListView.SelectedIndices[0] : -1; }
		}

		/// <summary>
		/// Out-of-range indexes are ignored, including the -1 that comes after the last item is
		/// removed.
		/// </summary>
		private void SelectRow(int index)
		{
			if (index >= 0 && index < itemsListView.Items.Count)
				itemsListView.Items[index].Selected = true;
		}

		private void addPhonogramButton_Click(object sender, EventArgs e)
		{
			using (ExternalPhonogramsSelectForm form = new ExternalPhonogramsSelectForm(component, true))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					// The chosen spots are added to the end, in the order the selection form
					// returns them.
					items.AddRange(form.SelectedPhonograms.ConvertAll<IPhonogramItem>(delegate(ExternalPhonogram p) { return p; }));
					eP.SetError(itemsListView, String.Empty);
					UpdateItems();
				}
			}
		}

		private void addTextButton_Click(object sender, EventArgs e)
		{
			// The Duration setter clamps the converted default, which is cut to whole seconds,
			// e.g. 15500 becomes 15.
			using (PhonogramTextInputForm form = new PhonogramTextInputForm(component))
			{
				// As for a direct inclusion, the setting is in milliseconds.
				form.Duration = component.Settings.DefaultInnerPhonogramDuration / 1000;
				if (form.ShowDialog() == DialogResult.OK)
				{
					items.Add(form.Item);
					eP.SetError(itemsListView, String.Empty);
					UpdateItems();
				}
			}
		}

		private void editButton_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			// Only text items can be edited, so double-clicking a spot does nothing.
			if (index < 0 || !(items[index] is TextPhonogram))
				return;
			using (PhonogramTextInputForm form = new PhonogramTextInputForm(component))
			{
				// Handing over the existing item lets the text form change that same object, so it
				// keeps its identity when written back.
				form.Item = items[index];
				if (form.ShowDialog() == DialogResult.OK)
				{
					items[index] = form.Item;
					UpdateItems();
					SelectRow(index);
				}
			}
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			int index = SelectedIndex;
			if (index < 0)
				return;
			items.RemoveAt(index);
			UpdateItems();
			// Selects the row that moved into the removed place, or the new last row. E.g.
			// removing index 2 of three items selects index 1.
			SelectRow(Math.Min(index, items.Count - 1));
		}

		private void itemsListView_DoubleClick(object sender, EventArgs e)
		{
			editButton_Click(sender, e);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// The mark is cleared again when items are added.
			if (items.Count == 0)
			{
				eP.SetError(itemsListView, Properties.Resources.Str_PhonogramNotSet);
				return;
			}
			// Items already in the set come back from its removed list with their ids, so their
			// rows are updated rather than inserted again.
			phonogram.InnerPhonograms.Clear();
			foreach (IPhonogramItem item in items)
				phonogram.InnerPhonograms.Add(item);
			phonogram.Type = TrailerShowType.Sponsoring;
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
			this.itemsListView = new ListView();
			this.kindColumn = new ColumnHeader();
			this.nameColumn = new ColumnHeader();
			this.durationColumn = new ColumnHeader();
			this.addPhonogramButton = new Button();
			this.addTextButton = new Button();
			this.editButton = new Button();
			this.removeButton = new Button();
			this.totalLabel = new Label();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.eP = new ErrorProvider(this.components);
			((ISupportInitialize)(this.eP)).BeginInit();
			this.SuspendLayout();
			// 
			// itemsListView
			// 
			this.itemsListView.Columns.AddRange(new ColumnHeader[] { this.kindColumn, this.nameColumn, this.durationColumn });
			this.itemsListView.FullRowSelect = true;
			this.itemsListView.HideSelection = false;
			this.itemsListView.MultiSelect = false;
			this.itemsListView.Location = new Point(12, 12);
			this.itemsListView.Size = new Size(400, 220);
			this.itemsListView.Name = "itemsListView";
			this.itemsListView.View = View.Details;
			this.itemsListView.DoubleClick += new EventHandler(this.itemsListView_DoubleClick);
			this.kindColumn.Text = "Kind";
			this.kindColumn.Width = 60;
			this.nameColumn.Text = "Name";
			this.nameColumn.Width = 260;
			this.durationColumn.Text = "Duration";
			this.durationColumn.Width = 60;
			// 
			// addPhonogramButton
			// 
			this.addPhonogramButton.Image = Properties.Resources.add;
			this.addPhonogramButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.addPhonogramButton.Location = new Point(420, 12);
			this.addPhonogramButton.Size = new Size(100, 23);
			this.addPhonogramButton.Name = "addPhonogramButton";
			this.addPhonogramButton.Text = "Add spot...";
			this.addPhonogramButton.Click += new EventHandler(this.addPhonogramButton_Click);
			// 
			// addTextButton
			// 
			this.addTextButton.Location = new Point(420, 41);
			this.addTextButton.Size = new Size(100, 23);
			this.addTextButton.Name = "addTextButton";
			this.addTextButton.Text = "Add text...";
			this.addTextButton.Click += new EventHandler(this.addTextButton_Click);
			// 
			// editButton
			// 
			this.editButton.Image = Properties.Resources.change;
			this.editButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.editButton.Location = new Point(420, 70);
			this.editButton.Size = new Size(100, 23);
			this.editButton.Name = "editButton";
			this.editButton.Text = "Edit...";
			this.editButton.Click += new EventHandler(this.editButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Image = Properties.Resources.remove;
			this.removeButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.removeButton.Location = new Point(420, 99);
			this.removeButton.Size = new Size(100, 23);
			this.removeButton.Name = "removeButton";
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new EventHandler(this.removeButton_Click);
			// 
			// totalLabel
			// 
			this.totalLabel.Location = new Point(12, 242);
			this.totalLabel.Size = new Size(250, 20);
			this.totalLabel.Name = "totalLabel";
			// 
			// okButton
			// 
			this.okButton.Location = new Point(364, 240);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(445, 240);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			// 
			// eP
			// 
			this.eP.ContainerControl = this;
			// 
			// PhonogramForm2
			// 
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(532, 275);
			this.Controls.Add(this.itemsListView);
			this.Controls.Add(this.addPhonogramButton);
			this.Controls.Add(this.addTextButton);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.totalLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PhonogramForm2";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			((ISupportInitialize)(this.eP)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
