/*
 * Drives the media plan editor the way a user would, through MediaPlanForm's private fields and
 * handlers, which are reached by reflection (Field, Call, Click) on forms opened with Show and a
 * DoEvents pump. Effects are then read back through a newly created control, so the check sees the
 * store and not the session that made the change. Message boxes raised inside a handler are
 * answered by Answering, whose timer clicks their buttons while the modal loop runs. The rule
 * tests build a MediaGridView directly on the control's media grid. They end with RejectChanges,
 * so their unsaved spots do not stay on that grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MediaPlanner.Collections;
using MediaPlanner.DataAccess;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using storm.controls;
using storm.controls.planningGrid;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The media plan editor on the test database: each job through MediaPlanForm's own handlers,
    /// then the rules of MediaGridView and Tariffication that they rest on. Plans run over a week of
    /// the demo grid (City FM: weekday ads at :15 and :45 from 6 to 23, night ads at :30, weekend
    /// ads at :20 and :50; 2.50 a second by day, 1.00 at night; discounts 5 % and 10 %).
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// Column 0 of every view is this day, and column n is AddDays(n). Expected position dates
        /// are built from it by adding days and hours.
        /// </summary>
        static readonly DateTime Monday = new DateTime(2027, 3, 1);

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own control for the
        /// chief user and its own accessor.
        /// </summary>
        readonly MediaPlannerControl control;
        readonly MediaPlanDBAccessor db;

        public EditorTests()
        {
            control = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId);
            db = control.DataAccessor;
        }

        #region Helpers

        /// <summary>
        /// A stored plan of the demo covenantee on City FM for the week, with spots of the host's
        /// phonograms 1 (15 s) and 2 (20 s) as plan numbers 1 and 2.
        /// </summary>
        MediaPlan NewPlan()
        {
            // The name gets the first 8 hex digits of a new Guid, so plans made by repeated runs
            // on the same database stay apart by name.
            var plan = new MediaPlan(db)
            {
                Name = "Editor " + Guid.NewGuid().ToString("N").Substring(0, 8),
                Covenantee = db.GetCovenantee(1), Schedule = db.GetSchedule(1), TariffScale = db.GetTariffScale(1),
                User = db.GetUser(TestEnvironment.ChiefUserId), BeginDate = Monday, EndDate = Monday.AddDays(6)
            };
            // The plan must have its stored Id before the phonograms below point at it through
            // MediaPlan.
            plan.Id = db.AddMediaPlan(plan);
            // Plan number n wraps the host's external phonogram n, so plan numbers 1 and 2 map to
            // the 15 s and 20 s recordings.
            for (short number = 1; number <= 2; number++)
            {
                var phonogram = new Phonogram(control) { PlanNumber = number, Type = TrailerShowType.Show, MediaPlan = plan, CovenanteeID = 1 };
                phonogram.InnerPhonograms.Add(db.GetExternalPhonogram(number));
                db.UpdatePhonogram(phonogram);
            }
            // The caller gets the plan as read back after the phonograms were stored, not the
            // object built above. The rule tests rely on it through NumberPhonogramsMap.
            return db.GetMediaPlan(plan.Id);
        }

        static MediaPlanForm Open(MediaPlannerControl owner, MediaPlan plan, bool viewOnly = false)
        {
            // Show alone does not run the form's load work, so DoEvents pumps the queued messages
            // before the caller touches the form's fields.
            var form = new MediaPlanForm(owner, plan, viewOnly);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static T Field<T>(object form, string name)
        {
            // Only non-public instance fields of the runtime type are searched. A wrong name gives
            // a null FieldInfo and so a NullReferenceException, not a clear message.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static object Call(object form, string name, params object[] args)
        {
            // Public and non-public methods are both found, but overloads of one name would make
            // GetMethod ambiguous. An exception thrown by the handler reaches the test wrapped in
            // a TargetInvocationException.
            return form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(form, args);
        }

        static void Click(Form form, string handler)
        {
            // Fits the (object sender, EventArgs e) handler shape, with a null sender and empty
            // arguments.
            Call(form, handler, null, EventArgs.Empty);
        }

        static MediaGridView View(Form form)
        {
            return Field<MediaGridView>(form, "mediaGridView");
        }

        static PlanningGrid Grid(Form form)
        {
            return Field<PlanningGrid>(form, "planningGrid");
        }

        /// <summary>
        /// The row of the view whose blocks start at the time given.
        /// </summary>
        static int Row(MediaGridView view, string time)
        {
            // The headers are compared as exact text in a linear scan, so the time must be written
            // in the same format as the grid, for example "10:15".
            for (int row = 0; row < view.RowsCount; row++)
                if (view.GetRowHeader(row) == time)
                    return row;
            // A missing time fails here with the time as the message, rather than giving a row
            // index of -1 to the grid.
            throw new ArgumentException(time);
        }

        /// <summary>
        /// Chooses a phonogram in the editor's list by plan number.
        /// </summary>
        static void Choose(Form form, short planNumber)
        {
            var source = Field<BindingSource>(form, "trailersSource");
            // The editor takes the phonogram to place from the binding source's current item, so
            // moving Position is the same as picking it in the list.
            source.Position = source.List.Cast<Phonogram>().ToList().FindIndex(p => p.PlanNumber == planNumber);
        }

        static void PlaceAt(Form form, int row, int column)
        {
            // AddSpot takes its target from the grid state. When a test has also filled the
            // selection, it clears it before PlaceAt, as the first job does.
            Grid(form).ActiveCell = new CellLocation(row, column);
            Call(form, "AddSpot");
        }

        static string Text(Form form, string name)
        {
            return Field<TextBox>(form, name).Text;
        }

        /// <summary>
        /// Runs body while a timer presses the given buttons of the message boxes it shows, in order.
        /// </summary>
        static void Answering(Action body, params string[] buttons)
        {
            // The buttons are answered strictly in the order given, one per dialog that shows up.
            var queue = new Queue<string>(buttons);
            // A Windows Forms timer ticks on the UI thread, and it still ticks inside the modal
            // loop of a message box opened by body. Without it a confirmation would block the test
            // for good.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The last visible open form other than an editor is taken as the dialog now on
                // top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is MediaPlanForm));
                if (top == null || queue.Count == 0)
                    return;
                // Mnemonic ampersands are removed before comparing, so "&Yes" matches "Yes".
                Button button = AllControls(top).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == queue.Peek());
                // The queue only moves on when the expected button is there. A tick that finds
                // another form, or none, just waits for a later tick.
                if (button != null)
                {
                    queue.Dequeue();
                    button.PerformClick();
                }
            };
            timer.Start();
            // The timer is stopped and disposed even when body throws, so it cannot press buttons
            // during a later test.
            try { body(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Any answer left over means a dialog the test expected never appeared.
            Assert.Empty(queue);
        }

        static IEnumerable<Control> AllControls(Control parent)
        {
            // Depth-first and parent before children, so buttons nested in panels are found as
            // well.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                    yield return inner;
            }
        }

        List<Position> Stored(MediaPlan plan)
        {
            // A new control has no cached state from the session under test, so the positions come
            // from the store. Every version is returned, which lets the version assertions count
            // them.
            MediaPlannerControl fresh = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId);
            return fresh.DataAccessor.GetPositions(fresh.DataAccessor.GetMediaPlan(plan.Id));
        }

        #endregion

        #region Jobs

        [Fact]
        public void SpotsPlacedByClickAndInSelectionAreSavedAsPositionsAndReadBack()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm form = Open(control, plan);
            int row = Row(View(form), "10:15");
            Choose(form, 2);

            // Column 0 gets a spot through the grid's click action and not through AddSpot. This
            // covers the second way of placing a spot.
            Call(form, "planningGrid_PerformingClickAction", Grid(form),
                new ClickActionEventArgs(PlanningGridClickActions.AddTrailer, new CellLocation(row, 0)));
            // The range covers columns 2 and 3 of the row, so the next AddSpot places two spots.
            Grid(form).Selection.Add(new CellLocation(row, 2), new CellLocation(row, 3));
            Call(form, "AddSpot");
            // The second ads block of the hour keeps its place too.
            Grid(form).Selection.Clear();
            // The :45 block on column 4 gets the fourth spot.
            PlaceAt(form, Row(View(form), "10:45"), 4);
            Click(form, "okButton_Click");

            List<Position> stored = Stored(plan);
            // Dates are stored at the whole hour, with no block minute. The 10:15 spots and the
            // 10:45 spot on Friday are all stored as 10:00, and the block is recovered from the
            // block number on reading. So the four spots give days 0, 2, 3 and 4, each at hour 10.
            Assert.Equal(new[] { Monday.AddHours(10), Monday.AddDays(2).AddHours(10), Monday.AddDays(3).AddHours(10), Monday.AddDays(4).AddHours(10) },
                stored.Select(p => p.Date).OrderBy(d => d));
            Assert.All(stored, p => Assert.Equal(2, p.PlanNumber));
            Assert.All(stored, p => Assert.Equal(MediaPlanBlockVersion.VERSION_MANAGER, p.Version));

            // Read back into the grid of another session, in the block they were placed in.
            MediaPlannerControl other = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId);
            MediaPlanForm reopened = Open(other, other.DataAccessor.GetMediaPlan(plan.Id));
            MediaGridView view = View(reopened);
            Assert.Single(view.GetTrailerItems(view.GetBlock(2, Row(view, "10:15"))));
            // The empty column 1 shows that the clicked spot did not also land next to the
            // selection.
            Assert.Empty(view.GetTrailerItems(view.GetBlock(1, Row(view, "10:15"))));
            Assert.Single(view.GetTrailerItems(view.GetBlock(4, Row(view, "10:45"))));
            Assert.Empty(view.GetTrailerItems(view.GetBlock(4, Row(view, "10:15"))));
            // The count is 1 from the click, plus 2 from the selection, plus 1 at 10:45, which
            // makes 4.
            Assert.Equal("4", Text(reopened, "totalPhonogramsTextBox"));
            reopened.Close();
        }

        [Fact]
        public void ANewPlanIsStoredOnTheFirstScheduleWithItsLatestTariffScale()
        {
            // Only the covenantee is set. Schedule, tariff scale, user and name are left for the
            // form to fill in or demand.
            var plan = new MediaPlan(db) { Covenantee = db.GetCovenantee(1) };
            MediaPlanForm form = Open(control, plan);
            Click(form, "okButton_Click");
            // The refusal keeps the form open, and nothing is stored at this point.
            Assert.True(form.Visible, "a plan without a name is refused");

            string name = "New " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Field<TextBox>(form, "mediaplanNameTextBox").Text = name;
            Click(form, "okButton_Click");

            // plan.Id is read from the object handed to the form, so saving writes the new Id back
            // onto it.
            MediaPlan stored = TestEnvironment.CreateControl().DataAccessor.GetMediaPlan(plan.Id);
            Assert.Equal(name, stored.Name);
            Assert.Equal(1, stored.Schedule.Id);
            Assert.Equal(1, stored.TariffScale.Id);
            Assert.Equal(TestEnvironment.ChiefUserId, stored.User.Id);
        }

        [Fact]
        public void CostComesFromTheTariffScaleAndDiscountsWithBonusSpotsApart()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm form = Open(control, plan);
            Choose(form, 1);
            PlaceAt(form, Row(View(form), "10:15"), 0);
            // The cost timer's handler is called by hand, so the totals are recomputed at once
            // instead of on the next tick.
            Click(form, "costTimer_Tick");

            // 15 s at 2.50 a second, less 5 % and 10 %.
            Assert.Equal(37.50m.ToString("N2"), Text(form, "totalCostWithoutDiscoutsTextBox"));
            // The two discounts are added into 15 % and not applied one after the other. So 37.50
            // × 0.85 = 31.875 is shown as 31.88, while compounding would give 32.06.
            Assert.Equal(31.88m.ToString("N2"), Text(form, "costTextBox"));

            var discounts = (Tariffication.UsedDiscountsList)Field<DataGridView>(form, "discountsGrid").DataSource;
            // The discount list is bound to the grid, so the flag is changed on the bound item and
            // not through a cell.
            discounts.First(d => d.Name == "Volume discount").Enabled = false;
            // The change notice is raised by hand, since the flag was set on the item and the grid
            // raises no event for that.
            Call(form, "discountsGrid_CellValueChanged", null, new DataGridViewCellEventArgs(0, 0));
            Click(form, "costTimer_Tick");
            // Without the 5 % volume discount only 10 % is left, and 37.50 × 0.90 = 33.75.
            Assert.Equal(33.75m.ToString("N2"), Text(form, "costTextBox"));

            // A bonus spot at night (1.00 a second) costs nothing and is shown apart.
            Field<CheckBox>(form, "bonusCheckBox").Checked = true;
            // Phonogram 1 is still chosen, so this is another 15 s spot, placed in the night block
            // at Tuesday 02:30.
            PlaceAt(form, Row(View(form), "02:30"), 1);
            Click(form, "costTimer_Tick");
            Assert.Equal(33.75m.ToString("N2"), Text(form, "costTextBox"));
            Assert.Equal("1", Text(form, "bonusReleasesCountTextBox"));
            // The bonus cost is priced and discounted like a paid spot but kept out of the cost:
            // 15 × 1.00 × 0.90 = 13.50.
            Assert.Equal(13.50m.ToString("N2"), Text(form, "bonusReleasesCostTextBox"));

            Click(form, "okButton_Click");
            // The saved cost is the one shown, with the bonus left out.
            Assert.Equal(33.75m, db.GetMediaPlan(plan.Id).Cost);
        }

        [Fact]
        public void StatusStepsMakeAndDeleteTheFormalVersionAndAreSaved()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm form = Open(control, plan);
            Choose(form, 1);
            PlaceAt(form, Row(View(form), "10:15"), 0);
            // The buttons are keyed by the status they set. A click on one asks to confirm the
            // step, which is answered "Yes" below.
            var buttons = Field<Dictionary<MediaPlanStatus, IProgressButton>>(form, "statusButtons");

            // Agreed has to come before ToAir, and each step is confirmed once.
            Answering(() => Call(form, "statusButton_Click", buttons[MediaPlanStatus.Agreed], EventArgs.Empty), "Yes");
            Answering(() => Call(form, "statusButton_Click", buttons[MediaPlanStatus.ToAir], EventArgs.Empty), "Yes");
            Assert.Equal(ProgressStatus.Current, buttons[MediaPlanStatus.ToAir].Status);
            Click(form, "okButton_Click");

            Assert.Equal(MediaPlanStatus.ToAir, TestEnvironment.CreateControl().DataAccessor.GetMediaPlan(plan.Id).Status);
            // Reaching ToAir copied the manager version 0 into the formal version 1, so the one
            // spot is now stored twice.
            Assert.Equal(new[] { 0, 1 }, Stored(plan).Select(p => p.Version).OrderBy(v => v));

            // Stepping back below ToAir deletes the formal version once confirmed.
            MediaPlannerControl other = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId);
            MediaPlanForm reopened = Open(other, other.DataAccessor.GetMediaPlan(plan.Id));
            buttons = Field<Dictionary<MediaPlanStatus, IProgressButton>>(reopened, "statusButtons");
            // The step back asks to confirm and then shows a notice. Both must be answered, or
            // Answering fails on the leftover "OK".
            Answering(() => Call(reopened, "statusButton_Click", buttons[MediaPlanStatus.Agreed], EventArgs.Empty), "Yes", "OK");
            Click(reopened, "okButton_Click");

            Assert.Equal(MediaPlanStatus.Agreed, TestEnvironment.CreateControl().DataAccessor.GetMediaPlan(plan.Id).Status);
            Assert.Equal(new[] { 0 }, Stored(plan).Select(p => p.Version));
        }

        [Fact]
        public void SpotsAreRemovedByTheirKeysMovedByDropAndMarkedReleasedByTheirClick()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm form = Open(control, plan);
            MediaGridView view = View(form);
            PlanningGrid grid = Grid(form);
            int row = Row(view, "10:15");
            Choose(form, 1);
            PlaceAt(form, row, 0);
            // Column 0 now holds two spots, so Delete below can be seen to remove only one of
            // them.
            PlaceAt(form, row, 0);
            PlaceAt(form, row, 1);

            // Delete removes the spot chosen in the cell, Shift+Delete every spot of the cells.
            grid.ActiveCell = new CellLocation(row, 0);
            // TrailerIndex picks which spot of the active cell plain Delete acts on.
            grid.TrailerIndex = 0;
            Call(form, "planningGrid_KeyDown", grid, new KeyEventArgs(Keys.Delete));
            // One of the two spots in column 0 is left, which shows plain Delete removes a single
            // spot.
            Assert.Single(view.GetTrailerItems(view.GetBlock(0, row)));
            grid.ActiveCell = new CellLocation(row, 1);
            Call(form, "planningGrid_KeyDown", grid, new KeyEventArgs(Keys.Shift | Keys.Delete));
            Assert.Empty(view.GetTrailerItems(view.GetBlock(1, row)));

            // Dropping the dragged active cell two days on moves its spot there.
            grid.ActiveCell = new CellLocation(row, 0);
            // The active cell follows the moved spots, from column 0 to column 2.
            Call(form, "MoveSpots", 0, 2);
            Assert.Empty(view.GetTrailerItems(view.GetBlock(0, row)));
            Assert.Equal(new CellLocation(row, 2), grid.ActiveCell);

            // The release mark is set by a click action on the cell and not through a key.
            Call(form, "planningGrid_PerformingClickAction", grid,
                new ClickActionEventArgs(SpecialClickActions.SetReleasedPhonograms, new CellLocation(row, 2)));
            Click(form, "okButton_Click");

            // Of the three spots placed, two were deleted and one was moved, so only one position
            // is stored.
            Position stored = Stored(plan).Single();
            Assert.Equal(Monday.AddDays(2).AddHours(10), stored.Date);
            // Released is compared as an object, so the assertion also fails when Released has no
            // value.
            Assert.Equal(true, stored.Released);
            Assert.NotNull(stored.ReleaseDate);
        }

        [Fact]
        public void SpotsStoredByApplyAreRemovedAndMovedInTheSameRun()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm form = Open(control, plan);
            MediaGridView view = View(form);
            PlanningGrid grid = Grid(form);
            int row = Row(view, "10:15");
            Choose(form, 1);
            PlaceAt(form, row, 0);
            PlaceAt(form, row, 1);
            // Apply stores both spots, so the later delete and move act on positions that already
            // exist in the store and not only in the grid.
            Click(form, "applyButton_Click");

            grid.ActiveCell = new CellLocation(row, 0);
            grid.TrailerIndex = 0;
            Call(form, "planningGrid_KeyDown", grid, new KeyEventArgs(Keys.Delete));
            grid.ActiveCell = new CellLocation(row, 1);
            // The move is relative to the active cell: from column 1, MoveSpots(0, 2) lands on
            // column 3. That is why the one position left is dated Thursday at 10:00.
            Call(form, "MoveSpots", 0, 2);
            Click(form, "okButton_Click");
            Assert.Equal(new[] { Monday.AddDays(3).AddHours(10) }, Stored(plan).Select(p => p.Date));
        }

        [Fact]
        public void ApplyKeepsTheChosenVersionAndTheStatusThatCancelReturnsTo()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm form = Open(control, plan);
            int row = Row(View(form), "10:15");
            Choose(form, 1);
            PlaceAt(form, row, 0);
            var buttons = Field<Dictionary<MediaPlanStatus, IProgressButton>>(form, "statusButtons");
            Answering(() => Call(form, "statusButton_Click", buttons[MediaPlanStatus.Agreed], EventArgs.Empty), "Yes");
            Answering(() => Call(form, "statusButton_Click", buttons[MediaPlanStatus.ToAir], EventArgs.Empty), "Yes");
            // Apply saves the status and the formal version made by ToAir, and the form stays
            // open.
            Click(form, "applyButton_Click");

            // The traffic manager's version stays shown, and a spot placed next is counted.
            Assert.Equal(1, Field<ComboBox>(form, "showVersions").SelectedIndex);
            // After Apply, both the version list and the view stay on version 1, the formal copy.
            Assert.Equal(1, View(form).FromVersion);
            PlaceAt(form, row, 0);
            Click(form, "costTimer_Tick");
            // The spot placed on version 1 is counted with the copied one, which gives 2.
            Assert.Equal("2", Text(form, "totalPhonogramsTextBox"));
            Click(form, "cancelButton_Click");
            // Cancel after Apply returns to what Apply stored, so the status stays ToAir.
            Assert.Equal(MediaPlanStatus.ToAir, plan.Status);

            // Back to Agreed in this run drops the stored formal version.
            form = Open(control, plan);
            buttons = Field<Dictionary<MediaPlanStatus, IProgressButton>>(form, "statusButtons");
            Answering(() => Call(form, "statusButton_Click", buttons[MediaPlanStatus.Agreed], EventArgs.Empty), "Yes", "OK");
            Click(form, "okButton_Click");
            Assert.Equal(new[] { 0 }, Stored(plan).Select(p => p.Version));
        }

        [Fact]
        public void ADiscountPastItsRangeIsRefused()
        {
            MediaPlanForm form = Open(control, NewPlan());
            var grid = Field<DataGridView>(form, "discountsGrid");
            int column = Field<DataGridViewColumn>(form, "discountValueColumn").Index;
            // The row is looked up by the bound item's name, so the test does not depend on the
            // order of the rows.
            int row = grid.Rows.Cast<DataGridViewRow>().First(r => ((UsedDiscount)r.DataBoundItem).Name == "Agency commission").Index;
            grid.Focus();
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            // The value is typed into the editing control. The check runs only when the grid tries
            // to leave the cell.
            grid.EditingControl.Text = "40";
            // Moving to the other row (1 - row when the grid holds rows 0 and 1) triggers the
            // check, and its message box is answered "OK".
            Answering(() => grid.CurrentCell = grid.Rows[1 - row].Cells[column], "OK");
            // The refused 40 did not reach the bound discount.
            Assert.Equal(15, ((UsedDiscount)grid.Rows[row].DataBoundItem).Value);
            form.Close();
        }

        [Fact]
        public void CopiedSpotsArePastedWithAppendOrRewrite()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm form = Open(control, plan);
            MediaGridView view = View(form);
            int row = Row(view, "10:15");
            Choose(form, 1);
            PlaceAt(form, row, 0);
            // Column 0 now holds plan number 1 and column 1 holds plan number 2.
            Choose(form, 2);
            PlaceAt(form, row, 1);

            Grid(form).ActiveCell = new CellLocation(row, 0);
            Call(form, "SpotsCopy");
            Grid(form).ActiveCell = new CellLocation(row, 1);
            Call(form, "SpotsPaste", GridBlocksXmlFormat.AppendType.Append);
            // Append puts the pasted spots after those already in the cell, which gives the order
            // 2, 1.
            Assert.Equal(new short[] { 2, 1 }, view.GetTrailerItems(view.GetBlock(1, row)).Select(i => i.Value.PlanNumber));

            Grid(form).ActiveCell = new CellLocation(row, 2);
            // Phonogram 2 is still chosen, so column 2 first gets a spot of plan number 2 for
            // Rewrite to replace.
            PlaceAt(form, row, 2);
            Call(form, "SpotsPaste", GridBlocksXmlFormat.AppendType.Rewrite);
            // Rewrite empties the cell before pasting, so only the copied plan number 1 is left.
            Assert.Equal(new short[] { 1 }, view.GetTrailerItems(view.GetBlock(2, row)).Select(i => i.Value.PlanNumber));

            // Cells copied apart are pasted as far apart; with no active cell nothing is pasted.
            Grid(form).Selection.Add(new CellLocation(row, 0), new CellLocation(row, 0));
            Grid(form).Selection.Add(new CellLocation(row, 2), new CellLocation(row, 2));
            Call(form, "SpotsCopy");
            Grid(form).Selection.Clear();
            Grid(form).ActiveCell = new CellLocation(row, 1);
            Call(form, "SpotsPaste", GridBlocksXmlFormat.AppendType.Append);
            // The paste at column 1 keeps the gap. Column 1 gets one more spot (2, 1, 1), column 2
            // is left as it was, and column 3 gets the spot copied from column 2.
            Assert.Equal(3, view.GetTrailerItems(view.GetBlock(1, row)).Count);
            Assert.Single(view.GetTrailerItems(view.GetBlock(2, row)));
            Assert.Single(view.GetTrailerItems(view.GetBlock(3, row)));
            // With an empty active cell the paste has no target, so column 3 still holds its
            // single spot.
            Grid(form).ActiveCell = CellLocation.Empty;
            Call(form, "SpotsPaste", GridBlocksXmlFormat.AppendType.Append);
            Assert.Single(view.GetTrailerItems(view.GetBlock(3, row)));
            form.Close();
        }

        [Fact]
        public void LostSpotsAreReportedAndArrangedIntoTheNearestBlock()
        {
            MediaPlan plan = NewPlan();
            // A news spot at 3 o'clock, when the night clock has no news block.
            db.ExecuteInsertQuery("mp_positions", new Dictionary<string, object> {
                { "mediaplans_id", plan.Id }, { "users_id", TestEnvironment.ChiefUserId }, { "date", Monday.AddHours(3).AddMinutes(10) },
                { "block_number", 1 }, { "plan_number", 1 }, { "type", (int)GridBlockType.News }, { "position", 0 },
                { "version", 0 }, { "is_bonus", false }, { "placementMethod", 0 } });
            // The control reports load problems through this callback, which keeps the messages
            // for the assertion.
            var callback = new RecordingCallback();
            MediaPlannerControl owner = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId, callback);
            MediaPlanForm form = Open(owner, owner.DataAccessor.GetMediaPlan(plan.Id));
            // Opening the plan is not stopped by the lost spot. The spot is reported instead.
            Assert.Contains(callback.Messages, m => m.StartsWith("Error: Cannot find grid block"));

            var timer = new Timer { Interval = 50 };
            // The arrange dialog is modal, so its choice is made from a timer tick inside its own
            // loop. The timer stops itself on the first tick that finds the dialog, so the choice
            // is made once.
            timer.Tick += delegate
            {
                var dialog = Application.OpenForms.OfType<ArrangeLostPhonogramsForm>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                dialog.ArrangeType = PhonogramArrangeType.MoveNearest;
                // Setting DialogResult on a modal form closes it with that result.
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            Click(form, "arrangePhonogramsMenuItem_Click");
            timer.Dispose();
            Click(form, "okButton_Click");

            Position stored = Stored(plan).Single();
            // MoveNearest placed the spot in the night block of the same hour, 03:30. As with
            // every position, it is stored at the whole hour, 03:00.
            Assert.Equal(Monday.AddHours(3), stored.Date);
            MediaPlannerControl other = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId);
            MediaPlanForm reopened = Open(other, other.DataAccessor.GetMediaPlan(plan.Id));
            Assert.Single(View(reopened).GetTrailerItems(View(reopened).GetBlock(0, Row(View(reopened), "03:30"))));
            reopened.Close();
        }

        [Fact]
        public void CancelLeavesTheStoredPlanUnchanged()
        {
            MediaPlan plan = NewPlan();
            string name = plan.Name;
            MediaPlanForm form = Open(control, plan);
            Choose(form, 1);
            PlaceAt(form, Row(View(form), "10:15"), 0);
            Field<TextBox>(form, "mediaplanNameTextBox").Text = "Renamed";

            // Cancel is pressed with a placed spot and a new name that were never applied.
            Click(form, "cancelButton_Click");

            Assert.Empty(Stored(plan));
            Assert.Equal(name, TestEnvironment.CreateControl().DataAccessor.GetMediaPlan(plan.Id).Name);
            // The shared grid of the session lost the unsaved spot too.
            MediaPlanForm reopened = Open(control, plan);
            Assert.Empty(View(reopened).GetTrailerItems(View(reopened).GetBlock(0, Row(View(reopened), "10:15"))));
            reopened.Close();
        }

        [Fact]
        public void ReadOnlyFormRefusesChangesAndAPlanLockedByAnotherOpensReadOnly()
        {
            MediaPlan plan = NewPlan();
            MediaPlanForm viewOnly = Open(control, plan, true);
            Choose(viewOnly, 1);
            // In a read-only form AddSpot leaves the count at 0.
            PlaceAt(viewOnly, Row(View(viewOnly), "10:15"), 0);
            Assert.Equal("0", Text(viewOnly, "totalPhonogramsTextBox"));
            Assert.False(Field<Button>(viewOnly, "okButton").Enabled);
            Assert.True(Grid(viewOnly).ReadOnly);
            Field<TextBox>(viewOnly, "mediaplanNameTextBox").Text = "Renamed";
            // Apply in a read-only form does not store the new name.
            Click(viewOnly, "applyButton_Click");
            Assert.Equal(plan.Name, TestEnvironment.CreateControl().DataAccessor.GetMediaPlan(plan.Id).Name);
            viewOnly.Close();

            // The first form on the plan holds it, so the traffic user's form on the same plan
            // opens read-only after a notice.
            MediaPlanForm holder = Open(control, plan);
            MediaPlannerControl other = TestEnvironment.CreateControl(TestEnvironment.TrafficUserId);
            MediaPlanForm locked = null;
            // The form is opened inside Answering because its notice is modal and comes up while
            // the form opens.
            Answering(() => locked = Open(other, other.DataAccessor.GetMediaPlan(plan.Id)), "OK");
            Assert.False(Field<Button>(locked, "okButton").Enabled);
            Assert.True(Field<bool>(locked, "viewonlyFlag"));
            locked.Close();
            holder.Close();
        }

        [Fact]
        public void ThePlanOnAirIsEditableOnlyInItsFormalVersionByARightHolder()
        {
            MediaPlan plan = NewPlan();
            // The status is stored directly, without the editor, so no formal version is made
            // here.
            plan.Status = MediaPlanStatus.ToAir;
            db.UpdateMediaPlan(plan);

            MediaPlannerControl traffic = TestEnvironment.CreateControl(TestEnvironment.TrafficUserId);
            MediaPlanForm form = Open(traffic, traffic.DataAccessor.GetMediaPlan(plan.Id));
            // The traffic user's form opens on version 1, the formal version, and the view can be
            // edited.
            Assert.Equal(1, View(form).FromVersion);
            Assert.False(View(form).ReadOnly);
            form.Close();

            MediaPlannerControl sales = TestEnvironment.CreateControl(TestEnvironment.SalesUserId);
            form = Open(sales, sales.DataAccessor.GetMediaPlan(plan.Id));
            // The same plan opens read-only for the sales user.
            Assert.True(View(form).ReadOnly);
            form.Close();
        }

        #endregion

        #region Rules

        [Fact]
        public void ViewRowsAreTheBlockTimesOfTheWeekAndFiltersHideThem()
        {
            MediaPlan plan = NewPlan();
            // The view covers seven days from Monday to Sunday, so ColumnsCount is 7.
            using (var view = new MediaGridView(control.GetMediaGrid(plan.Schedule), plan, null, Monday, Monday.AddDays(6)))
            {
                Assert.Equal(7, view.ColumnsCount);
                int weekday = Row(view, "10:15"), weekend = Row(view, "10:20");
                // Rows are ordered by time, so the weekday 10:15 row comes before the weekend
                // 10:20 row.
                Assert.True(weekday < weekend);
                Assert.NotNull(view.GetBlock(0, weekday));
                // A cell whose day has no block at the row's time is null, like the weekend time
                // on a Monday.
                Assert.Null(view.GetBlock(0, weekend));
                Assert.NotNull(view.GetBlock(5, weekend));

                view.Filters[GridBlockType.News] = false;
                // Switching off the news filter hides the 10:00 row, which holds news blocks.
                Assert.False(view.IsRowShown(Row(view, "10:00")));
                view.Filters.HideEmptyRows = true;
                // When empty rows are hidden and the plan has no spots, no row is visible.
                Assert.Equal(0, view.GetVisibleRowsCount());
                view.AddTrailer(weekday, 0, plan.NumberPhonogramsMap[1], TrailerPlacementMethod.ClockBound, false);
                Assert.Equal(1, view.GetVisibleRowsCount());
                // The spot is withdrawn, so it does not stay on the control's shared grid.
                view.RejectChanges();
            }
        }

        [Fact]
        public void SpotsAreRefusedOnAClosedDayAndInAReadOnlyView()
        {
            MediaPlan plan = NewPlan();
            // The closed day is stored for schedule 2 on Tuesday, and the plan is moved to that
            // schedule so the view picks it up.
            db.AddClosedDay(new ClosedDay { ScheduleId = 2, Day = Monday.AddDays(1) });
            plan.Schedule = db.GetSchedule(2);
            using (var view = new MediaGridView(control.GetMediaGrid(plan.Schedule), plan, null, Monday, Monday.AddDays(6)))
            {
                int row = Row(view, "10:10");
                Phonogram phonogram = plan.NumberPhonogramsMap[1];
                Assert.True(view.IsColumnClosed(1));
                // AddTrailer reports a refusal by returning false, both on a closed column and in
                // a read-only view.
                Assert.False(view.AddTrailer(row, 1, phonogram, TrailerPlacementMethod.ClockBound, false));
                view.ReadOnly = true;
                Assert.False(view.AddTrailer(row, 0, phonogram, TrailerPlacementMethod.ClockBound, false));
                view.ReadOnly = false;
                // Back out of read-only mode, Monday accepts the same spot, so the earlier false
                // came from ReadOnly alone.
                Assert.True(view.AddTrailer(row, 0, phonogram, TrailerPlacementMethod.ClockBound, false));
                view.RejectChanges();
            }
        }

        [Fact]
        public void StoredSpotsLoadedWithThePeriodAreWhatRejectChangesReturnsTo()
        {
            MediaPlan plan = NewPlan();
            using (var view = new MediaGridView(control.GetMediaGrid(plan.Schedule), plan, null, Monday, Monday.AddDays(6)))
            {
                view.AddTrailer(Row(view, "10:15"), 0, plan.NumberPhonogramsMap[1], TrailerPlacementMethod.ClockBound, false);
                // SaveChanges stores the spot, so the second session below can load it.
                view.SaveChanges();
            }
            MediaPlannerControl other = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId);
            MediaPlan read = other.DataAccessor.GetMediaPlan(plan.Id);
            using (var view = new MediaGridView(other.GetMediaGrid(read.Schedule), read, null, Monday, Monday.AddDays(6)))
            {
                // RejectChanges returns to the stored state loaded for the period. The saved spot
                // stays, and nothing is cleared.
                view.RejectChanges();
                Assert.Single(view.GetTrailerItems(view.GetBlock(0, Row(view, "10:15"))));
            }
        }

        [Fact]
        public void MakeVersionCopiesTheManagerVersionOverTheFormalOne()
        {
            MediaPlan plan = NewPlan();
            using (var view = new MediaGridView(control.GetMediaGrid(plan.Schedule), plan, null, Monday, Monday.AddDays(6)))
            {
                int row = Row(view, "10:15");
                view.AddTrailer(row, 0, plan.NumberPhonogramsMap[1], TrailerPlacementMethod.FirstInBlock, true);
                // MakeVersion is called twice to show that it overwrites the formal version and
                // does not add to it. One spot is still found.
                view.MakeVersion(MediaPlanBlockVersion.VERSION_FORMAL);
                view.MakeVersion(MediaPlanBlockVersion.VERSION_FORMAL);

                // SetVersionRange(1, 1) limits the view to the formal version.
                view.SetVersionRange(1, 1);
                var formal = view.GetTrailerItems(view.GetBlock(0, row));
                Assert.Single(formal);
                // The bonus flag and the placement method are copied along with the spot.
                Assert.Equal(true, formal[0]["is_bonus"]);
                Assert.Equal(TrailerPlacementMethod.FirstInBlock, formal[0]["placementMethod"]);

                // DeleteVersion removes only version 1, and the manager version 0 keeps its spot.
                view.DeleteVersion(MediaPlanBlockVersion.VERSION_FORMAL);
                Assert.Empty(view.GetTrailerItems(view.GetBlock(0, row)));
                view.SetVersionRange(0, 0);
                Assert.Single(view.GetTrailerItems(view.GetBlock(0, row)));
                view.RejectChanges();
            }
        }

        /// <summary>
        /// One 15 s spot placed at 10:15 on Monday, priced by the plan's scale as the type given.
        /// </summary>
        decimal Price(TariffScaleType type, TrailerPlacementMethod placement, decimal maxDiscount, params UsedDiscount[] extra)
        {
            // Each call makes its own plan, so prices do not depend on each other.
            MediaPlan plan = NewPlan();
            var tariffication = new Tariffication(control) { UseDiscounts = true };
            // The scale is set up first, and then its type and discount cap are changed. The cost
            // below uses the changed values.
            tariffication.SetupTariffScale(plan.TariffScale);
            plan.TariffScale.Type = type;
            plan.TariffScale.MaxDiscountPercent = maxDiscount;
            using (var view = new MediaGridView(control.GetMediaGrid(plan.Schedule), plan, null, Monday, Monday.AddDays(6)))
            {
                view.AddTrailer(Row(view, "10:15"), 0, plan.NumberPhonogramsMap[1], placement, false);
                tariffication.MediaGridView = view;
                // The plan's own discounts, 5 % and 10 %, are taken first, and the extra ones are
                // added after them.
                var discounts = tariffication.GetUsedDiscounts(plan);
                foreach (UsedDiscount discount in extra)
                    discounts.Add(discount);
                tariffication.Discounts = discounts;
                decimal cost = tariffication.GetCost(false);
                // The spot is withdrawn before returning, so the next call starts on an empty
                // grid.
                view.RejectChanges();
                return cost;
            }
        }

        [Fact]
        public void TarifficationPricesBySecondPlacementOrStepAndCapsTheDiscounts()
        {
            // PerSecond: 15 s × 2.50 = 37.50, less the summed 15 %, gives 31.875.
            Assert.Equal(31.875m, Price(TariffScaleType.PerSecond, TrailerPlacementMethod.ClockBound, 30));
            // ForPlacement charges 2.50 for each spot whatever its length, so 2.50 × 0.85 = 2.125.
            Assert.Equal(2.125m, Price(TariffScaleType.ForPlacement, TrailerPlacementMethod.ClockBound, 30));
            // Step 0..15 s of scale 1 has the ratio 1.2.
            Assert.Equal(2.55m, Price(TariffScaleType.ForStepping, TrailerPlacementMethod.ClockBound, 30));
            // The 15 % of discounts are capped at 10 %.
            Assert.Equal(33.75m, Price(TariffScaleType.PerSecond, TrailerPlacementMethod.ClockBound, 10));

            // A first-place surcharge adds to the spot before the plan's discounts.
            var firstPlace = new UsedDiscount(new DiscountValue { Name = "First place", Type = new DiscountType((int)SpecialDiscounts.FirstPlace) })
            { Value = 20, Enabled = true };
            // The 20 % surcharge goes on first: 37.50 × 1.2 = 45.00, and 45.00 × 0.85 = 38.25.
            Assert.Equal(38.25m, Price(TariffScaleType.PerSecond, TrailerPlacementMethod.FirstInBlock, 30, firstPlace));
            // The surcharge applies only to FirstInBlock, so a LastInBlock spot keeps the plain
            // 31.875.
            Assert.Equal(31.875m, Price(TariffScaleType.PerSecond, TrailerPlacementMethod.LastInBlock, 30, firstPlace));
            firstPlace.Enabled = false;
            // A disabled surcharge is not applied, even to a first-place spot.
            Assert.Equal(31.875m, Price(TariffScaleType.PerSecond, TrailerPlacementMethod.FirstInBlock, 30, firstPlace));

            // Steps of one length sort as equal.
            var step = new StepTariffingItem { MinDuration = 0, MaxDuration = 15 };
            // The comparer sorts by MinDuration, so a step and its copy compare as equal.
            Assert.Equal(0, new StepTariffingItemComparer(StepTariffingItemComparer.SortType.byMinDuration).Compare(step, step.CreateCopy()));
        }

        [Fact]
        public void DiscountsSwitchedOnAfterTheTotalsPriceTheSurchargesAndBonusesCountOnce()
        {
            MediaPlan plan = NewPlan();
            var tariffication = new Tariffication(control);
            tariffication.SetupTariffScale(plan.TariffScale);
            plan.TariffScale.Type = TariffScaleType.PerSecond;
            plan.TariffScale.MaxDiscountPercent = 30;
            using (var view = new MediaGridView(control.GetMediaGrid(plan.Schedule), plan, null, Monday, Monday.AddDays(6)))
            {
                // One paid first-place spot at 10:15 and one bonus spot at 10:45, both on Monday.
                view.AddTrailer(Row(view, "10:15"), 0, plan.NumberPhonogramsMap[1], TrailerPlacementMethod.FirstInBlock, false);
                view.AddTrailer(Row(view, "10:45"), 0, plan.NumberPhonogramsMap[1], TrailerPlacementMethod.ClockBound, true);
                tariffication.MediaGridView = view;
                var discounts = tariffication.GetUsedDiscounts(plan);
                discounts.Add(new UsedDiscount(new DiscountValue { Name = "First place", Type = new DiscountType((int)SpecialDiscounts.FirstPlace) })
                    { Value = 20, Enabled = true });
                tariffication.Discounts = discounts;
                // With UseDiscounts off, the surcharge held in the discount list is skipped as
                // well. The bonus is left out, so the cost is the plain 37.50 of the paid spot.
                Assert.Equal(37.50m, tariffication.GetCost(false));
                tariffication.UseDiscounts = true;
                // With UseDiscounts on, the surcharge and the discounts both apply: 45.00 × 0.85 =
                // 38.25. The bonus is still not charged.
                Assert.Equal(38.25m, tariffication.GetCost(false));
                // GetCount(true) counts both spots, GetCount(false) only the paid one, and
                // GetBonusCount the one bonus spot.
                Assert.Equal(2, tariffication.GetCount(true));
                Assert.Equal(1, tariffication.GetCount(false));
                Assert.Equal(1, tariffication.GetBonusCount());
                view.RejectChanges();
            }
        }

        #endregion
    }
}
