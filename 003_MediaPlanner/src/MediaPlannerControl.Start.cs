using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Dspot_Plugin;
using MediaPlanner.DataAccess;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner
{
    /// <summary>
    /// The control's start as the host drives it, and what the control hands to its parts: the
    /// database accessor, the host's callback table, the component settings, the current user and
    /// the rights of the user's predefined groups.
    /// </summary>
    public partial class MediaPlannerControl : UserControl
    {
        private MediaPlanDBAccessor dataAccessor;
        private ISolrovanCallbackInterface callbackTable;
        private MediaPlannerComponentSettings settings;
        private IDSSettingsNode settingsNode;
        private int UserId;
        private User currentUser;

        /// <summary>
        /// Open media plan editors by media plan.
        /// </summary>
        private readonly Hashtable openedMediaPlanForms = new Hashtable();

        /// <summary>
        /// The rights of the sales managers' group; the chief managers have every right.
        /// </summary>
        private static readonly Permissions[] SalesManagerPermissions = {
            Permissions.EditOwnCovenantees, Permissions.ModifyVersion0OwnMediaPlan, Permissions.ChangeMediaPlanStatus,
            Permissions.CreateRequestOnAccount, Permissions.ChangePayments, Permissions.CreateAirCertificate,
            Permissions.SetMediaPlanCovenantee
        };

        /// <summary>
        /// The rights of the traffic managers' group.
        /// </summary>
        private static readonly Permissions[] TrafficManagerPermissions = {
            Permissions.BrowseOthersCovenantees, Permissions.BrowseOthersMediaPlans, Permissions.ModifyVersion1MediaPlan,
            Permissions.OpenScheduleGrid, Permissions.CloseDay, Permissions.OpenDay, Permissions.CreateAirCertificate,
            Permissions.CreateOthersReports, Permissions.SetMediaPlanSchedule
        };

        public event EventHandler DataAccessorChanged;
        public event EventHandler UserChanged;

        private MediaPlannerControl component
        {
            get { return this; }
        }

        public MediaPlanDBAccessor DataAccessor
        {
            get { return dataAccessor; }
            set
            {
                dataAccessor = value;
                if (DataAccessorChanged != null)
                    DataAccessorChanged(this, EventArgs.Empty);
            }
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

        /// <summary>
        /// Opens the database, loads the user and the settings and places the control in the host's window.
        /// </summary>
        public void Initialize(IntPtr parentWindow, string dbConnectionString, int userId, int langId, ISolrovanCallbackInterface callbackTable)
        {
            this.callbackTable = callbackTable;
            SetLanguage(langId);
            dataAccessor = new MediaPlanDBAccessor(this, dbConnectionString);
            settings = MediaPlannerComponentSettings.Load(dataAccessor, settingsNode);
            UserId = userId;
            currentUser = dataAccessor.GetUser(userId);
            CreateReportsIfNotExists();
            UpdateAttributes();
            CreateReportForms();
            Control parent = Control.FromHandle(parentWindow);
            if (parent != null)
                parent.Controls.Add(this);
            DataAccessor = dataAccessor;
            if (UserChanged != null)
                UserChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The resource tables follow the language where a table for it exists.
        /// </summary>
        private static void SetLanguage(int langId)
        {
            try
            {
                CultureInfo culture = CultureInfo.GetCultureInfo(langId);
                if (Resources.ResourceManager.GetResourceSet(culture, true, false) != null)
                    Resources.Culture = culture;
            }
            catch (ArgumentException)
            {
            }
        }

        public string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void SetSettingsNode(IDSSettingsNode node)
        {
            settingsNode = node;
            if (dataAccessor != null)
                settings = MediaPlannerComponentSettings.Load(dataAccessor, node);
        }

        /// <summary>
        /// The control may go when every open editor closes, keeping its data.
        /// </summary>
        public bool CanDestroy(IntPtr parentWindow)
        {
            foreach (IEditForm form in new ArrayList(openedMediaPlanForms.Values))
            {
                if (!form.Close(true))
                    return false;
            }
            return true;
        }

        public bool Destroy(IntPtr parentWindow)
        {
            foreach (IEditForm form in new ArrayList(openedMediaPlanForms.Values))
                form.Close(false);
            openedMediaPlanForms.Clear();
            if (dataAccessor != null)
                dataAccessor.Dispose();
            Dispose();
            return true;
        }

        public User GetCurrentUser()
        {
            return currentUser;
        }

        public void SendMessage(PluginMessageType type, string text)
        {
            callbackTable.SendMessage(type, text);
        }

        /// <summary>
        /// Tells the user when the right is missing.
        /// </summary>
        internal bool CheckPermission(Permissions permission)
        {
            return CheckPermission(permission, false);
        }

        internal bool CheckPermission(Permissions permission, bool silent)
        {
            bool allowed = false;
            foreach (UserGroup group in currentUser.Groups)
            {
                allowed |= group.IsChiefManagersGroup()
                    || group.IsSaleManagersGroup() && Array.IndexOf(SalesManagerPermissions, permission) >= 0
                    || group.IsTrafficManagersGroup() && Array.IndexOf(TrafficManagerPermissions, permission) >= 0;
            }
            if (!allowed && !silent)
                MessageBox.Show(Resources.Str_NoPermission, Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return allowed;
        }
    }
}
