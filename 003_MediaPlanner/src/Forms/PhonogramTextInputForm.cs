/*
 * Enters or edits a text item and its duration in seconds. Before showing, the caller may set
 * Item, or just Duration for a new text. After OK, reading Item writes the trimmed text and the
 * duration into the held TextPhonogram, creating one if none was given. OK refuses empty text or a
 * zero duration and marks the control, and editing that control clears the mark.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
	/// <summary>
	/// A text read on air (a direct inclusion, or a text inside a sponsoring spot) with its
	/// duration in seconds. Item edits the given text item in place, so a stored item keeps its row.
	/// </summary>
	public class PhonogramTextInputForm : Form
	{
		private MediaPlannerControl component;
		private TextPhonogram item;

		private IContainer components;
		private Label textLabel;
		private TextBox textTextBox;
		private Label durationLabel;
		private NumericUpDown durationUpDown;
		private Label secondsLabel;
		private Button okButton;
		private Button cancelButton;
		private ErrorProvider eP;

		public PhonogramTextInputForm(MediaPlannerControl component)
		{
			InitializeComponent();
			this.component = component;
			Text = Properties.Resources.Str_TextItemName;
			durationLabel.Text = Properties.Resources.Str_Duration + ":";
			secondsLabel.Text = Properties.Resources.Str_Seconds;
		}

		/// <summary>
		/// The text item: set before showing to edit it, read after OK.
		/// </summary>
		public IPhonogramItem Item
		{
			// Every read copies the current controls into the item, so it should be read after the
			// dialog returns OK.
			get
			{
				if (item == null)
					item = new TextPhonogram();
				item.Text = textTextBox.Text.Trim();
				item.Duration = Duration;
				return item;
			}
			set
			{
				// A non-text item becomes null here, so the getter later creates a new
				// TextPhonogram instead.
				item = value as TextPhonogram;
				if (item != null)
				{
					textTextBox.Text = item.Text;
					Duration = item.Duration;
				}
			}
		}

		/// <summary>
		/// Duration in seconds.
		/// </summary>
		public int Duration
		{
			get { return (int)durationUpDown.Value; }
			// Clamped to the control's 0 to 3600 range so out-of-range values are pulled to the
			// nearest limit, e.g. 5000 becomes 3600 and -1 becomes 0.
			set { durationUpDown.Value = Math.Max(durationUpDown.Minimum, Math.Min(durationUpDown.Maximum, value)); }
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (textTextBox.Text.Trim() == String.Empty)
			{
				eP.SetError(textTextBox, Properties.Resources.Str_EmptyInputValue);
				return;
			}
			// The minimum is 0, so this check rejects only zero.
			if (Duration <= 0)
			{
				eP.SetError(durationUpDown, Properties.Resources.Str_InvalidInputValue);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void textTextBox_TextChanged(object sender, EventArgs e)
		{
			eP.SetError(textTextBox, String.Empty);
		}

		private void durationUpDown_ValueChanged(object sender, EventArgs e)
		{
			eP.SetError(durationUpDown, String.Empty);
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
			this.textLabel = new Label();
			this.textTextBox = new TextBox();
			this.durationLabel = new Label();
			this.durationUpDown = new NumericUpDown();
			this.secondsLabel = new Label();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.eP = new ErrorProvider(this.components);
			((ISupportInitialize)(this.durationUpDown)).BeginInit();
			((ISupportInitialize)(this.eP)).BeginInit();
			this.SuspendLayout();
			// 
			// textLabel
			// 
			this.textLabel.Location = new Point(12, 12);
			this.textLabel.Size = new Size(100, 18);
			this.textLabel.Name = "textLabel";
			this.textLabel.Text = "Text:";
			// 
			// textTextBox
			// 
			this.textTextBox.Location = new Point(12, 32);
			this.textTextBox.Size = new Size(360, 100);
			this.textTextBox.Multiline = true;
			this.textTextBox.ScrollBars = ScrollBars.Vertical;
			this.textTextBox.Name = "textTextBox";
			this.textTextBox.TextChanged += new EventHandler(this.textTextBox_TextChanged);
			// 
			// durationLabel
			// 
			this.durationLabel.Location = new Point(12, 145);
			this.durationLabel.Size = new Size(80, 20);
			this.durationLabel.Name = "durationLabel";
			// 
			// durationUpDown
			// 
			this.durationUpDown.Location = new Point(100, 142);
			this.durationUpDown.Size = new Size(70, 20);
			this.durationUpDown.Maximum = 3600;
			this.durationUpDown.Minimum = 0;
			this.durationUpDown.Name = "durationUpDown";
			this.durationUpDown.ValueChanged += new EventHandler(this.durationUpDown_ValueChanged);
			// 
			// secondsLabel
			// 
			this.secondsLabel.Location = new Point(176, 145);
			this.secondsLabel.Size = new Size(80, 20);
			this.secondsLabel.Name = "secondsLabel";
			// 
			// okButton
			// 
			this.okButton.Location = new Point(216, 176);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(297, 176);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			// 
			// eP
			// 
			this.eP.ContainerControl = this;
			// 
			// PhonogramTextInputForm
			// 
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(384, 211);
			this.Controls.Add(this.textLabel);
			this.Controls.Add(this.textTextBox);
			this.Controls.Add(this.durationLabel);
			this.Controls.Add(this.durationUpDown);
			this.Controls.Add(this.secondsLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PhonogramTextInputForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			((ISupportInitialize)(this.durationUpDown)).EndInit();
			((ISupportInitialize)(this.eP)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
