using System.Windows.Forms;
using Dspot_Plugin;
using MediaPlanner.DataAccess;

namespace MediaPlanner
{
    /// <summary>
    /// What the control hands to its parts: the database accessor, the host's callback table and
    /// the component settings.
    /// </summary>
    public partial class MediaPlannerControl : UserControl
    {
        private MediaPlanDBAccessor dataAccessor;
        private ISolrovanCallbackInterface callbackTable;
        private MediaPlannerComponentSettings settings;

        public MediaPlanDBAccessor DataAccessor
        {
            get { return dataAccessor; }
            set { dataAccessor = value; }
        }

        public ISolrovanCallbackInterface CallbackTable
        {
            get { return callbackTable; }
            set { callbackTable = value; }
        }

        public MediaPlannerComponentSettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }
    }
}
