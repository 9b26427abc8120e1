/*
 * Checks that GridSettings stores column width and visibility for each grid on its own and puts
 * them back when a form of the same name opens again. It builds a form with two grids that share
 * one name but sit on different panels, changes one grid, closes the form, then opens a new form
 * with that name on the same control and compares both grids.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MediaPlanner.Tests
{
    public class GridSettingsTests
    {
        /// <summary>
        /// A form as the editor builds it: two grids of the same name on two panels, with
        /// GridSettings made in its Load handler.
        /// </summary>
        static Form CreateForm(MediaPlannerControl control, string name)
        {
            var form = new Form { Name = name, ShowInTaskbar = false };
            // Both grids are named "grid", so only the panel each one sits on tells them apart.
            foreach (string panelName in new[] { "panel1", "panel2" })
            {
                var panel = new Panel { Name = panelName, Dock = panelName == "panel1" ? DockStyle.Left : DockStyle.Fill };
                var grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill };
                foreach (string column in new[] { "a", "b", "c" })
                    grid.Columns.Add(column, column);
                panel.Controls.Add(grid);
                form.Controls.Add(panel);
            }
            // The handler captures the form and control, so each form gets its own GridSettings on
            // the shared control.
            form.Load += delegate { new GridSettings(control, form); };
            form.Show();
            return form;
        }

        static DataGridView Grid(Form form, string panel)
        {
            return (DataGridView)form.Controls[panel].Controls["grid"];
        }

        [Fact]
        public void ColumnsChangedInAGridAreRestoredInThatGridOnlyWhenTheFormOpensAgain()
        {
            var control = TestEnvironment.CreateControl();
            // A new GUID in the name means no settings saved by earlier runs can apply to this
            // form.
            string name = "gridForm" + Guid.NewGuid().ToString("N");

            var form = CreateForm(control, name);
            // The default width of the untouched grid is taken before any change, so the test can
            // later show it was left alone.
            int width = Grid(form, "panel2").Columns["a"].Width;
            Grid(form, "panel1").Columns["a"].Width = 123;
            Grid(form, "panel1").Columns["b"].Visible = false;
            form.Close();

            // The second form is a new instance with the same name, so whatever it shows had to
            // outlast the close of the first one.
            form = CreateForm(control, name);
            var grid = Grid(form, "panel1");
            Assert.Equal(123, grid.Columns["a"].Width);
            Assert.False(grid.Columns["b"].Visible);
            Assert.True(grid.Columns["c"].Visible);
            Assert.Equal(width, Grid(form, "panel2").Columns["a"].Width);
            Assert.True(Grid(form, "panel2").Columns["b"].Visible);
            form.Close();
        }
    }
}
