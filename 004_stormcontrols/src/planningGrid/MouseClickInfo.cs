/*
 * Holds a click as a value (single or double, mouse buttons and modifier keys), so the grid can
 * match a click against its click bindings with Equals.
 */
using System;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// A click: single or double, its mouse buttons and modifier keys.
    /// </summary>
    [Serializable]
    public sealed class MouseClickInfo
    {
        public readonly bool IsDoubleClick;
        public readonly MouseButtons MouseButtons;
        public readonly Keys ModifierKeys;

        public MouseClickInfo(bool isDoubleClick, MouseButtons mouseButtons, Keys modifierKeys)
        {
            this.IsDoubleClick = isDoubleClick;
            this.MouseButtons = mouseButtons;
            this.ModifierKeys = modifierKeys;
        }

        /// <summary>
        /// Two clicks are equal only when all three fields match; null or another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            MouseClickInfo that = obj as MouseClickInfo;
            return that != null && that.IsDoubleClick == this.IsDoubleClick
                && that.MouseButtons == this.MouseButtons && that.ModifierKeys == this.ModifierKeys;
        }

        /// <summary>
        /// XOR of the three field hashes gives equal clicks equal hashes, as Equals needs.
        /// </summary>
        public override int GetHashCode()
        {
            return this.IsDoubleClick.GetHashCode() ^ this.MouseButtons.GetHashCode() ^ this.ModifierKeys.GetHashCode();
        }
    }
}
