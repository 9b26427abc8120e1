/*
 * Opens each dialog of the main window on the test database with the chief user's control, fills
 * its controls found by name, and calls its private handlers by reflection, as its buttons would.
 * Every test makes its own records under unique names through the data accessor and reads the
 * results back through the same accessor. Validation is checked by reading the message the form's
 * private error provider holds for a control. Dialogs that open further modal dialogs run inside
 * WithDialogs, whose timer answers each expected dialog in turn while the modal loop runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MediaPlanner.DataAccess;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The main window's dialogs through their own OK handlers on the test database, as the
    /// buttons of the main window open them; modal dialogs are answered by a timer.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Collects the messages the control reports and supplies the answers it asks for, such as
        /// which trailers to pick; an empty Messages list shows that nothing went wrong.
        /// </summary>
        readonly RecordingCallback callback = new RecordingCallback();
        readonly MediaPlannerControl control;
        readonly MediaPlanDBAccessor db;

        public DialogTests()
        {
            // xUnit builds a new instance for each test, so every test gets a fresh control and
            // callback.
            control = TestEnvironment.CreateControl(TestEnvironment.ChiefUserId, callback);
            db = control.DataAccessor;
        }

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, such as "Plan 1a2b3c4d", so records from
        /// separate runs on the shared database do not clash.
        /// </summary>
        static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Searches nested containers as well and takes the first match; a missing name throws
        /// rather than returning null.
        /// </summary>
        static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Calls a form's event handler as its button would.
        /// </summary>
        static void Click(Form form, string handler)
        {
            // The handler takes a sender and EventArgs; the sender is passed as null.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        static string Error(Form form, string control)
        {
            // Reads the form's private ErrorProvider field; GetError returns an empty string when
            // the control has no error.
            var eP = (ErrorProvider)form.GetType().GetField("eP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return eP.GetError(Get<Control>(form, control));
        }

        /// <summary>
        /// Runs body while a timer answers the modal dialogs it opens: each step waits until a form
        /// of its type is the last one open, then acts on it.
        /// </summary>
        static void WithDialogs(Action body, params KeyValuePair<Type, Action<Form>>[] steps)
        {
            // Steps are used in order, and each one waits until the top visible form has exactly
            // its type, so no step acts on the wrong dialog.
            var queue = new Queue<KeyValuePair<Type, Action<Form>>>(steps);
            // A Windows Forms timer ticks on the UI thread, and it keeps ticking inside the
            // message loop of a modal dialog that body opens.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The last visible form in OpenForms is taken as the one on top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (queue.Count > 0 && top != null && top.GetType() == queue.Peek().Key)
                {
                    // Posted, so that a dialog the step opens runs outside this tick.
                    Action<Form> step = queue.Dequeue().Value;
                    top.BeginInvoke((MethodInvoker)delegate { step(top); });
                }
            };
            timer.Start();
            try { body(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Any step left over means its dialog never appeared, which fails the test.
            Assert.Empty(queue);
        }

        static KeyValuePair<Type, Action<Form>> On<T>(Action<Form> action)
        {
            return new KeyValuePair<Type, Action<Form>>(typeof(T), action);
        }

        /// <summary>
        /// Stores a covenantee with a unique name, reloads it by the returned id, and gives it one
        /// payer organization, which a new bill takes by default.
        /// </summary>
        Covenantee NewCovenantee()
        {
            var c = new Covenantee { Name = Unique("Cov"), Contacts = "", ResponsibleManager = db.GetUser(TestEnvironment.SalesUserId) };
            c = db.GetCovenantee(db.AddCovenantee(c));
            db.AddOrganization(new Organization { Name = "Payer of " + c.Name, Covenantee = c });
            return c;
        }

        /// <summary>
        /// Stores a reserved plan for the given covenantee over seven days with schedule 1, tariff
        /// scale 1 and the sales user, and reloads it so it carries its id.
        /// </summary>
        MediaPlan NewPlan(Covenantee covenantee)
        {
            var plan = new MediaPlan(db) {
                Name = Unique("Plan"), Covenantee = covenantee, Schedule = db.GetSchedule(1),
                TariffScale = db.GetTariffScale(1), User = db.GetUser(TestEnvironment.SalesUserId),
                BeginDate = new DateTime(2026, 3, 2), EndDate = new DateTime(2026, 3, 8), Status = MediaPlanStatus.Reserved,
            };
            return db.GetMediaPlan(db.AddMediaPlan(plan));
        }

        [Fact]
        public void CovenanteeFormCreatesAndChangesCovenantee()
        {
            var covenantee = new Covenantee();
            string name = Unique("New covenantee");
            // The last argument false opens the form for editing; true, further below, makes it
            // read-only.
            using (var form = new CovenanteeForm(control, covenantee, false))
            {
                Get<TextBox>(form, "nameTextBox").Text = name;
                Get<TextBox>(form, "contactsTextBox").Text = "phone 123";
                Get<TextBox>(form, "organizationTextBox").Text = "Payer Ltd";
                // The organization is added before OK, so it is stored together with the new
                // covenantee.
                Click(form, "addOrganizationButton_Click");
                Click(form, "okButton_Click");
            }
            Covenantee stored = db.GetCovenantee(covenantee.Id);
            Assert.Equal(name, stored.Name);
            Assert.Equal("phone 123", stored.Contacts);
            // No manager was chosen, so the responsible manager is the user the control runs as.
            Assert.Equal(TestEnvironment.ChiefUserId, stored.ResponsibleManager.Id);
            Assert.Equal(new[] { "Payer Ltd" }, db.GetOrganizations(stored).Select(o => o.Name));

            using (var form = new CovenanteeForm(control, stored, false))
            {
                Get<TextBox>(form, "agencyTextBox").Text = "Agency B";
                // The manager list is bound to user ids, so selecting the sales user's id switches
                // the manager.
                Get<ComboBox>(form, "managerComboBox").SelectedValue = TestEnvironment.SalesUserId;
                Click(form, "okButton_Click");
            }
            stored = db.GetCovenantee(covenantee.Id);
            Assert.Equal("Agency B", stored.Agency);
            Assert.Equal(TestEnvironment.SalesUserId, stored.ResponsibleManager.Id);
            Assert.Empty(callback.Messages);
        }

        [Fact]
        public void CovenanteeFormRefusesEmptyOrTakenNameAndReadOnlySavesNothing()
        {
            var covenantee = new Covenantee();
            using (var form = new CovenanteeForm(control, covenantee, false))
            {
                // An empty name puts an error on the name box and stores nothing.
                Click(form, "okButton_Click");
                Assert.NotEqual("", Error(form, "nameTextBox"));
                // This name, with its spaces and case, is taken as one already in use, so the form
                // reports the exists error instead of saving.
                Get<TextBox>(form, "nameTextBox").Text = " demo motors ";
                Click(form, "okButton_Click");
                Assert.Equal(Properties.Resources.Str_ExistsCovenanteeNameError, Error(form, "nameTextBox"));
            }
            Assert.True(covenantee.IsNew());

            Covenantee existing = NewCovenantee();
            // In read-only mode OK is disabled, and even calling its handler leaves the stored
            // name unchanged.
            using (var form = new CovenanteeForm(control, existing, true))
            {
                Assert.False(Get<Button>(form, "okButton").Enabled);
                Get<TextBox>(form, "nameTextBox").Text = Unique("Changed");
                Click(form, "okButton_Click");
            }
            Assert.Equal(existing.Name, db.GetCovenantee(existing.Id).Name);
        }

        [Fact]
        public void BillFormCreatesBill()
        {
            Covenantee covenantee = NewCovenantee();
            string number = Unique("B");
            // Opens a new bill for the covenantee with no plan, which is why the stored account
            // has no media plan.
            using (var form = new BillForm(control, covenantee, null, -1, control))
            {
                Get<TextBox>(form, "billNumberTextBox").Text = number;
                Get<TextBox>(form, "rentCountTextBox").Text = "40";
                Get<TextBox>(form, "rentAmountTextBox").Text = "12000";
                Click(form, "createButton_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Exactly one account exists, since the covenantee was made for this test.
            Account account = db.GetAccounts(covenantee).Single();
            Assert.Equal(number, account.Number);
            // The amount box gives Price and the count box gives Amount.
            Assert.Equal(12000m, account.Price);
            Assert.Equal(40, account.Amount);
            Assert.Equal(db.GetOrganizations(covenantee)[0].Id, account.Organization.Id);
            Assert.Null(account.Mediaplan);

            // An opened bill shows its own organization, and a change of it is logged.
            Organization first = account.Organization;
            // The second payer is set on the bill directly in the database, so the form opens
            // showing it.
            db.AddOrganization(new Organization { Name = "Second payer", Covenantee = covenantee });
            account.Organization = db.GetOrganizations(covenantee).Single(o => o.Name == "Second payer");
            db.UpdateAccount(account);
            // A fresh temporary folder lets the log file be found as the only file in it.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bill-log-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            control.Settings.LogbookEnableCheck = true;
            control.Settings.LogbookPath = folder;
            // Opens the existing bill by id; showing the form lets the organization list bind
            // before it is read.
            using (var form = new BillForm(control, account.Id, control))
            {
                form.Show();
                var organizations = Get<ComboBox>(form, "organizationComboBox");
                Assert.Equal(account.Organization.Id, organizations.SelectedValue);
                organizations.SelectedValue = first.Id;
                Click(form, "createButton_Click");
            }
            // Logging is turned off again on the control's settings after the change is written.
            control.Settings.LogbookEnableCheck = false;
            Assert.Equal(first.Id, db.GetAccounts(covenantee).Single().Organization.Id);
            // The log line names the old organization and then the new one.
            Assert.Contains("PrevState: Second payer, AfterState: " + first.Name, System.IO.File.ReadAllText(System.IO.Directory.GetFiles(folder)[0]));
        }

        [Fact]
        public void PaymentFormAddsAndChangesPayment()
        {
            Covenantee covenantee = NewCovenantee();
            var account = new Account { Number = Unique("A"), Covenantee = covenantee, Date = DateTime.Today };
            account.Id = db.AddAccount(account);
            using (var form = new PaymentForm(control, covenantee))
            {
                // Ties the new payment to this account.
                form.FixedAccount(account.Id);
                Get<TextBox>(form, "orderNumberTextBox").Text = "PO-1";
                Get<TextBox>(form, "priceTextBox").Text = "1500";
                Click(form, "okButton_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Payment payment = db.GetPayments(account).Single();
            Assert.Equal(1500m, payment.Price);
            Assert.Equal("PO-1", payment.OrderNumber);

            // Opening by payment id fills the fields from the stored payment.
            using (var form = new PaymentForm(control, covenantee, payment.Id))
            {
                Assert.Equal("PO-1", Get<TextBox>(form, "orderNumberTextBox").Text);
                Get<TextBox>(form, "priceTextBox").Text = "2000";
                Click(form, "okButton_Click");
            }
            Assert.Equal(2000m, db.GetPayments(account).Single().Price);
            // The sum equals the new price alone, so the edit replaced the payment rather than
            // adding a second one.
            Assert.Equal(2000m, account.PaymentsSum(db));
        }

        [Fact]
        public void FormsRefuseEmptyOrInvalidSums()
        {
            Covenantee covenantee = NewCovenantee();
            var account = new Account { Number = Unique("A"), Covenantee = covenantee };
            account.Id = db.AddAccount(account);
            // Both the empty and the non-numeric sum are refused with an error on the price box,
            // and no payment is stored.
            foreach (string sum in new[] { "", "abc" })
            {
                using (var form = new PaymentForm(control, covenantee))
                {
                    Get<TextBox>(form, "priceTextBox").Text = sum;
                    Click(form, "okButton_Click");
                    Assert.NotEqual(DialogResult.OK, form.DialogResult);
                    Assert.NotEqual("", Error(form, "priceTextBox"));
                }
            }
            Assert.Empty(db.GetPayments(account));

            // A non-numeric amount also stops a bill from being created.
            using (var form = new BillForm(control, covenantee, null, -1, control))
            {
                Get<TextBox>(form, "billNumberTextBox").Text = Unique("B");
                Get<TextBox>(form, "rentAmountTextBox").Text = "abc";
                Click(form, "createButton_Click");
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            // Only the account made above exists.
            Assert.Single(db.GetAccounts(covenantee));
        }

        /// <summary>
        /// The control's MoveMediaPlan applies the form's choice, as MoveMediaPlanDialog does.
        /// </summary>
        [Fact]
        public void MoveMediaPlanFormMovesPlanToAnotherCovenantee()
        {
            Covenantee from = NewCovenantee(), to = NewCovenantee();
            MediaPlan plan = NewPlan(from);
            using (var form = new MoveMediaPlanForm(control, plan))
            {
                // The form only collects the choice; MoveMediaPlan below applies it.
                Get<ComboBox>(form, "covenanteeComboBox").SelectedValue = to.Id;
                Get<ComboBox>(form, "scheduleComboBox").SelectedValue = 2;
                Click(form, "okButton_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                control.MoveMediaPlan(plan, form.Covenantee, form.User, form.Schedule);
            }
            // Clearing the cache makes GetMediaPlan read the stored plan instead of returning the
            // one already held.
            db.ClearMediaPlanCache();
            MediaPlan moved = db.GetMediaPlan(plan.Id);
            Assert.Equal(to.Id, moved.Covenantee.Id);
            Assert.Equal(2, moved.Schedule.Id);
            // No user was chosen, so the plan keeps its sales user.
            Assert.Equal(TestEnvironment.SalesUserId, moved.User.Id);

            // A sales manager may change the covenantee only.
            using (var form = new MoveMediaPlanForm(TestEnvironment.CreateControl(TestEnvironment.SalesUserId), moved))
            {
                Assert.True(Get<ComboBox>(form, "covenanteeComboBox").Enabled);
                Assert.False(Get<ComboBox>(form, "userComboBox").Enabled);
                Assert.False(Get<ComboBox>(form, "scheduleComboBox").Enabled);
            }
        }

        [Fact]
        public void CloseDayFormClosesDayOnceWithinRights()
        {
            DateTime day = new DateTime(2026, 2, 10);
            using (var form = new CloseDayForm(control))
            {
                // Closes the day on schedule 2 and records it as the last closed day in the stored
                // settings.
                Get<ComboBox>(form, "scheduleComboBox").SelectedValue = 2;
                Get<DateTimePicker>(form, "dayPicker").Value = day;
                Click(form, "closeDayButton_Click");
                Assert.Single(db.GetClosedDays(2), d => d.Day == day);
                Assert.Equal(day, MediaPlannerComponentSettings.Load(db, null).LastClosedDay);

                // Closing the same day again is refused with a notification, and the day is still
                // listed only once.
                Get<DateTimePicker>(form, "dayPicker").Value = day;
                Click(form, "closeDayButton_Click");
                Assert.Equal(Properties.Resources.Str_OnCloseDayNotification, Error(form, "dayPicker"));
                Assert.Single(db.GetClosedDays(2), d => d.Day == day);

                var closedDays = Get<ListBox>(form, "closedDaysListBox");
                // Selects the closed day in the list by its index so it can be opened again.
                closedDays.SelectedIndex = closedDays.Items.Cast<ClosedDay>().ToList().FindIndex(d => d.Day == day);
                Click(form, "openDayButton_Click");
                Assert.DoesNotContain(db.GetClosedDays(2), d => d.Day == day);
            }
            // A sales manager can neither close nor open days.
            using (var form = new CloseDayForm(TestEnvironment.CreateControl(TestEnvironment.SalesUserId)))
            {
                Assert.False(Get<Button>(form, "closeDayButton").Enabled);
                Assert.False(Get<Button>(form, "openDayButton").Enabled);
            }
        }

        [Fact]
        public void LockHeldByOneUserIsRefusedToAnotherUntilReleased()
        {
            // The unique name keeps this lock apart from others on the shared database.
            string name = Unique("Plan") + "_1";
            var chief = new LockEditor(control, name);
            var sales = new LockEditor(TestEnvironment.CreateControl(TestEnvironment.SalesUserId), name);
            int errors = 0;
            sales.OnError += delegate { errors++; };

            // While the chief user holds the lock, the sales editor is refused with UserLocked,
            // its text names the holding user, and OnError fires once.
            Assert.True(chief.Lock());
            Assert.False(sales.Lock());
            Assert.Equal(LockEditor.ErrorType.UserLocked, sales.Error);
            Assert.Contains("chief", sales.ErrorText);
            Assert.Equal(1, errors);
            // Unlock on an editor that holds nothing does not release the other user's lock.
            sales.Unlock();
            Assert.False(sales.Lock());

            // Disposing the holding editor releases the lock, so the sales editor can take it.
            chief.Dispose();
            Assert.True(sales.Lock());
            // A new editor for the chief user is refused while the sales editor holds the lock.
            Assert.False(new LockEditor(control, name).Lock());
            sales.Unlock();
            Assert.True(new LockEditor(control, name).Lock());
        }

        [Fact]
        public void PhonogramInputEntersEachKind()
        {
            // The callback answers the external phonogram picker with id 3.
            callback.TrailersToPick = new[] { 3 };
            Covenantee covenantee = NewCovenantee();
            var saved = new List<Phonogram>();
            // Binds each entered phonogram to the covenantee and numbers it 1, 2, 3 in entry
            // order, so the kinds can be read back in order.
            Action<Phonogram> save = p => {
                p.CovenanteeID = covenantee.Id;
                p.PlanNumber = (short)(saved.Count + 1);
                db.UpdatePhonogram(p);
                saved.Add(p);
            };
            // Presses pick, which the callback answers, and then OK on the selection dialog.
            Action<Form> pick = f => { Click(f, "pickButton_Click"); Click(f, "okButton_Click"); };

            // The Show kind opens only the external selection dialog.
            WithDialogs(() => save(PhonogramInput.Get(control, TrailerShowType.Show)),
                On<ExternalPhonogramsSelectForm>(pick));
            WithDialogs(() => save(PhonogramInput.Get(control, TrailerShowType.DirectInclusion)),
                On<PhonogramTextInputForm>(f => {
                    // The duration box starts at the configured direct inclusion duration divided
                    // by 1000.
                    Assert.Equal(control.Settings.DefaultDirectInclusionDuration / 1000, (int)Get<NumericUpDown>(f, "durationUpDown").Value);
                    Get<TextBox>(f, "textTextBox").Text = "Live read";
                    Get<NumericUpDown>(f, "durationUpDown").Value = 25;
                    Click(f, "okButton_Click");
                }));
            // The Sponsoring kind opens a composite dialog, which gains an external item and then
            // a text item before it is accepted.
            WithDialogs(() => save(PhonogramInput.Get(control, TrailerShowType.Sponsoring)),
                On<PhonogramForm2>(f => Click(f, "addPhonogramButton_Click")),
                On<ExternalPhonogramsSelectForm>(pick),
                On<PhonogramForm2>(f => Click(f, "addTextButton_Click")),
                On<PhonogramTextInputForm>(f => { Get<TextBox>(f, "textTextBox").Text = "Sponsored by"; Click(f, "okButton_Click"); }),
                On<PhonogramForm2>(f => Click(f, "okButton_Click")));

            List<Phonogram> stored = db.GetPhonograms(covenantee.Id).OrderBy(p => p.PlanNumber).ToList();
            Assert.Equal(new[] { TrailerShowType.Show, TrailerShowType.DirectInclusion, TrailerShowType.Sponsoring }, stored.Select(p => p.Type));
            Assert.Equal(3, stored[0].GetExternalPhonogram().Id);
            Assert.Equal("Live read", stored[1].Text);
            Assert.Equal(25, stored[1].Duration);
            Assert.Equal(new[] { "Pizza delivery", "Sponsored by" },
                stored[2].InnerPhonograms.Items.Select(i => i is TextPhonogram ? ((TextPhonogram)i).Text : ((ExternalPhonogram)i).Name));
            // The composite's duration is the external phonogram's duration plus the default inner
            // duration divided by 1000 for the text item.
            Assert.Equal(db.GetExternalPhonogram(3).Duration + control.Settings.DefaultInnerPhonogramDuration / 1000, stored[2].Duration);
        }

        [Fact]
        public void PhonogramDialogsRefuseEmptyInput()
        {
            // Picking with no answer set leaves nothing chosen, so OK reports that no phonogram
            // was selected.
            using (var form = new ExternalPhonogramsSelectForm(control, false))
            {
                Click(form, "pickButton_Click");
                Click(form, "okButton_Click");
                Assert.Equal(Properties.Resources.Str_PhonogramNotSelected, Error(form, "phonogramsListView"));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            using (var form = new PhonogramTextInputForm(control))
            {
                // A duration alone is not enough; empty text keeps the dialog from closing with
                // OK.
                form.Duration = 10;
                Click(form, "okButton_Click");
                Assert.NotEqual("", Error(form, "textTextBox"));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            var phonogram = new Phonogram(control);
            using (var form = new PhonogramForm2(control, phonogram))
            {
                // A composite with no items is refused.
                Click(form, "okButton_Click");
                Assert.Equal(Properties.Resources.Str_PhonogramNotSet, Error(form, "itemsListView"));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            // No dialog was accepted, so the phonogram's type stays unset.
            Assert.Null(phonogram.Type);
        }
    }
}
