/*
 * Describes one mouse gesture by a double-click flag, modifier keys and buttons, compares
 * instances by those three fields, and builds a readable label from localized resource strings.
 */
using System.Windows.Forms;
using System.Text;

namespace MediaPlanner
{
    internal class MouseActionItemDetail
    {
        public readonly bool IsDoubleClick;
        public readonly Keys ModifierKeys;
        public readonly MouseButtons Buttons;

        public MouseActionItemDetail(bool isDoubleClick, Keys modifierKeys, MouseButtons buttons)
        {
            this.IsDoubleClick = isDoubleClick;
            this.ModifierKeys = modifierKeys;
            this.Buttons = buttons;
        }

        /// <summary>
        /// The same instance or two nulls are equal, a single null never is, and otherwise all
        /// three fields must match.
        /// </summary>
        public static bool operator ==(MouseActionItemDetail a, MouseActionItemDetail b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;

            return a.IsDoubleClick == b.IsDoubleClick && a.ModifierKeys == b.ModifierKeys &&
                a.Buttons == b.Buttons;
        }

        public static bool operator !=(MouseActionItemDetail a, MouseActionItemDetail b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Goes through the == operator, so Equals and == always agree.
            return obj is MouseActionItemDetail && (MouseActionItemDetail)obj == this;
        }

        public override int GetHashCode()
        {
            // A constant keeps equal instances hashing alike, which the field-wise equality
            // requires.
            return 0;
        }

        public override string ToString()
        {
            StringBuilder b = new StringBuilder();

            // Modifiers are written in a fixed Ctrl, Alt, Shift order. For example, Control|Shift
            // with a left double click gives "Ctrl + Shift + ", then the double-click text, a
            // space and the left-button text.
            if (ModifierKeys != Keys.None)
            {
                if ((ModifierKeys & Keys.Control) != 0) b.Append("Ctrl + ");
                if ((ModifierKeys & Keys.Alt) != 0) b.Append("Alt + ");
                if ((ModifierKeys & Keys.Shift) != 0) b.Append("Shift + ");
            }

            if (IsDoubleClick)
                b.Append(Properties.Resources.Str_DoubleClick);
            else
                b.Append(Properties.Resources.Str_SingleClick);

            b.Append(" ");

            // Only an exact single button gets a label, so Left|Right adds nothing after the
            // space.
            if (Buttons == MouseButtons.Left)
                b.Append(Properties.Resources.Str_LeftMouseButton);
            else if (Buttons == MouseButtons.Right)
                b.Append(Properties.Resources.Str_RightMouseButton);
            else if (Buttons == MouseButtons.Middle)
                b.Append(Properties.Resources.Str_MiddleMouseButton);
            return b.ToString();
        }
    }
}
