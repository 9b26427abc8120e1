namespace MediaPlanner.Reports
{
    public partial class CovenanteeBalanceReportForm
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
            this.covenanteeLabel = new System.Windows.Forms.Label();
            this.covenanteesComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // covenanteeLabel
            // 
            this.covenanteeLabel.Location = new System.Drawing.Point(12, 15);
            this.covenanteeLabel.Name = "covenanteeLabel";
            this.covenanteeLabel.Size = new System.Drawing.Size(80, 20);
            this.covenanteeLabel.Text = "Covenantee:";
            // 
            // covenanteesComboBox
            // 
            this.covenanteesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.covenanteesComboBox.Location = new System.Drawing.Point(98, 12);
            this.covenanteesComboBox.Name = "covenanteesComboBox";
            this.covenanteesComboBox.Size = new System.Drawing.Size(174, 21);
            this.covenanteesComboBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(116, 48);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 48);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // CovenanteeBalanceReportForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 83);
            this.Controls.Add(this.covenanteeLabel);
            this.Controls.Add(this.covenanteesComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CovenanteeBalanceReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Covenantee balance";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label covenanteeLabel;
        private System.Windows.Forms.ComboBox covenanteesComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
