/*
 * Builds a fixed-size dialog in code with a schedule drop-down, a list of four arrangement types,
 * and OK and Cancel buttons. The result is read back through CurrentSchedule and ArrangeType. A
 * schedule passed in is preselected by Id and the drop-down is locked to it. Otherwise the first
 * schedule is chosen. The form only collects the choice and arranges nothing itself.
 */
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks a schedule and how the stored spots of its plans that match no grid block are
    /// arranged.
    /// </summary>
    public class ArrangeLostPhonogramsForm : Form
    {
        private readonly ComboBox schedulesComboBox = new ComboBox();
        private readonly ListBox typesListBox = new ListBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        /// <param name="component">The control.</param>
        /// <param name="schedule">The schedule to arrange; null lets the user pick it.</param>
        public ArrangeLostPhonogramsForm(MediaPlannerControl component, Schedule schedule)
        {
            Text = Resources.Str_RelocatingSpots;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 170);

            schedulesComboBox.SetBounds(10, 10, 300, 21);
            schedulesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            schedulesComboBox.DisplayMember = "Name";
            foreach (Schedule item in component.DataAccessor.GetSchedules())
            {
                // Matching is by Id, so the schedule passed in need not be the same instance as
                // the listed one.
                int index = schedulesComboBox.Items.Add(item);
                if (schedule != null && item.Id == schedule.Id)
                    schedulesComboBox.SelectedIndex = index;
            }
            // This falls back to the first schedule. With no schedules the index stays -1, and
            // CurrentSchedule returns null.
            if (schedulesComboBox.SelectedIndex < 0 && schedulesComboBox.Items.Count > 0)
                schedulesComboBox.SelectedIndex = 0;
            schedulesComboBox.Enabled = schedule == null;

            typesListBox.SetBounds(10, 40, 300, 90);
            // The list shows exactly these four types in this order, and index 0, DoNothig, is the
            // default.
            foreach (PhonogramArrangeType type in new[] { PhonogramArrangeType.DoNothig, PhonogramArrangeType.Delete,
                PhonogramArrangeType.MoveNearest, PhonogramArrangeType.MoveForward })
                typesListBox.Items.Add(type);
            typesListBox.SelectedIndex = 0;

            okButton.Text = "OK";
            okButton.SetBounds(154, 138, 75, 23);
            // A button's DialogResult closes the modal form with that result without needing a
            // click handler.
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(235, 138, 75, 23);
            cancelButton.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { schedulesComboBox, typesListBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public PhonogramArrangeType ArrangeType
        {
            get { return (PhonogramArrangeType)typesListBox.SelectedItem; }
            set { typesListBox.SelectedItem = value; }
        }

        public Schedule CurrentSchedule
        {
            // This is null only when the accessor returned no schedules.
            get { return (Schedule)schedulesComboBox.SelectedItem; }
        }
    }
}
