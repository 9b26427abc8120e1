namespace storm.controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A row of step buttons, left to right in the order of <see cref="Buttons"/>, each as wide as
    /// the others; the current step is highlighted.
    /// </summary>
    public class ProgressControl : Control
    {
        private readonly ButtonCollection buttons;

        /// <summary>
        /// Ctor.
        /// </summary>
        public ProgressControl()
        {
            buttons = new ButtonCollection(this);
        }

        /// <summary>
        /// The shown buttons; a button made by <see cref="CreateButton"/> shows once added here.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<IProgressButton> Buttons
        {
            get { return buttons; }
        }

        /// <summary>
        /// Makes a button with status <see cref="ProgressStatus.Awaiting"/>, not yet shown.
        /// </summary>
        /// <returns>The button.</returns>
        public IProgressButton CreateButton()
        {
            return new ProgressButton();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int count = buttons.Count;
            if (count == 0)
                return;
            int width = ClientSize.Width / count;
            for (int i = 0; i < count; i++)
            {
                Control button = (Control)buttons[i];
                int right = i == count - 1 ? ClientSize.Width : (i + 1) * width;
                button.SetBounds(i * width, 0, right - i * width, ClientSize.Height);
            }
        }

        /// <summary>
        /// Keeps the control's child controls in step with the list.
        /// </summary>
        private sealed class ButtonCollection : Collection<IProgressButton>
        {
            private readonly ProgressControl owner;

            public ButtonCollection(ProgressControl owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, IProgressButton item)
            {
                base.InsertItem(index, item);
                owner.Controls.Add((Control)item);
                owner.PerformLayout();
            }

            protected override void SetItem(int index, IProgressButton item)
            {
                owner.Controls.Remove((Control)this[index]);
                base.SetItem(index, item);
                owner.Controls.Add((Control)item);
                owner.PerformLayout();
            }

            protected override void RemoveItem(int index)
            {
                owner.Controls.Remove((Control)this[index]);
                base.RemoveItem(index);
                owner.PerformLayout();
            }

            protected override void ClearItems()
            {
                foreach (IProgressButton item in this)
                    owner.Controls.Remove((Control)item);
                base.ClearItems();
                owner.PerformLayout();
            }
        }

        /// <summary>
        /// A step button: bold and highlighted while current.
        /// </summary>
        private sealed class ProgressButton : Button, IProgressButton
        {
            private ProgressStatus status;

            public ProgressButton()
            {
                UseVisualStyleBackColor = true;
            }

            public ProgressStatus Status
            {
                get { return status; }
                set
                {
                    status = value;
                    if (status == ProgressStatus.Current)
                    {
                        Font = new Font(Parent != null ? Parent.Font : DefaultFont, FontStyle.Bold);
                        BackColor = SystemColors.Highlight;
                        ForeColor = SystemColors.HighlightText;
                    }
                    else
                    {
                        ResetFont();
                        ResetBackColor();
                        ResetForeColor();
                        UseVisualStyleBackColor = true;
                    }
                }
            }
        }
    }
}
