using System;
using System.Collections.Generic;
using Dspot_Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The test database that tests/run makes fresh for the run, and the control initialised on it.
    /// </summary>
    public static class TestEnvironment
    {
        public const int ChiefUserId = 1;
        public const int SalesUserId = 2;
        public const int TrafficUserId = 3;

        public static string ConnectionString
        {
            get
            {
                return Environment.GetEnvironmentVariable("MEDIAPLANNER_TEST_DB")
                    ?? "Host=localhost;Port=5432;Database=mediaplanner_test;Username=mediaplanner;Password=mediaplanner";
            }
        }

        /// <summary>
        /// The real control initialised as the program does it, with a recording callback.
        /// </summary>
        public static MediaPlannerControl CreateControl(int userId = SalesUserId, RecordingCallback callback = null)
        {
            var control = new MediaPlannerControl();
            control.SetSettingsNode(new MemorySettingsNode());
            control.Initialize(IntPtr.Zero, ConnectionString, userId, 0, callback ?? new RecordingCallback());
            return control;
        }
    }

    /// <summary>
    /// A host callback that records what the plug-in asks of the host and answers as the test sets it.
    /// </summary>
    public class RecordingCallback : ISolrovanCallbackInterface
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<int> Played = new List<int>();
        public int[] TrailersToPick;
        public int EditResult;

        public void SendMessage(PluginMessageType type, string message)
        {
            Messages.Add(type + ": " + message);
        }

        public void PlayTrailer(int parentWindow, int trailerId)
        {
            Played.Add(trailerId);
        }

        public object GetTrailers(int parentWindow)
        {
            return TrailersToPick;
        }

        public int EditTrailer(int parentWindow, int trailerId)
        {
            return EditResult;
        }
    }

    public class MemorySettingsNode : IDSSettingsNode
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public object GetValue(string path)
        {
            object value;
            return Values.TryGetValue(path, out value) ? value : null;
        }

        public void SetValue(string path, object value)
        {
            Values[path] = value;
        }
    }
}
