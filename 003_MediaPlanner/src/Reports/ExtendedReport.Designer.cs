namespace MediaPlanner.Reports
{
    partial class ExtendedReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelBtn = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.rangeBox = new System.Windows.Forms.GroupBox();
            this.endLabel = new System.Windows.Forms.Label();
            this.beginLabel = new System.Windows.Forms.Label();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.SchedulesList = new System.Windows.Forms.ComboBox();
            this.DayProgressBar = new System.Windows.Forms.ProgressBar();
            this.DaysProgressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BlocksProgressLabel = new System.Windows.Forms.Label();
            this.DaysProgressLabel = new System.Windows.Forms.Label();
            this.rangeBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelBtn.Location = new System.Drawing.Point(191, 269);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 18;
            this.cancelBtn.Text = "Отмена";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.acceptButton.Location = new System.Drawing.Point(110, 269);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 24);
            this.acceptButton.TabIndex = 17;
            this.acceptButton.Text = "Принять";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(12, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Частота:";
            // 
            // rangeBox
            // 
            this.rangeBox.Controls.Add(this.endLabel);
            this.rangeBox.Controls.Add(this.beginLabel);
            this.rangeBox.Controls.Add(this.endDatePicker);
            this.rangeBox.Controls.Add(this.beginDatePicker);
            this.rangeBox.Location = new System.Drawing.Point(13, 50);
            this.rangeBox.Name = "rangeBox";
            this.rangeBox.Size = new System.Drawing.Size(250, 92);
            this.rangeBox.TabIndex = 21;
            this.rangeBox.TabStop = false;
            this.rangeBox.Text = "Формирование отчета";
            // 
            // endLabel
            // 
            this.endLabel.AutoSize = true;
            this.endLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.endLabel.Location = new System.Drawing.Point(16, 55);
            this.endLabel.Name = "endLabel";
            this.endLabel.Size = new System.Drawing.Size(19, 13);
            this.endLabel.TabIndex = 3;
            this.endLabel.Text = "по";
            // 
            // beginLabel
            // 
            this.beginLabel.AutoSize = true;
            this.beginLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.beginLabel.Location = new System.Drawing.Point(16, 25);
            this.beginLabel.Name = "beginLabel";
            this.beginLabel.Size = new System.Drawing.Size(13, 13);
            this.beginLabel.TabIndex = 2;
            this.beginLabel.Text = "с";
            // 
            // endDatePicker
            // 
            this.endDatePicker.Location = new System.Drawing.Point(57, 51);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(176, 20);
            this.endDatePicker.TabIndex = 1;
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Location = new System.Drawing.Point(57, 21);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.Size = new System.Drawing.Size(176, 20);
            this.beginDatePicker.TabIndex = 0;
            // 
            // SchedulesList
            // 
            this.SchedulesList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SchedulesList.FormattingEnabled = true;
            this.SchedulesList.Location = new System.Drawing.Point(71, 17);
            this.SchedulesList.Name = "SchedulesList";
            this.SchedulesList.Size = new System.Drawing.Size(192, 21);
            this.SchedulesList.TabIndex = 22;
            // 
            // DayProgressBar
            // 
            this.DayProgressBar.Location = new System.Drawing.Point(15, 165);
            this.DayProgressBar.Name = "DayProgressBar";
            this.DayProgressBar.Size = new System.Drawing.Size(248, 23);
            this.DayProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.DayProgressBar.TabIndex = 23;
            // 
            // DaysProgressBar
            // 
            this.DaysProgressBar.Location = new System.Drawing.Point(15, 219);
            this.DaysProgressBar.Name = "DaysProgressBar";
            this.DaysProgressBar.Size = new System.Drawing.Size(248, 23);
            this.DaysProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.DaysProgressBar.TabIndex = 24;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "Обработка блоков";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 202);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "Обработка дней";
            // 
            // BlocksProgressLabel
            // 
            this.BlocksProgressLabel.AutoSize = true;
            this.BlocksProgressLabel.Location = new System.Drawing.Point(121, 148);
            this.BlocksProgressLabel.Name = "BlocksProgressLabel";
            this.BlocksProgressLabel.Size = new System.Drawing.Size(0, 13);
            this.BlocksProgressLabel.TabIndex = 27;
            // 
            // DaysProgressLabel
            // 
            this.DaysProgressLabel.AutoSize = true;
            this.DaysProgressLabel.Location = new System.Drawing.Point(107, 201);
            this.DaysProgressLabel.Name = "DaysProgressLabel";
            this.DaysProgressLabel.Size = new System.Drawing.Size(0, 13);
            this.DaysProgressLabel.TabIndex = 28;
            // 
            // ExtendedReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(278, 304);
            this.Controls.Add(this.DaysProgressLabel);
            this.Controls.Add(this.BlocksProgressLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DaysProgressBar);
            this.Controls.Add(this.DayProgressBar);
            this.Controls.Add(this.SchedulesList);
            this.Controls.Add(this.rangeBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.acceptButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ExtendedReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExtendedReport";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.rangeBox.ResumeLayout(false);
            this.rangeBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox rangeBox;
        private System.Windows.Forms.Label endLabel;
        private System.Windows.Forms.Label beginLabel;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.ComboBox SchedulesList;
        private System.Windows.Forms.ProgressBar DayProgressBar;
        private System.Windows.Forms.ProgressBar DaysProgressBar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label BlocksProgressLabel;
        private System.Windows.Forms.Label DaysProgressLabel;
    }
}
