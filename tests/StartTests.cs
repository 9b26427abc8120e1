/*
 * Starts the media planner plug-in the way a host does and checks what the running control
 * exposes. The first test goes through MediaPlannerInterface on a real Form handle, and the other
 * two build the control with TestEnvironment.CreateControl, which sets an in-memory settings node
 * before Initialize. Results depend on the test database rows for the fixed chief, sales and
 * traffic user ids, such as the "sales" login.
 */
using System;
using System.IO;
using MediaPlanner.Utilities;
using storm.controls;
using System.Windows.Forms;
using Xunit;

namespace MediaPlanner.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostStartsThePlugInAsTheDemoUser()
        {
            var host = new Form();
            // Typed as the interface so that every call below goes through the contract a host
            // sees, not through the component's own members.
            MediaPlannerInterface plugin = new MediaPlannerComponent();
            var callback = new RecordingCallback();
            // The settings node is set before Initialize, in the same order CreateControl uses.
            plugin.SetSettingsNode(new MemorySettingsNode());
            plugin.Initialize(host.Handle, TestEnvironment.ConnectionString, TestEnvironment.SalesUserId, 0, callback);
            plugin.SetWindowPosition(0, 0, 640, 480);

            // Initialize must have placed exactly one child on the host form, and that child must
            // be a MediaPlannerControl.
            var control = Assert.IsType<MediaPlannerControl>(Assert.Single(host.Controls));
            Assert.Equal(new System.Drawing.Size(640, 480), control.Size);
            Assert.Equal("sales", control.GetCurrentUser().Login);
            Assert.NotNull(control.Settings);
            Assert.False(string.IsNullOrEmpty(plugin.GetVersion()));
            // CanDestroy is asked before Destroy, and a successful Destroy leaves the control
            // disposed.
            Assert.True(plugin.CanDestroy(host.Handle));
            Assert.True(plugin.Destroy(host.Handle));
            Assert.True(control.IsDisposed);
        }

        [Fact]
        public void LogbookWritesTheEnabledActionsOnly()
        {
            var control = TestEnvironment.CreateControl(TestEnvironment.SalesUserId);
            // The "N" format gives a GUID with no hyphens, so each run gets its own empty folder
            // and GetFiles sees only this test's output.
            string folder = Path.Combine(Path.GetTempPath(), "mp-logbook-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            control.Settings.LogbookEnableCheck = true;
            control.Settings.LogbookPath = folder;
            control.Settings.LogbookActions = new ImmutableList<LogbookAction>(new[] {
                new LogbookAction(Actions.CreateBill, true), new LogbookAction(Actions.DeleteBill, false) });
            // "5" is the media plan id that appears as "Mp:5" in the line.
            control.WriteLog("5", "", "bill 7", Actions.CreateBill);
            control.WriteLog("5", "bill 7", "", Actions.DeleteBill);
            // Both Single calls must pass: one file with one line, so the disabled DeleteBill call
            // wrote nothing.
            string line = Assert.Single(File.ReadAllLines(Assert.Single(Directory.GetFiles(folder))));
            // The user name comes from the control's current user, not from the WriteLog
            // arguments.
            Assert.Contains("UserName: sales , Mp:5, PrevState: , AfterState: bill 7;", line);
        }

        [Fact]
        public void RightsFollowTheUsersPredefinedGroups()
        {
            var sales = TestEnvironment.CreateControl(TestEnvironment.SalesUserId);
            Assert.True(sales.CheckPermission(Permissions.ModifyVersion0OwnMediaPlan, true));
            Assert.False(sales.CheckPermission(Permissions.CloseDay, true));
            var traffic = TestEnvironment.CreateControl(TestEnvironment.TrafficUserId);
            Assert.True(traffic.CheckPermission(Permissions.CloseDay, true));
            Assert.False(traffic.CheckPermission(Permissions.EditOwnCovenantees, true));
            var chief = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId);
            Assert.True(chief.CheckPermission(Permissions.SetMediaPlanUser, true));
        }
    }
}
