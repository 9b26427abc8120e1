/*
 * Turns a context menu into a column chooser for whichever DataGridView opened it. On each opening
 * it rebuilds one checkable item per column, in on-screen order. Checking or unchecking an item
 * shows or hides its column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MediaPlanner
{
	class DataGridViewColumnSelector : ContextMenuStrip 
	{
		/// <summary>
		/// Changes only the two check-mark backgrounds of the professional renderer, using system
		/// colors so they follow the user's theme.
		/// </summary>
		class ColorTable : ProfessionalColorTable
		{
			public override Color CheckBackground
			{
				get { return SystemColors.Info; }
			}
			public override Color CheckSelectedBackground
			{
				get { return SystemColors.ControlLight; }
			}
		}

		public DataGridViewColumnSelector() : base()
		{
			Renderer = new ToolStripProfessionalRenderer(new ColorTable());
		}
		protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
		{
			// SourceControl is the control the menu was opened from, so one menu instance can be
			// shared by several grids.
			DataGridView dataGridView = SourceControl as DataGridView;

			if (dataGridView == null)
			{
				e.Cancel = true;
				return;
			}
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>(dataGridView.Columns.Count);

			foreach (DataGridViewColumn column in dataGridView.Columns)
				columns.Add(column);

			// Sorting by DisplayIndex makes the menu order match what the user sees after columns
			// were dragged, not the order they were added.
			columns.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b)
			{
				return a.DisplayIndex.CompareTo(b.DisplayIndex);
			});

			Items.Clear();
			string columnText;
			foreach (DataGridViewColumn column in columns)
			{
				columnText = column.HeaderText.Trim();
				// Columns with a blank header or one starting with "~" are left out, so they
				// cannot be toggled from here.
				if (columnText == "" || columnText.StartsWith("~"))
					continue;
				// CheckOnClick flips Checked before Click fires, so the handler copies the new
				// state onto the column found in Tag.
				ToolStripMenuItem item = new ToolStripMenuItem(columnText, null, 
					delegate(object sender, EventArgs args)
					{
						((DataGridViewColumn)((ToolStripMenuItem)sender).Tag).Visible = ((ToolStripMenuItem)sender).Checked;	
					}
				);
				item.Checked = column.Visible;
				item.CheckOnClick = true;
				item.Tag = column;
				Items.Add(item);
			}
			// Cancelling when nothing was added stops an empty menu from appearing.
			e.Cancel = Items.Count == 0;
			base.OnOpening(e);
		}
	}
}
