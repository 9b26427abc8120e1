// Stand-in for the broadcasting host's plug-in interfaces: the callback table and the settings
// node that the host hands to a plug-in, and the host's message types. Only the members that the
// plug-in calls.
namespace Dspot_Plugin
{
    /// <summary>
    /// Kinds of message a plug-in sends to the host.
    /// </summary>
    public enum PluginMessageType
    {
        Information = 0,
        Warning = 1,
        Error = 2
    }

    /// <summary>
    /// What the host does for a plug-in. Window handles are the plug-in's windows, for the host's dialogs.
    /// </summary>
    public interface ISolrovanCallbackInterface
    {
        /// <summary>
        /// Shows or logs a message of the plug-in.
        /// </summary>
        void SendMessage(PluginMessageType type, string message);

        /// <summary>
        /// Plays the host's phonogram (trailer).
        /// </summary>
        void PlayTrailer(int parentWindow, int trailerId);

        /// <summary>
        /// Lets the user pick phonograms of the host; returns their ids as int[], or null when none was picked.
        /// </summary>
        object GetTrailers(int parentWindow);

        /// <summary>
        /// Lets the user edit a phonogram of the host; nonzero when the edit was accepted.
        /// </summary>
        int EditTrailer(int parentWindow, int trailerId);
    }

    /// <summary>
    /// The host's settings node: values kept by path.
    /// </summary>
    public interface IDSSettingsNode
    {
        /// <summary>
        /// The value kept at the path, or null.
        /// </summary>
        object GetValue(string path);

        /// <summary>
        /// Keeps the value at the path.
        /// </summary>
        void SetValue(string path, object value);
    }
}
