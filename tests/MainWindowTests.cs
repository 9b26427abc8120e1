/*
 * Drives the main window through reflection: private handlers are found by name and parameter
 * count and called with a null sender, and designer fields are read by name. Each test makes
 * covenantees and plans with unique names through the control's data accessor, selects them as a
 * row click would, runs one job and checks the database or the grid. Any call that opens a modal
 * dialog or a message box must run inside WithDialogs, because the call blocks until the dialog
 * closes and only the timer can answer it. Controls opened for other users are kept in hosts and
 * disposed with leftover editor forms at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MediaPlanner.DataAccess;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using storm.controls;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The main window's jobs through the real control in a form on the test database: each test
    /// calls the handler that the job's button or key calls; modal dialogs and message boxes are
    /// answered by a timer.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Covers private and public instance members, so the tests can reach handlers and
        /// designer-generated fields.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// Every control made by Open shares this callback; tests set TrailersToPick and EditResult
        /// on it and read Played back.
        /// </summary>
        readonly RecordingCallback callback = new RecordingCallback();
        readonly List<Form> hosts = new List<Form>();
        MediaPlannerControl control;
        MediaPlanDBAccessor db;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own chief-user control
        /// and accessor.
        /// </summary>
        public MainWindowTests()
        {
            control = Open(TestEnvironment.ChiefUserId);
            db = control.DataAccessor;
        }

        public void Dispose()
        {
            // ToList takes a snapshot first, because disposing forms changes Application.OpenForms
            // while it is being walked.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is MediaPlanForm || f is CovenanteeForm).ToList())
                form.Dispose();
            foreach (Form host in hosts)
                host.Dispose();
        }

        MediaPlannerControl Open(int userId)
        {
            // The control is docked into its own visible host form, the way the application hosts
            // it.
            var c = TestEnvironment.CreateControl(userId, callback);
            var host = new Form { Width = 1000, Height = 700 };
            c.Dock = DockStyle.Fill;
            host.Controls.Add(c);
            host.Show();
            hosts.Add(host);
            return c;
        }

        static string Unique(string name)
        {
            // Eight hex characters of a GUID keep names apart between tests and runs that share
            // the database.
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static T F<T>(object o, string name)
        {
            // A wrong name makes GetField return null, and the test then fails with a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        static object Call(object o, string method, params object[] args)
        {
            // Overloads are matched only by name and parameter count; for example, Call(control,
            // "ShowCovenanteeForm", cov) takes the first one-parameter method of that name.
            return o.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        void Handler(string name)
        {
            // Button handlers take (sender, EventArgs); the sender is passed as null.
            Call(control, name, null, EventArgs.Empty);
        }

        void Key(string grid, Keys key)
        {
            // The handler name is built from the grid name, so "mediaplansGrid" calls
            // mediaplansGrid_KeyDown.
            Call(control, grid + "_KeyDown", null, new KeyEventArgs(key));
        }

        static T Get<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls and takes the first match; a missing name throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs body while a timer answers the modal forms it opens, in turn: each step waits until
        /// a form of its type name (MessageBoxForm for a message box) is the last one shown. A
        /// message box that comes after the steps are done is closed and fails the test.
        /// </summary>
        static void WithDialogs(Action body, params KeyValuePair<string, Action<Form>>[] steps)
        {
            // Steps are taken strictly in order; a later step cannot answer before the earlier
            // ones.
            var queue = new Queue<KeyValuePair<string, Action<Form>>>(steps);
            int unexpected = 0;
            Form answered = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The last visible modal form in OpenForms is treated as the dialog on top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                // When the top form's type does not match the next step, nothing happens and the
                // next tick tries again.
                if (queue.Count > 0 && top != null && top.GetType().Name == queue.Peek().Key)
                {
                    Action<Form> step = queue.Dequeue().Value;
                    // The form is remembered so that, once the queue is empty, it is not counted
                    // as unexpected in the ticks before the step closes it.
                    answered = top;
                    // The step is posted instead of run inside the tick, so a step that shows
                    // another dialog does not hold the tick handler open.
                    top.BeginInvoke((MethodInvoker)delegate { step(top); });
                }
                else if (queue.Count == 0 && top != null && top != answered && top.GetType().Name == "MessageBoxForm")
                {
                    unexpected++;
                    // Setting DialogResult closes the stray modal box, so the body can return and
                    // the assertions below can report it.
                    top.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            // The body runs on the UI thread; the modal loops it enters keep pumping messages,
            // which is what lets the timer tick.
            try { body(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Steps left over mean that an expected dialog never appeared.
            Assert.Empty(queue);
            Assert.Equal(0, unexpected);
        }

        static KeyValuePair<string, Action<Form>> On<T>(Action<Form> action)
        {
            // Only the simple type name is compared, so a same-named type in another namespace
            // would match too.
            return new KeyValuePair<string, Action<Form>>(typeof(T).Name, action);
        }

        static KeyValuePair<string, Action<Form>> Answer(DialogResult result)
        {
            // Setting DialogResult on a modal form closes it with that result.
            return new KeyValuePair<string, Action<Form>>("MessageBoxForm", f => f.DialogResult = result);
        }

        /// <summary>
        /// Calls a form's button handler, then lets the message loop close the form.
        /// </summary>
        static void Click(Form form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
            // Pending messages are processed so a form that has set its result or called Close is
            // really gone before the test goes on.
            Application.DoEvents();
        }

        Covenantee NewCovenantee(int managerId = TestEnvironment.SalesUserId)
        {
            // The covenantee is read back by the id AddCovenantee returns, and a payer
            // organization named after it is added.
            var c = new Covenantee { Name = Unique("Cov"), Contacts = "", ResponsibleManager = db.GetUser(managerId) };
            c = db.GetCovenantee(db.AddCovenantee(c));
            db.AddOrganization(new Organization { Name = "Payer of " + c.Name, Covenantee = c });
            return c;
        }

        MediaPlan NewPlan(Covenantee covenantee, int userId = TestEnvironment.SalesUserId)
        {
            // Schedule 1, tariff scale 1 and the given user must exist in the test database; the
            // plan starts as Agreed with a cost of 500.
            var plan = new MediaPlan(db) {
                Name = Unique("Plan"), Covenantee = covenantee, Schedule = db.GetSchedule(1), TariffScale = db.GetTariffScale(1),
                User = db.GetUser(userId), BeginDate = new DateTime(2026, 3, 2), EndDate = new DateTime(2026, 3, 8),
                Status = MediaPlanStatus.Agreed, Cost = 500,
            };
            // The plan is read back so the caller gets the stored object with its id.
            return db.GetMediaPlan(db.AddMediaPlan(plan));
        }

        /// <summary>
        /// Makes the covenantee current in the main window, as a click on its row does.
        /// </summary>
        void Select(Covenantee covenantee)
        {
            // The grid is refreshed first so covenantees added after start-up are in the binding
            // source.
            control.GetType().GetMethod("UpdateCovenanteeGrid", Any).Invoke(control, null);
            var source = F<BindingSource>(control, "covenanteesBindingSource");
            // First throws if the covenantee is not listed, which fails the test at this point.
            int index = Enumerable.Range(0, source.Count).First(i => (int)((DataRowView)source[i])["id"] == covenantee.Id);
            // Both the binding position and the grid selection are set, as a real click would do.
            source.Position = index;
            F<DataGridViewEx>(control, "covenanteesGrid").SelectRow(index);
        }

        List<int> PlanIds()
        {
            var source = F<BindingSource>(control, "mediaPlansBindingSource");
            // The ids come in binding-source order, which is the order of the plan rows for the
            // current covenantee.
            return Enumerable.Range(0, source.Count).Select(i => (int)((DataRowView)source[i])["id"]).ToList();
        }

        void SelectPlan(MediaPlan plan)
        {
            // IndexOf gives -1 when the plan is not listed in the current source.
            int index = PlanIds().IndexOf(plan.Id);
            F<BindingSource>(control, "mediaPlansBindingSource").Position = index;
            F<DataGridViewEx>(control, "mediaplansGrid").SelectRow(index);
        }

        static void SelectRow(DataGridView grid, Func<DataGridViewRow, bool> which)
        {
            // The selection is cleared first so that exactly one row, the first match, ends up
            // selected.
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().First(which).Selected = true;
        }

        [Fact]
        public void CovenanteesAreAddedChangedAndRemoved()
        {
            Handler("addCovenanteeToolStripButton_Click");
            // The editor is non-modal and is tracked in covenanteeFormsDictionary; Single also
            // checks that just one is open.
            var form = F<Hashtable>(control, "covenanteeFormsDictionary").Values.Cast<CovenanteeForm>().Single();
            // OK with the name still empty must leave the form open.
            Click(form, "okButton_Click");
            Assert.True(form.Visible, "an empty name is refused");
            string name = Unique("Acme");
            Get<TextBox>(form, "nameTextBox").Text = name;
            Click(form, "okButton_Click");
            // The unique name makes it possible to find exactly the covenantee this test added.
            Covenantee added = db.GetCovenantees().Single(c => c.Name == name);

            Select(added);
            Handler("changeCovenanteeToolStripButton_Click");
            form = F<Hashtable>(control, "covenanteeFormsDictionary").Values.Cast<CovenanteeForm>().Single();
            Get<TextBox>(form, "nameTextBox").Text = name + " Co";
            Click(form, "okButton_Click");
            Assert.Equal(name + " Co", db.GetCovenantee(added.Id).Name);

            Select(added);
            // Removal asks for confirmation, and only Yes lets it go ahead.
            WithDialogs(() => Handler("removeCovenanteeToolStripButton_Click"), Answer(DialogResult.Yes));
            Assert.DoesNotContain(db.GetCovenantees(), c => c.Id == added.Id);
        }

        [Fact]
        public void CovenanteeFormIsReadOnlyByRights()
        {
            Covenantee sales = NewCovenantee(TestEnvironment.SalesUserId);
            // Opens the form for the given control and user, reads its readOnly field, and closes
            // it so the next call starts fresh; it returns null when no form opened.
            Func<MediaPlannerControl, Covenantee, bool?> show = (c, cov) => {
                Call(c, "ShowCovenanteeForm", cov);
                var form = F<Hashtable>(c, "covenanteeFormsDictionary")[cov] as CovenanteeForm;
                bool? readOnly = form == null ? (bool?)null : F<bool>(form, "readOnly");
                if (form != null)
                    form.Close();
                return readOnly;
            };
            Assert.False(show(control, sales));
            // A warning comes only where nothing opens.
            bool? own = null;
            // The sales user opening their own covenantee gets an editable form and no message.
            WithDialogs(() => own = show(Open(TestEnvironment.SalesUserId), sales));
            Assert.False(own);
            bool? traffic = null;
            // The traffic user gets a read-only form with no message.
            WithDialogs(() => traffic = show(Open(TestEnvironment.TrafficUserId), sales));
            Assert.True(traffic);
            // The value starts at false so that Null below proves the call ran and refused; a
            // sales user is warned away from the chief's covenantee.
            bool? others = false;
            WithDialogs(() => others = show(Open(TestEnvironment.SalesUserId), NewCovenantee(TestEnvironment.ChiefUserId)),
                Answer(DialogResult.OK));
            Assert.Null(others);
        }

        [Fact]
        public void MediaPlanFormIsReadOnlyByRights()
        {
            // A plan a case: an editor keeps its plan locked for others.
            Covenantee covenantee = NewCovenantee();
            // The plan is read through the given control's own accessor, and the title must carry
            // the read-only mark exactly when viewonlyFlag is set.
            Func<MediaPlannerControl, MediaPlan, bool?> make = (c, plan) => {
                var form = (MediaPlanForm)Call(c, "MakeMediaPlanForm", c.DataAccessor.GetMediaPlan(plan.Id));
                bool? readOnly = form == null ? (bool?)null : F<bool>(form, "viewonlyFlag");
                if (form != null)
                {
                    Assert.Equal(readOnly.Value, form.Text.EndsWith(Properties.Resources.Str_ReadOnlyMark));
                    form.Dispose();
                }
                return readOnly;
            };
            MediaPlannerControl sales = Open(TestEnvironment.SalesUserId), traffic = Open(TestEnvironment.TrafficUserId);
            Assert.False(make(control, NewPlan(covenantee)));
            Assert.False(make(sales, NewPlan(covenantee)));
            bool? result = null;
            WithDialogs(() => result = make(traffic, NewPlan(covenantee)));
            Assert.True(result);
            // The value is reset to false so that the Null assertion shows the refusal really
            // happened.
            result = false;
            WithDialogs(() => result = make(sales, NewPlan(covenantee, TestEnvironment.ChiefUserId)), Answer(DialogResult.OK));
            Assert.Null(result);
            // An unsaved plan of the chief's covenantee is refused to the sales user as well: a
            // message box and no form.
            var fresh = new MediaPlan(sales.DataAccessor) { Covenantee = NewCovenantee(TestEnvironment.ChiefUserId) };
            object made = false;
            WithDialogs(() => made = Call(sales, "MakeMediaPlanForm", fresh), Answer(DialogResult.OK));
            Assert.Null(made);
            // A new plan of a covenantee with no manager is another's plan.
            var unmanaged = (MediaPlanForm)Call(control, "MakeMediaPlanForm", new MediaPlan(db) { Covenantee = new Covenantee { Name = Unique("Cov") } });
            Assert.False(F<bool>(unmanaged, "viewonlyFlag"));
            unmanaged.Dispose();
        }

        [Fact]
        public void TheStateTimerReleasesExpiredReservations()
        {
            Covenantee covenantee = NewCovenantee();
            // Three reserved plans: one whose reservation never started (term 24), and two started
            // a day ago with term 1, one of them with a previous status to fall back to.
            MediaPlan unstarted = NewPlan(covenantee), noPrevious = NewPlan(covenantee), expired = NewPlan(covenantee);
            unstarted.ReservTerm = 24;
            noPrevious.ReservTerm = expired.ReservTerm = 1;
            noPrevious.ReservDateFrom = expired.ReservDateFrom = DateTime.Now.AddDays(-1);
            expired.PrevStatus = MediaPlanStatus.Agreed;
            foreach (MediaPlan plan in new[] { unstarted, noPrevious, expired })
            {
                plan.Status = MediaPlanStatus.Reserved;
                db.UpdateMediaPlan(plan);
            }
            // The tick handler runs once, directly, with no timer involved.
            Handler("UpdateMediaplanStates_TimerTick");
            // The cache is cleared so the reads below come from the database and not from objects
            // held in memory.
            db.ClearMediaPlanCache();
            // The expected results are: the unstarted plan keeps its term; the one without a
            // previous status stays Reserved with its start cleared; the expired one returns to
            // Agreed with PrevStatus cleared.
            Assert.Equal(24, db.GetMediaPlan(unstarted.Id).ReservTerm);
            MediaPlan read = db.GetMediaPlan(noPrevious.Id);
            Assert.Equal(MediaPlanStatus.Reserved, read.Status);
            Assert.Null(read.ReservDateFrom);
            read = db.GetMediaPlan(expired.Id);
            Assert.Equal(MediaPlanStatus.Agreed, read.Status);
            Assert.Null(read.PrevStatus);
        }

        [Fact]
        public void MediaPlanListShowsMoneyAndItsFiltersClear()
        {
            Covenantee covenantee = NewCovenantee();
            MediaPlan plan = NewPlan(covenantee);
            // A second plan gives the name filter a row to hide.
            NewPlan(covenantee);
            // An account of 500 with one payment of 120 should show a balance of 500 - 120 = 380.
            int account = db.AddAccount(new Account { Covenantee = covenantee, Mediaplan = plan, Number = Unique("A"), Price = 500 });
            db.AddPayment(new Payment { Account = db.GetAccount(account), PaymentDate = DateTime.Today, Price = 120, OrderNumber = "" });
            Select(covenantee);
            var grid = F<DataGridViewEx>(control, "mediaplansGrid");
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Cells["mediaPlanIdColumn"].Value == plan.Id);
            Assert.Equal(Utils.MediaPlanStatusToString(MediaPlanStatus.Agreed), row.Cells["mediaPlanStatusColumn"].Value);
            Assert.Equal(db.GetAccount(account).Number, row.Cells["mediaPlanBillsColumn"].Value);
            Assert.Equal(120m, row.Cells["mediaPlanPaymentsColumn"].Value);
            Assert.Equal(380m, row.Cells["mediaPlanBalanceColumn"].Value);

            var column = (DataGridViewTextBoxColumnEx)grid.Columns["mediaplanNameColumn"];
            // Filtering on this plan's name leaves one of the two rows visible.
            Call(column.HeaderCell, "SetFilter", plan.Name);
            Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));
            var clear = F<ToolStripButton>(control, "clearFiltersBtn");
            Assert.True(clear.Visible);
            // Clearing removes the filter, hides the clear button again and shows both rows.
            clear.PerformClick();
            Assert.False(column.IsFilter);
            Assert.False(clear.Visible);
            Assert.Equal(2, grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));
        }

        [Fact]
        public void MediaPlansAnswerKeysAndAreOpenedCopiedMovedAndRemoved()
        {
            Covenantee covenantee = NewCovenantee(), other = NewCovenantee();
            MediaPlan plan = NewPlan(covenantee);
            // The plan gets one phonogram placed in one block, so it has one position to copy and
            // later delete.
            var ph = new Phonogram(control) { MediaPlan = plan, PlanNumber = 1, Type = TrailerShowType.DirectInclusion, CovenanteeID = covenantee.Id };
            ph.InnerPhonograms.Insert(0, new TextPhonogram { Text = "Buy now", Duration = 10 });
            db.UpdatePhonogram(ph);
            var block = new MediaPlanBlock { GridBlock = new GridBlock(2), MediaPlan = plan, User = plan.User, Date = new DateTime(2026, 3, 3, 9, 15, 0), PositionId = 1 };
            block.Phonograms.Add(new ReferenceSet<Phonogram>.ReferenceItem(ph, 0));
            db.UpdateMediaPlanBlock(block);
            Select(covenantee);
            var source = F<BindingSource>(control, "mediaPlansBindingSource");
            // Cancel on the copy confirmation copies nothing; Yes adds a second plan.
            WithDialogs(() => F<ToolStripButton>(control, "copyMediaplanButton").PerformClick(), Answer(DialogResult.Cancel));
            Assert.Single(PlanIds());
            WithDialogs(() => F<ToolStripButton>(control, "copyMediaplanButton").PerformClick(), Answer(DialogResult.Yes));
            Assert.Equal(2, PlanIds().Count);
            // Home and End move the binding position to the first and the last row.
            Key("mediaplansGrid", Keys.Home);
            Assert.Equal(0, source.Position);
            Key("mediaplansGrid", Keys.End);
            Assert.Equal(1, source.Position);

            SelectPlan(plan);
            // Enter opens the editor for the selected plan in openedMediaPlanForms; Close(false)
            // must take it out again.
            Key("mediaplansGrid", Keys.Enter);
            var opened = F<Hashtable>(control, "openedMediaPlanForms");
            var editor = (MediaPlanForm)opened.Values.Cast<object>().Single();
            Assert.Equal(plan.Id, editor.MediaPlan.Id);
            editor.Close(false);
            Assert.Empty(opened);
            // Insert opens an editor for a new, unsaved plan.
            Key("mediaplansGrid", Keys.Insert);
            Assert.True(((MediaPlanForm)opened.Values.Cast<object>().Single()).MediaPlan.IsNew());
            ((MediaPlanForm)opened.Values.Cast<object>().Single()).Close(false);

            SelectPlan(plan);
            // The plan moves to the other covenantee, so only the copy stays in this covenantee's
            // list.
            WithDialogs(() => F<ToolStripButton>(control, "moveMediaPlanButton").PerformClick(), On<MoveMediaPlanForm>(f => {
                var box = Get<ComboBox>(f, "covenanteeComboBox");
                box.SelectedItem = box.Items.Cast<Covenantee>().Single(c => c.Id == other.Id);
                Click(f, "okButton_Click");
            }));
            Assert.Equal(other.Id, db.ReloadMediaPlan(plan.Id).Covenantee.Id);
            Assert.Single(PlanIds());

            // The copy carries over the single position of the original block.
            MediaPlan copy = db.GetMediaPlan(PlanIds()[0]);
            Assert.Single(db.GetPositions(copy));
            SelectPlan(copy);
            // Deleting the copy also removes its positions and its phonograms.
            WithDialogs(() => Key("mediaplansGrid", Keys.Delete), Answer(DialogResult.Yes));
            Assert.Empty(PlanIds());
            Assert.Empty(db.GetPositions(copy));
            Assert.DoesNotContain(db.GetPhonograms(covenantee.Id), p => p.MediaPlan.Id == copy.Id);
        }

        [Fact]
        public void PhonogramsOfEachKindAreAddedFilteredEditedAndPlayed()
        {
            Covenantee covenantee = NewCovenantee();
            MediaPlan plan = NewPlan(covenantee);
            Select(covenantee);
            SelectPlan(plan);
            // The first menu item takes trailer 3 from the callback and makes a spot phonogram
            // that refers to it.
            callback.TrailersToPick = new[] { 3 };
            Handler("addTrailerMenuItem1_Click");
            WithDialogs(() => Handler("addTrailerMenuItem2_Click"), On<PhonogramTextInputForm>(f => {
                Get<TextBox>(f, "textTextBox").Text = "Live read";
                Click(f, "okButton_Click");
            }));
            // The third kind is built in PhonogramForm2 by adding a text item through the text
            // dialog and then pressing OK.
            WithDialogs(() => Handler("addTrailerMenuItem3_Click"),
                On<PhonogramForm2>(f => Click(f, "addTextButton_Click")),
                On<PhonogramTextInputForm>(f => { Get<TextBox>(f, "textTextBox").Text = "Sponsored by"; Click(f, "okButton_Click"); }),
                On<PhonogramForm2>(f => Click(f, "okButton_Click")));
            var grid = F<DataGridViewEx>(control, "trailersGrid");
            Assert.Equal(3, grid.Rows.Count);
            Handler("unselectMediaplanBtn_Click");
            Assert.Equal(1, grid.Rows.Count);

            SelectRow(grid, r => true);
            var phonogram = (Phonogram)grid.SelectedRows[0].DataBoundItem;
            var spot = (ExternalPhonogram)phonogram.InnerPhonograms.Items.Single();
            // With an existing temporary file, playing records trailer 3 once; after the file is
            // deleted, a second play shows a message box and records nothing.
            string file = Path.GetTempFileName();
            spot.FileName = file;
            Handler("playTrailerBtn_Click");
            File.Delete(file);
            Assert.Equal(new[] { 3 }, callback.Played);
            WithDialogs(() => Handler("playTrailerBtn_Click"), Answer(DialogResult.OK));
            Assert.Single(callback.Played);
            // With EditResult set to 1, editing replaces the spot item with a new object.
            callback.EditResult = 1;
            Handler("editTrailerBtn_Click");
            Assert.NotSame(spot, phonogram.InnerPhonograms.Items.Single());
        }

        [Fact]
        public void DeletingAPhonogramRenumbersTheLaterOnes()
        {
            Covenantee covenantee = NewCovenantee();
            // Numbers start above the current maximum, so first, first+1 and first+2 are free;
            // deleting first moves T1 down to first and T2 down to first+1.
            short first = (short)(db.GetMaxPlanNumber() + 1);
            for (int i = 0; i < 3; i++)
            {
                var phonogram = new Phonogram(control) { CovenanteeID = covenantee.Id, Type = TrailerShowType.DirectInclusion, PlanNumber = (short)(first + i) };
                phonogram.InnerPhonograms.Add(new ReferenceSet<IPhonogramItem>.ReferenceItem(new TextPhonogram { Text = "T" + i, Duration = 10 }, 1));
                db.UpdatePhonogram(phonogram);
            }
            Select(covenantee);
            var grid = F<DataGridViewEx>(control, "trailersGrid");
            SelectRow(grid, r => ((Phonogram)r.DataBoundItem).PlanNumber == first);
            WithDialogs(() => Key("trailersGrid", Keys.Delete), Answer(DialogResult.Yes));
            Assert.Equal(new[] { "T1 " + first, "T2 " + (first + 1) },
                db.GetPhonograms(covenantee.Id).OrderBy(p => p.PlanNumber).Select(p => p.Text + " " + p.PlanNumber));
            // The last row deleted: the shorter list is bound and a row of it is selected.
            grid.SelectRow(1);
            // Deleting the selected last row must leave one row bound and selected.
            WithDialogs(() => Key("trailersGrid", Keys.Delete), Answer(DialogResult.Yes));
            Assert.Equal(1, grid.Rows.Count);
            Assert.Single(grid.SelectedRows);
        }

        [Fact]
        public void AccountsAreAddedChangedRemovedAndReported()
        {
            Covenantee covenantee = NewCovenantee();
            MediaPlan plan = NewPlan(covenantee);
            Select(covenantee);
            string number = Unique("A");
            // BillForm creates the account; pressing Enter on its row opens the same form to edit
            // it.
            WithDialogs(() => Handler("addAccountStrBtn_Click"), On<BillForm>(f => {
                Get<TextBox>(f, "billNumberTextBox").Text = number;
                Click(f, "createButton_Click");
            }));
            var grid = F<DataGridViewEx>(control, "accountsGrid");
            SelectRow(grid, r => (string)r.Cells["accountNumberColumn"].Value == number);
            WithDialogs(() => Key("accountsGrid", Keys.Enter), On<BillForm>(f => {
                Get<TextBox>(f, "billNumberTextBox").Text = number + "b";
                Click(f, "createButton_Click");
            }));
            Account account = db.GetAccounts(plan).Single();
            Assert.Equal(number + "b", account.Number);

            string log = Path.Combine(Path.GetTempPath(), "report-test-" + Guid.NewGuid() + ".log");
            // The report run writes to the log this variable names; the test polls 100 times at 50
            // ms, about five seconds, because the line may appear after the click returns.
            Environment.SetEnvironmentVariable("MEDIAPLANNER_REPORT_LOG", log);
            SelectRow(grid, r => (int)r.Cells["accountIdColumn"].Value == account.Id);
            WithDialogs(() => F<ToolStripButton>(control, "ReporttoolStripButton").PerformClick(),
                On<Reports.RequestOnAccountReportForm>(f => Get<Button>(f, "okButton").PerformClick()));
            for (int i = 0; i < 100 && !File.Exists(log); i++)
                System.Threading.Thread.Sleep(50);
            Assert.Contains("RequestOnAccount", File.ReadAllLines(log).Last());

            // An account that has a payment is not removed: only a message box comes up. Once the
            // payment is deleted, a confirmed delete removes the account.
            db.AddPayment(new Payment { Account = account, PaymentDate = DateTime.Today, Price = 10, OrderNumber = "" });
            SelectRow(grid, r => (int)r.Cells["accountIdColumn"].Value == account.Id);
            WithDialogs(() => Key("accountsGrid", Keys.Delete), Answer(DialogResult.OK));
            Assert.Single(db.GetAccounts(plan));
            db.DeletePayment(db.GetPayments(account).Single());
            WithDialogs(() => Key("accountsGrid", Keys.Delete), Answer(DialogResult.Yes));
            Assert.Empty(db.GetAccounts(plan));
        }

        [Fact]
        public void PaymentsAreAddedChangedRemovedAndFilteredByAccount()
        {
            Covenantee covenantee = NewCovenantee();
            MediaPlan plan = NewPlan(covenantee);
            Account first = db.GetAccount(db.AddAccount(new Account { Covenantee = covenantee, Mediaplan = plan, Number = Unique("A") }));
            Account second = db.GetAccount(db.AddAccount(new Account { Covenantee = covenantee, Mediaplan = plan, Number = Unique("B") }));
            // The payment on the second account makes two rows before filtering; the filter then
            // keeps only the first account's payment.
            db.AddPayment(new Payment { Account = second, PaymentDate = DateTime.Today, Price = 5, OrderNumber = "" });
            Select(covenantee);
            WithDialogs(() => Handler("addPaymentBtn_Click"), On<PaymentForm>(f => {
                var box = Get<ComboBox>(f, "accountComboBox");
                box.SelectedItem = box.Items.Cast<Account>().Single(a => a.Id == first.Id);
                Get<TextBox>(f, "priceTextBox").Text = "100";
                Click(f, "okButton_Click");
            }));
            Assert.Equal(100m, db.GetPayments(first).Single().Price);
            var grid = F<DataGridViewEx>(control, "paymentGrid");
            Assert.Equal(2, grid.Rows.Count);

            SelectRow(F<DataGridViewEx>(control, "accountsGrid"), r => (int)r.Cells["accountIdColumn"].Value == first.Id);
            Handler("filterBtn_Click");
            Assert.Equal(1, grid.Rows.Count);
            SelectRow(grid, r => true);
            WithDialogs(() => Key("paymentGrid", Keys.Enter), On<PaymentForm>(f => {
                Get<TextBox>(f, "priceTextBox").Text = "150";
                Click(f, "okButton_Click");
            }));
            Assert.Equal(150m, db.GetPayments(first).Single().Price);
            SelectRow(grid, r => true);
            WithDialogs(() => Key("paymentGrid", Keys.Delete), Answer(DialogResult.Yes));
            Assert.Empty(db.GetPayments(first));
        }

        [Fact]
        public void ServiceAndReportMenusOpenTheirForms()
        {
            var menu = F<ToolStripMenuItem>(control, "reportsToolStripMenuItem");
            // Each menu item's Tag is a ReportTemplate; the air certificate and media plan reports
            // must not be offered here.
            Assert.DoesNotContain(menu.DropDownItems.Cast<ToolStripItem>(),
                i => ((ReportTemplate)i.Tag).ReportType == ReportTypes.AirCertificate || ((ReportTemplate)i.Tag).ReportType == ReportTypes.MediaPlan);
            // The balance lists a covenantee added after start-up; a click in the schedule grid viewer selects a cell.
            Covenantee added = NewCovenantee();
            // The flags are set inside the dialog steps and checked once WithDialogs returns.
            bool listed = false, selected = false;
            WithDialogs(() => menu.DropDownItems.Cast<ToolStripItem>().First(i => ((ReportTemplate)i.Tag).ReportType == ReportTypes.CovenanteeBalance).PerformClick(),
                On<Reports.CovenanteeBalanceReportForm>(f => {
                    listed = Get<ComboBox>(f, "covenanteesComboBox").Items.Cast<Covenantee>().Any(c => c.Id == added.Id);
                    f.DialogResult = DialogResult.Cancel;
                }));
            Assert.True(listed);
            WithDialogs(() => Handler("viewingGridsToolStripMenuItem_Click"), On<ScheduleMediaPlanForm>(f => {
                var grid = F<storm.controls.planningGrid.PlanningGrid>(f, "planningGrid");
                var middle = new System.Drawing.Point(grid.Width / 2, grid.Height / 2);
                // A left button press at the grid's centre, sent through OnMouseDown, must make
                // the cell under that point the active one.
                Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, middle.X, middle.Y, 0));
                selected = grid.ActiveCell == grid.GetCellAt(middle) && grid.ActiveCell != storm.controls.planningGrid.CellLocation.Empty;
                f.Close();
            }));
            Assert.True(selected);
            WithDialogs(() => Handler("releaseControlMenuItem_Click"), On<ReleasedForm>(f => f.Close()));
            WithDialogs(() => Handler("closeDayToolStripMenuItem_Click"), On<CloseDayForm>(f => f.Close()));

            // With a new-plan editor open, closing the day shows a message box instead of
            // CloseDayForm; a sales user gets a message box for viewing grids.
            Select(NewCovenantee());
            Handler("addMediaPlanToolStripButton_Click");
            WithDialogs(() => Handler("closeDayToolStripMenuItem_Click"), Answer(DialogResult.OK));
            WithDialogs(() => Call(Open(TestEnvironment.SalesUserId), "viewingGridsToolStripMenuItem_Click", null, EventArgs.Empty), Answer(DialogResult.OK));
        }

        [Fact]
        public void DestroyIsRefusedWhileAnEditorCannotSave()
        {
            Covenantee covenantee = NewCovenantee();
            MediaPlan plan = NewPlan(covenantee);
            Select(covenantee);
            SelectPlan(plan);
            Handler("changeMediaPlanToolStripButton_Click");
            var editor = (MediaPlanForm)F<Hashtable>(control, "openedMediaPlanForms")[plan];
            string name = plan.Name + " saved";
            // An empty name leaves the editor unable to save, so CanDestroy refuses and the editor
            // stays open.
            Get<TextBox>(editor, "mediaplanNameTextBox").Text = "";
            Assert.False(control.CanDestroy(IntPtr.Zero));
            Assert.True(editor.Visible);
            // With a valid name, CanDestroy saves and closes the editor, and the new name is
            // stored.
            Get<TextBox>(editor, "mediaplanNameTextBox").Text = name;
            Assert.True(control.CanDestroy(IntPtr.Zero));
            Assert.Empty(F<Hashtable>(control, "openedMediaPlanForms"));
            Assert.Equal(name, db.ReloadMediaPlan(plan.Id).Name);
        }
    }
}
