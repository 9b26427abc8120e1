/*
 * A fixed dialog with an hours spinner and OK/Cancel buttons that set its DialogResult; the caller
 * reads ReservationTerm after it closes.
 */
using System;
using System.Windows.Forms;
using MediaPlanner.Properties;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks for the term of a reservation, in hours, when a plan is set to Reserved.
    /// </summary>
    public class Reservation : Form
    {
        private readonly NumericUpDown termUpDown = new NumericUpDown();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public Reservation()
        {
            Text = Resources.Str_MediaPlanReservedStatus;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(260, 80);

            Label label = new Label { Text = "Hours:", Left = 10, Top = 14, Width = 90 };
            termUpDown.SetBounds(110, 10, 140, 20);
            // The term runs from 1 hour to 8760 hours (24 × 365) and starts at 24.
            termUpDown.Minimum = 1;
            termUpDown.Maximum = 24 * 365;
            termUpDown.Value = 24;
            okButton.Text = "OK";
            okButton.SetBounds(94, 46, 75, 23);
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(175, 46, 75, 23);
            cancelButton.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label, termUpDown, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Reservation term in hours.
        /// </summary>
        public int? ReservationTerm
        {
            // Returns the spinner's whole value, so it is never null.
            get { return (int)termUpDown.Value; }
            // Null resets the spinner to 24; a value outside 1..8760 makes NumericUpDown throw
            // ArgumentOutOfRangeException.
            set { termUpDown.Value = value ?? 24; }
        }
    }
}
