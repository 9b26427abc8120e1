// Stand-in for the broadcasting host's callback table: the host's part of the plug-in's work,
// done on the host's phonogram table (ph).
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Dspot_Plugin;
using Npgsql;

namespace Host
{
    public class HostCallback : ISolrovanCallbackInterface
    {
        private readonly string connectionString;

        public HostCallback(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void SendMessage(PluginMessageType type, string message)
        {
            Console.WriteLine("[{0}] {1}", type, message);
        }

        public void PlayTrailer(int parentWindow, int trailerId)
        {
            DataTable table = Query("SELECT name, filename FROM ph WHERE id = @id", trailerId);
            string text = table.Rows.Count == 0 ? string.Format("No phonogram {0}", trailerId)
                : string.Format("Playing {0} ({1})", table.Rows[0]["name"], table.Rows[0]["filename"]);
            Console.WriteLine(text);
            MessageBox.Show(text, "Host player");
        }

        public object GetTrailers(int parentWindow)
        {
            using (Form form = MakeDialog("Phonograms"))
            {
                DataGridView grid = new DataGridView {
                    Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = true,
                    DataSource = Query("SELECT id, name, duration / 1000 AS seconds FROM ph WHERE deleted = 0 ORDER BY name", 0)
                };
                form.Controls.Add(grid);
                grid.BringToFront();
                if (form.ShowDialog() != DialogResult.OK || grid.SelectedRows.Count == 0)
                    return null;
                List<int> ids = new List<int>();
                foreach (DataGridViewRow row in grid.SelectedRows)
                    ids.Add((int)row.Cells["id"].Value);
                ids.Sort();
                return ids.ToArray();
            }
        }

        public int EditTrailer(int parentWindow, int trailerId)
        {
            DataTable table = Query("SELECT name, duration FROM ph WHERE id = @id", trailerId);
            if (table.Rows.Count == 0)
                return 0;
            using (Form form = MakeDialog(string.Format("Phonogram {0}", table.Rows[0]["name"])))
            {
                NumericUpDown seconds = new NumericUpDown {
                    Dock = DockStyle.Top, Maximum = 3600, DecimalPlaces = 1,
                    Value = (int)table.Rows[0]["duration"] / 1000m
                };
                form.Controls.Add(seconds);
                form.Controls.Add(new Label { Text = "Duration, seconds", Dock = DockStyle.Top });
                if (form.ShowDialog() != DialogResult.OK)
                    return 0;
                using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
                using (NpgsqlCommand command = new NpgsqlCommand("UPDATE ph SET duration = @duration WHERE id = @id", connection))
                {
                    connection.Open();
                    command.Parameters.AddWithValue("duration", (int)(seconds.Value * 1000));
                    command.Parameters.AddWithValue("id", trailerId);
                    return command.ExecuteNonQuery();
                }
            }
        }

        private DataTable Query(string sql, int id)
        {
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(sql, connectionString))
            {
                adapter.SelectCommand.Parameters.AddWithValue("id", id);
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        private static Form MakeDialog(string title)
        {
            Form form = new Form { Text = title, Width = 420, Height = 360, StartPosition = FormStartPosition.CenterParent };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return form;
        }
    }
}
