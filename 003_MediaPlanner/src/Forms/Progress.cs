/*
 * Shows a modal progress window while work runs off the UI thread. Once the window is shown,
 * OnShown starts a background thread. That thread takes on Culture if it is set, raises
 * OnUpdateStep with the form and UserObject, and then posts Close back to the UI thread.
 * ProgressText marshals itself, while the handler must go through Invoke to update ProgressLine.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Modal progress window: when shown, it runs its step handler on a worker thread and closes
    /// when the handler returns. The handler updates ProgressLine through Invoke.
    /// </summary>
    public class Progress : Form
    {
        public delegate void UpdateStep(object sender, object userObject);

        public event UpdateStep OnUpdateStep;

        private readonly Label progressLabel = new Label();
        private readonly ProgressBar progressLine = new ProgressBar();

        public Progress()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 64);
            progressLabel.SetBounds(12, 8, 336, 20);
            progressLine.SetBounds(12, 32, 336, 20);
            Controls.Add(progressLabel);
            Controls.Add(progressLine);
        }

        /// <summary>
        /// Applied to the worker thread, since a new thread does not take the UI thread's culture.
        /// </summary>
        public CultureInfo Culture { get; set; }

        public object UserObject { get; set; }

        public ProgressBar ProgressLine
        {
            get { return progressLine; }
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string ProgressText
        {
            get { return progressLabel.Text; }
            set
            {
                // The handler runs on the worker thread, so the label is set through Invoke there.
                if (InvokeRequired)
                    Invoke((MethodInvoker)delegate { progressLabel.Text = value; });
                else
                    progressLabel.Text = value;
            }
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            // Starting here rather than in the constructor means the window handle exists before
            // the worker calls Invoke or BeginInvoke.
            Thread worker = new Thread(delegate()
            {
                if (Culture != null)
                {
                    Thread.CurrentThread.CurrentCulture = Culture;
                    Thread.CurrentThread.CurrentUICulture = Culture;
                }
                if (OnUpdateStep != null)
                    OnUpdateStep(this, UserObject);
                // BeginInvoke posts the close without waiting. With no handler attached, the
                // window closes right after opening.
                BeginInvoke((MethodInvoker)Close);
            });
            // A background thread does not keep the process running if the application exits
            // first.
            worker.IsBackground = true;
            worker.Start();
        }
    }
}
