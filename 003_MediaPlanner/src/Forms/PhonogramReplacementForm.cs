/*
 * Lets the user choose one phonogram to replace and one or more phonograms to replace it with, in
 * a dialog laid out in code. Callers fill the two lists through the write-only FindWhatTrailers
 * and ReplaceWithTrailers properties, show the dialog, and after OK read FindPhonogram and
 * ReplacePhonograms. Each phonogram is wrapped in a private Item, so the lists display a short
 * label while keeping the object. The OK button sets DialogResult.OK itself, and the FormClosing
 * handler cancels that close with a warning until both choices are made.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks a phonogram placed in the chosen cells and the phonograms that replace it.
    /// </summary>
    public class PhonogramReplacementForm : Form
    {
        private readonly ComboBox findComboBox = new ComboBox();
        private readonly CheckedListBox replaceListBox = new CheckedListBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public PhonogramReplacementForm()
        {
            Text = Resources.Str_Replacement;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 260);

            Label findLabel = new Label { Text = "Find:", Left = 10, Top = 12, Width = 80 };
            findComboBox.SetBounds(95, 8, 255, 21);
            findComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Label replaceLabel = new Label { Text = "Replace with:", Left = 10, Top = 40, Width = 80 };
            replaceListBox.SetBounds(95, 38, 255, 180);
            replaceListBox.CheckOnClick = true;
            okButton.Text = "OK";
            okButton.SetBounds(194, 228, 75, 23);
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(275, 228, 75, 23);
            cancelButton.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { findLabel, findComboBox, replaceLabel, replaceListBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormClosing += PhonogramReplacementForm_FormClosing;
        }

        /// <summary>
        /// The phonograms to choose the replaced one from.
        /// </summary>
        public List<Phonogram> FindWhatTrailers
        {
            set
            {
                // The list is replaced on each set. The first entry is preselected, so a non-empty
                // list always has a choice; an empty list leaves FindPhonogram null.
                findComboBox.Items.Clear();
                foreach (Phonogram phonogram in value)
                    findComboBox.Items.Add(new Item(phonogram));
                if (findComboBox.Items.Count > 0)
                    findComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The phonograms to choose the replacing ones from.
        /// </summary>
        public List<Phonogram> ReplaceWithTrailers
        {
            set
            {
                // Nothing starts checked. CheckOnClick lets one click toggle an entry.
                replaceListBox.Items.Clear();
                foreach (Phonogram phonogram in value)
                    replaceListBox.Items.Add(new Item(phonogram));
            }
        }

        public Phonogram FindPhonogram
        {
            // Returns null when the list was empty or nothing is selected.
            get { return findComboBox.SelectedItem == null ? null : ((Item)findComboBox.SelectedItem).Phonogram; }
        }

        public List<Phonogram> ReplacePhonograms
        {
            get
            {
                // Builds a new list on each read, in list order. It is empty when nothing is
                // checked.
                List<Phonogram> result = new List<Phonogram>();
                foreach (Item item in replaceListBox.CheckedItems)
                    result.Add(item.Phonogram);
                return result;
            }
        }

        /// <summary>
        /// OK needs a phonogram to replace and at least one replacing it.
        /// </summary>
        private void PhonogramReplacementForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close with OK is checked, so Cancel and the close box pass through. Setting
            // Cancel keeps the dialog open with the user's choices intact.
            if (DialogResult == DialogResult.OK && (FindPhonogram == null || replaceListBox.CheckedItems.Count == 0))
            {
                MessageBox.Show(Resources.Str_PhonogramNotSelected, Resources.Str_Warning);
                e.Cancel = true;
            }
        }

        private class Item
        {
            public readonly Phonogram Phonogram;

            public Item(Phonogram phonogram)
            {
                Phonogram = phonogram;
            }

            public override string ToString()
            {
                // E.g. plan identifier 3 and text "Spring" display as "3. Spring".
                return Phonogram.PlanIdentifier + ". " + Phonogram.Text;
            }
        }
    }
}
