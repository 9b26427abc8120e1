/*
 * A context menu that is rebuilt from the attached tool strip each time it opens. It mirrors the
 * strip's available buttons and drop-downs, including their enabled state, and choosing an item
 * performs a click on the source button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MediaPlanner
{
    /// <summary>
    /// Context menu of a grid that offers the buttons of the grid's tool strip: each opening lists
    /// the strip's enabled buttons, and a click on an item clicks its button.
    /// </summary>
    public class GridContextMenu : ContextMenuStrip
    {
        private ToolStrip toolStrip;

        [DefaultValue(null)]
        public ToolStrip ToolStrip
        {
            get { return toolStrip; }
            set { toolStrip = value; }
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            Items.Clear();
            if (toolStrip != null && toolStrip.Enabled)
            {
                foreach (ToolStripItem item in toolStrip.Items)
                    AddItem(Items, item);
            }
            // With no strip, a disabled strip or no usable items, the menu does not open at all.
            e.Cancel = Items.Count == 0;
            base.OnOpening(e);
        }

        private static void AddItem(ToolStripItemCollection items, ToolStripItem source)
        {
            // Only buttons and drop-down items that are Available are copied; separators, labels
            // and hidden items are skipped.
            if (!(source is ToolStripButton || source is ToolStripDropDownItem) || !source.Available)
                return;
            // Icon-only buttons fall back to their tooltip as the menu text.
            ToolStripMenuItem menuItem = new ToolStripMenuItem(
                string.IsNullOrEmpty(source.Text) ? source.ToolTipText : source.Text, source.Image);
            menuItem.Enabled = source.Enabled;
            ToolStripDropDownItem dropDown = source as ToolStripDropDownItem;
            // A drop-down with children becomes a submenu built recursively and gets no click
            // handler of its own; any other item clicks its source.
            if (dropDown != null && dropDown.DropDownItems.Count > 0)
            {
                foreach (ToolStripItem child in dropDown.DropDownItems)
                    AddItem(menuItem.DropDownItems, child);
            }
            else
            {
                menuItem.Click += delegate(object sender, EventArgs e) { source.PerformClick(); };
            }
            items.Add(menuItem);
        }
    }
}
