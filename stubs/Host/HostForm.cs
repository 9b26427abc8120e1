// Stand-in for the broadcasting host program: a main window that creates the media planner
// component through MediaPlannerInterface, hands it its window, the database, the user and a
// callback, and keeps its settings in a file.
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using MediaPlanner;

namespace Host
{
    public class HostForm : Form
    {
        private readonly MediaPlannerInterface plugin = new MediaPlannerComponent();

        public HostForm()
        {
            Text = "Broadcasting host";
            Width = 1200;
            Height = 800;
        }

        public static string ConnectionString
        {
            get
            {
                return Environment.GetEnvironmentVariable("MEDIAPLANNER_DB")
                    ?? "Host=localhost;Port=5432;Database=mediaplanner;Username=mediaplanner;Password=mediaplanner";
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            plugin.Initialize(Handle, ConnectionString, int.Parse(ConfigurationManager.AppSettings["UserId"]),
                int.Parse(ConfigurationManager.AppSettings["LanguageId"]), new HostCallback(ConnectionString));
            plugin.SetWindowPosition(0, 0, ClientSize.Width, ClientSize.Height);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MediaPlannerHost");
            plugin.SetSettingsNode(new FileSettingsNode(Path.Combine(folder, "settings.bin")));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (IsHandleCreated)
                plugin.SetWindowPosition(0, 0, ClientSize.Width, ClientSize.Height);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!plugin.CanDestroy(Handle))
                e.Cancel = true;
            else
                plugin.Destroy(Handle);
            base.OnFormClosing(e);
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
        }
    }
}
