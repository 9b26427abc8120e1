namespace MediaPlanner.Reports
{
  public partial class TechnicalReportForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnicalReportForm));
      this.schedulesComboBox = new System.Windows.Forms.ComboBox();
      this.frequencyLabel = new System.Windows.Forms.Label();
      this.acceptButton = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.datePicker = new System.Windows.Forms.DateTimePicker();
      this.SuspendLayout();
      // 
      // schedulesComboBox
      // 
      resources.ApplyResources(this.schedulesComboBox, "schedulesComboBox");
      this.schedulesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.schedulesComboBox.FormattingEnabled = true;
      this.schedulesComboBox.Name = "schedulesComboBox";
      // 
      // frequencyLabel
      // 
      resources.ApplyResources(this.frequencyLabel, "frequencyLabel");
      this.frequencyLabel.Name = "frequencyLabel";
      // 
      // acceptButton
      // 
      resources.ApplyResources(this.acceptButton, "acceptButton");
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.UseVisualStyleBackColor = true;
      this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // datePicker
      // 
      this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      resources.ApplyResources(this.datePicker, "datePicker");
      this.datePicker.Name = "datePicker";
      // 
      // TechnicalReportForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.label1);
      this.Controls.Add(this.datePicker);
      this.Controls.Add(this.acceptButton);
      this.Controls.Add(this.schedulesComboBox);
      this.Controls.Add(this.frequencyLabel);
      this.Name = "TechnicalReportForm";
      this.Load += new System.EventHandler(this.TechnicalReportForm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.ComboBox schedulesComboBox;
    private System.Windows.Forms.Label frequencyLabel;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.DateTimePicker datePicker;
  }
}
