namespace MediaPlanner.Reports
{
    public partial class ScheduleReportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.scheduleLabel = new System.Windows.Forms.Label();
            this.schedulesComboBox = new System.Windows.Forms.ComboBox();
            this.beginLabel = new System.Windows.Forms.Label();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endLabel = new System.Windows.Forms.Label();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // scheduleLabel
            // 
            this.scheduleLabel.Location = new System.Drawing.Point(12, 15);
            this.scheduleLabel.Name = "scheduleLabel";
            this.scheduleLabel.Size = new System.Drawing.Size(70, 20);
            this.scheduleLabel.Text = "Schedule:";
            // 
            // schedulesComboBox
            // 
            this.schedulesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.schedulesComboBox.Location = new System.Drawing.Point(88, 12);
            this.schedulesComboBox.Name = "schedulesComboBox";
            this.schedulesComboBox.Size = new System.Drawing.Size(184, 21);
            this.schedulesComboBox.TabIndex = 0;
            // 
            // beginLabel
            // 
            this.beginLabel.Location = new System.Drawing.Point(12, 45);
            this.beginLabel.Name = "beginLabel";
            this.beginLabel.Size = new System.Drawing.Size(70, 20);
            this.beginLabel.Text = "From:";
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.beginDatePicker.Location = new System.Drawing.Point(88, 42);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.Size = new System.Drawing.Size(184, 20);
            this.beginDatePicker.TabIndex = 1;
            // 
            // endLabel
            // 
            this.endLabel.Location = new System.Drawing.Point(12, 75);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new System.Drawing.Size(70, 20);
            this.endLabel.Text = "To:";
            // 
            // endDatePicker
            // 
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.Location = new System.Drawing.Point(88, 72);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(184, 20);
            this.endDatePicker.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(116, 108);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 108);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // ScheduleReportForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 143);
            this.Controls.Add(this.scheduleLabel);
            this.Controls.Add(this.schedulesComboBox);
            this.Controls.Add(this.beginLabel);
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.endLabel);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schedule";
            this.Shown += new System.EventHandler(this.ScheduleReportForm_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label scheduleLabel;
        private System.Windows.Forms.ComboBox schedulesComboBox;
        private System.Windows.Forms.Label beginLabel;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.Label endLabel;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
