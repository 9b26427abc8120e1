/*
 * Tests that insert plans, spots, placements, accounts and payments into the demo database, open
 * each report's parameter form through ReportHelper.CallReport, press its button and check the
 * HTML the report produced. Run is the shared path: it points MEDIAPLANNER_REPORT_LOG at a fresh
 * temp file, waits for a line of the form "iexplore <path>" and returns that path's content, or
 * null when nothing arrives. The data helpers depend on each other in order: AddSpot, Place and
 * CreateAccount use the Id that CreatePlan stores on the plan. The last test drives Report
 * directly and answers its modal prompts from a WinForms timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.ObjectModel;
using MediaPlanner.Reports;
using storm.controls.planningGrid;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// Reports made from the demo data through ReportHelper.CallReport with their parameter
    /// forms; the office application stand-ins (stubs/bin) record the file they receive.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Shows the form through CallReport, lets fill set its controls once it is shown, presses
        /// its OK button and returns what the application received.
        /// </summary>
        static string Run(MediaPlannerControl control, ReportTypes type, Form form, string okButton = "okButton", Action<Form> fill = null)
        {
            // A new file name per call keeps one report's output from being read by another call;
            // the variable is process-wide, so it is set before CallReport runs.
            string log = Path.Combine(Path.GetTempPath(), "report-test-" + Guid.NewGuid() + ".log");
            Environment.SetEnvironmentVariable("MEDIAPLANNER_REPORT_LOG", log);
            // Shown fires once the form is visible, so filling and clicking happen inside its
            // modal loop; Find(...)[0] throws if no button of that name exists.
            form.Shown += delegate
            {
                if (fill != null)
                    fill(form);
                ((Button)form.Controls.Find(okButton, true)[0]).PerformClick();
            };
            ReportHelper.CallReport(control, type, (IReportParams)form, true);
            // Polls every 100 ms: at most 1 s when the cancel button is pressed, since no file is
            // expected, and at most 10 s otherwise.
            for (int i = 0; i < (okButton == "cancelButton" ? 10 : 100) && !File.Exists(log); i++)
                Thread.Sleep(100);
            // Null tells the caller that no report reached the application, which the cancel and
            // error cases assert.
            if (!File.Exists(log))
                return null;
            // Splitting into at most two parts keeps a path with spaces whole: "iexplore C:\a
            // b.html" gives "iexplore" and "C:\a b.html".
            string[] received = File.ReadAllText(log).Trim().Split(new[] { ' ' }, 2);
            Assert.Equal("iexplore", received[0]);
            return File.ReadAllText(received[1]);
        }

        /// <summary>
        /// Searches child controls at every depth; throws when no control has the name, and the
        /// cast throws when it has another type.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// A day far ahead that no other run's rows share, for totals over a schedule's day.
        /// </summary>
        static DateTime UniqueDay()
        {
            // A Random seeded from a Guid's hash picks 0 to 99,999 days after 1 Jan 2030, so rows
            // left by earlier runs in the same database are unlikely to share the day.
            return new DateTime(2030, 1, 1).AddDays(new Random(Guid.NewGuid().GetHashCode()).Next(0, 100000));
        }

        /// <summary>
        /// The plan spans seven days, day to day + 6, on the given schedule with covenantee 1 and
        /// tariff scale 1; the id returned by AddMediaPlan is written back because later inserts
        /// key on plan.Id.
        /// </summary>
        static MediaPlan CreatePlan(MediaPlannerControl control, int scheduleId, decimal cost, DateTime day)
        {
            var db = control.DataAccessor;
            var plan = new MediaPlan(db)
            {
                Name = "Report plan " + Guid.NewGuid().ToString("N").Substring(0, 8),
                BeginDate = day, EndDate = day.AddDays(6),
                Covenantee = db.GetCovenantee(1), Schedule = db.GetSchedule(scheduleId),
                TariffScale = db.GetTariffScale(1), User = control.GetCurrentUser(), Cost = cost
            };
            plan.Id = db.AddMediaPlan(plan);
            return plan;
        }

        /// <summary>
        /// The spot is tied to the plan by plan_number; Place refers to the same number to air it.
        /// </summary>
        static void AddSpot(MediaPlannerControl control, MediaPlan plan, short number, string text, int duration)
        {
            control.DataAccessor.ExecuteInsertQuery("mp_phonograms", new Dictionary<string, object> {
                { "mediaplan_id", plan.Id }, { "covenantee_id", 1 }, { "type", (short)1 },
                { "plan_number", number }, { "text", text }, { "duration", duration } });
        }

        /// <summary>
        /// A null released is written as DBNull so the column stays empty instead of false; every
        /// placement goes in block 1 under user 2.
        /// </summary>
        static void Place(MediaPlannerControl control, MediaPlan plan, short number, DateTime time, int version, bool? released = null)
        {
            control.DataAccessor.ExecuteInsertQuery("mp_positions", new Dictionary<string, object> {
                { "mediaplans_id", plan.Id }, { "users_id", 2 }, { "date", time }, { "block_number", (short)1 },
                { "plan_number", number }, { "version", version },
                { "released", released.HasValue ? (object)released.Value : DBNull.Value } });
        }

        /// <summary>
        /// A payment row is added only for a non-zero amount, so an account created with 0 has no
        /// payments at all.
        /// </summary>
        static Account CreateAccount(MediaPlannerControl control, Covenantee covenantee, MediaPlan plan, decimal price, int amount, decimal payed)
        {
            var db = control.DataAccessor;
            var account = new Account { Covenantee = covenantee, Mediaplan = plan, Number = "A-" + Guid.NewGuid().ToString("N").Substring(0, 6),
                Date = DateTime.Today, Price = price, Amount = amount };
            account.Id = db.AddAccount(account);
            if (payed != 0)
                db.AddPayment(new Payment { Account = account, PaymentDate = DateTime.Today, Price = payed, OrderNumber = "P" });
            return account;
        }

        [Fact]
        public void PlanReportsListTheChosenVersionsSpotsWithTheCost()
        {
            var control = TestEnvironment.CreateControl();
            var day = new DateTime(2026, 3, 2);
            var plan = CreatePlan(control, 1, 1500m, day);
            AddSpot(control, plan, 1, "Spring sale", 30);
            AddSpot(control, plan, 2, "Free delivery", 15);
            // Version 0 gets three placements (spot 1 twice, spot 2 once); the only version 1
            // placement is spot 2, released.
            Place(control, plan, 1, day.AddHours(9), 0);
            Place(control, plan, 2, day.AddHours(12), 0);
            Place(control, plan, 1, day.AddDays(1).AddHours(9), 0);
            Place(control, plan, 2, day.AddHours(18), 1, true);

            // The media plan button: version 0 with its three spots.
            string html = Run(control, ReportTypes.MediaPlan, new MediaPlanReportForm(control, plan, true));
            Assert.Contains(plan.Name, html);
            Assert.Contains("1,500.00", html);
            // Three is the number of version 0 placements; 1500 is shown with a group separator
            // and two decimals.
            Assert.Contains("<td>3</td>", html);
            Assert.Contains("Spring sale", html);
            Assert.Contains("Free delivery", html);

            // The air certificate button sets version 1: only the released spot.
            var certificate = new MediaPlanReportForm(control, plan, true);
            // With version 1 only the released "Free delivery" placement counts, hence one row and
            // no "Spring sale".
            certificate.SetVersion(1);
            html = Run(control, ReportTypes.AirCertificate, certificate);
            Assert.Contains("Air certificate", html);
            Assert.Contains("<td>1</td>", html);
            Assert.DoesNotContain("Spring sale", html);
        }

        [Fact]
        public void RequestOnAccountShowsTheAccountsSumPriceAndPaymentsOnceAccepted()
        {
            var control = TestEnvironment.CreateControl();
            var plan = CreatePlan(control, 1, 1200m, new DateTime(2026, 3, 9));
            // Price 1,200 over an amount of 4, with 500 already paid.
            var account = CreateAccount(control, control.DataAccessor.GetCovenantee(1), plan, 1200m, 4, 500m);

            // Cancelling must produce no file within the shorter 1 s wait before the accepted run
            // is tried.
            Assert.Null(Run(control, ReportTypes.RequestOnAccount, new RequestOnAccountReportForm(control, account.Id), "cancelButton"));
            string html = Run(control, ReportTypes.RequestOnAccount, new RequestOnAccountReportForm(control, account.Id));
            Assert.Contains(account.Number, html);
            Assert.Contains("Demo Motors", html);
            Assert.Contains("<td>1,200.00</td>", html);
            // 300.00 matches the price 1,200 divided by the amount 4.
            Assert.Contains("<td>300.00</td>", html);
            Assert.Contains("<td>500.00</td>", html);
        }

        [Fact]
        public void CovenanteeBalanceTotalsTheChosenCovenanteesAccountsAndPayments()
        {
            var control = TestEnvironment.CreateControl();
            var db = control.DataAccessor;
            string name = "Balance client " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // A new covenantee with a random name per run, so its balance covers only the two
            // accounts made here.
            int id = db.ExecuteInsertQuery("mp_covenantees", new Dictionary<string, object> { { "name", name }, { "contacts", "" }, { "users_id", 2 } });
            var covenantee = db.GetCovenantee(id);
            CreateAccount(control, covenantee, null, 1000m, 2, 300m);
            CreateAccount(control, covenantee, null, 200m, 1, 0m);

            var form = new CovenanteeBalanceReportForm(control);
            string html = Run(control, ReportTypes.CovenanteeBalance, form,
                fill: f => Find<ComboBox>(f, "covenanteesComboBox").SelectedValue = id);
            Assert.Contains(name, html);
            // 1,200 is the two accounts' 1,000 + 200; -900 is the 300 paid less that 1,200.
            Assert.Contains("<td>1,200.00</td>", html);
            Assert.Contains("<td>-900.00</td>", html);
            Assert.Contains("<td>700.00</td>", html);
        }

        [Fact]
        public void ScheduleReportListsThePeriodsOrdersOfTheSchedule()
        {
            var control = TestEnvironment.CreateControl();
            // The schedule report covers every plan on schedule 2, so a day no other run uses
            // keeps the totals to this plan.
            var day = UniqueDay();
            var plan = CreatePlan(control, 2, 800m, day);
            AddSpot(control, plan, 1, "Retro hour", 20);
            AddSpot(control, plan, 2, "Late offer", 40);
            Place(control, plan, 1, day.AddHours(8), 0);
            Place(control, plan, 1, day.AddDays(2).AddHours(8), 0);
            Place(control, plan, 2, day.AddDays(5).AddHours(8), 0);

            // As the reports menu and the editor's grid report set the form.
            var form = new ScheduleReportForm(control);
            form.SelectedSchedule = control.DataAccessor.GetSchedule(2);
            // The period day to day + 3 takes in spot 1 at day and day + 2 but not spot 2 at day +
            // 5, so "Late offer" is absent and 40 is two airings of 20 s.
            form.SelectPeriod(day, day.AddDays(3));
            form.BlockOccupationType = BlockOccupationType.Seconds;
            string html = Run(control, ReportTypes.Schedule, form);
            Assert.Contains("Retro Radio", html);
            Assert.Contains(plan.Name, html);
            Assert.Contains("Retro hour", html);
            Assert.DoesNotContain("Late offer", html);
            Assert.Contains("<td>40</td>", html);
        }

        [Fact]
        public void TechnicalReportCountsTheDaysReleasesOnTheSchedule()
        {
            var control = TestEnvironment.CreateControl(TestEnvironment.TrafficUserId);
            var day = UniqueDay();
            var plan = CreatePlan(control, 1, 100m, day);
            AddSpot(control, plan, 1, "Night news", 10);
            // On the day spot 1 is placed four times: released twice, not released once and once
            // with no mark; the fifth placement falls on the next day.
            Place(control, plan, 1, day.AddHours(7), 1, true);
            Place(control, plan, 1, day.AddHours(8), 1, true);
            Place(control, plan, 1, day.AddHours(9), 1, false);
            Place(control, plan, 1, day.AddHours(10), 1, null);
            Place(control, plan, 1, day.AddDays(1).AddHours(7), 1, true);
            // Another schedule's spot on the day is not listed.
            var retro = CreatePlan(control, 2, 100m, day);
            AddSpot(control, retro, 1, "Retro jingle", 10);
            // Same day and hour but on schedule 2, which the report for schedule 1 must leave out.
            Place(control, retro, 1, day.AddHours(7), 1, true);

            string html = Run(control, ReportTypes.Technical, new TechnicalReportForm(control), "acceptButton", f =>
            {
                Find<ComboBox>(f, "schedulesComboBox").SelectedValue = 1;
                Find<DateTimePicker>(f, "datePicker").Value = day;
            });
            Assert.Contains("City FM", html);
            Assert.Contains("<td>2</td>", html);
            Assert.Contains("<td>1</td>", html);
            Assert.Contains("Night news", html);
            Assert.DoesNotContain("Retro jingle", html);
            // The date column is the spot's own time, also for a spot not released.
            Assert.Contains(day.AddHours(10).ToShortDateString() + " " + day.AddHours(10).ToShortTimeString(), html);
        }

        [Fact]
        public void PeriodReportsListThePlansPlacedInThePeriodWithTheirSpotsByDateAndPlace()
        {
            var control = TestEnvironment.CreateControl();
            var db = control.DataAccessor;
            var day = UniqueDay();
            // (8 - day of week) % 7 moves to the next Monday or keeps a Monday: Wednesday (3) adds
            // 5, Monday (1) adds 0, Sunday (0) adds 1.
            day = day.AddDays((8 - (int)day.DayOfWeek) % 7);
            var plan = CreatePlan(control, 1, 0m, day);
            // The released cost is set and saved after creation, with the plan's cost left at 0.
            plan.ReleasedCost = 700m;
            db.UpdateMediaPlan(plan);
            CreateAccount(control, plan.Covenantee, plan, 700m, 1, 250m);
            // Type 0 rows link plan numbers 1 and 2 to ph_id 1 and 2 at position 1; the assertions
            // expect these to be "Car dealer summer sale" (15 s) and "Bank deposit" (20 s) from
            // the demo data.
            foreach (short n in new short[] { 1, 2 })
                db.ExecuteInsertQuery("mp_phonograms", new Dictionary<string, object> {
                    { "mediaplan_id", plan.Id }, { "covenantee_id", 1 }, { "type", (short)0 },
                    { "plan_number", n }, { "plan_number_pos", (short)1 }, { "ph_id", (int)n }, { "duration", 0 } });
            // The formal version from a Monday: ph 1 (15 s, released) and ph 2 (20 s) back to back
            // in the 9:15 block, ph 1 on Tuesday, ph 2 on Friday after the period.
            Place(control, plan, 1, day.AddHours(9), 1, true);
            // Only the first placement exists at this point, so the "AND released" filter gives
            // just it a release date; the later placements get none.
            db.ExecuteUpdateQuery("mp_positions", "mediaplans_id = " + plan.Id + " AND released", new Dictionary<string, object> { { "release_date", day.AddHours(9) } });
            Place(control, plan, 2, day.AddHours(9), 1);
            Place(control, plan, 1, day.AddDays(1).AddHours(9), 1);
            Place(control, plan, 2, day.AddDays(4).AddHours(9), 1);

            var html = new Dictionary<ReportTypes, string>();
            foreach (var type in new[] { ReportTypes.OrdersForPeriod, ReportTypes.PlaylistForPeriod, ReportTypes.PlaceForPeriod })
                html[type] = System.Text.RegularExpressions.Regex.Replace(Run(control, type, new ExtendedReport(control, type), "acceptButton", f =>
                {
                    Find<ComboBox>(f, "SchedulesList").SelectedValue = 1;
                    Find<DateTimePicker>(f, "beginDatePicker").Value = day;
                    Find<DateTimePicker>(f, "endDatePicker").Value = day.AddDays(1);
                }), @">\s+<", "><");

            // The plan on each of the two days, its cost over the formal version (70 s at 2.50),
            // what was paid and the debt left of the released cost.
            Assert.Contains("<td>" + plan.Name + "</td><td>Demo Motors</td><td>Boris Sales</td>", html[ReportTypes.OrdersForPeriod]);
            // 175.00 is 70 s (15 + 20 + 15 + 20) at 2.50, and 450.00 is the 700 released cost less
            // the 250 paid; the row must close Monday's table before Tuesday's heading.
            Assert.Contains("<td>175.00</td><td>250.00</td><td>450.00</td></tr></table><h2>" + day.AddDays(1).ToShortDateString(), html[ReportTypes.OrdersForPeriod]);
            // Monday's 9:15 block airs its two spots back to back; the schema keeps no order within a block.
            string monday = html[ReportTypes.PlaylistForPeriod].Split(new[] { "<h2>" }, StringSplitOptions.None)[1];
            // The backreference requires the second spot to start where the first ends, in either
            // order: 09:15:00 + 15 s gives 09:15:15 and then 09:15:35, or 09:15:00 + 20 s gives
            // 09:15:20 and then 09:15:35.
            Assert.Matches("<tr><td>09:15:00</td><td>09:15:(15|20)</td>.*<tr><td>09:15:\\1</td><td>09:15:35</td>", monday);
            Assert.Contains("<td>Car dealer summer sale</td><td>15</td>", monday);
            Assert.Contains("<td>Bank deposit</td><td>20</td>", monday);
            // Three 09:15 rows: two on Monday and one on Tuesday; Friday's lies after the period.
            Assert.Equal(3, html[ReportTypes.PlaylistForPeriod].Split(new[] { "<tr><td>09:15" }, StringSplitOptions.None).Length - 1);
            // Airings in all, in the period, their seconds and the released ones in the period.
            Assert.Contains("<td>Car dealer summer sale</td><td>Clock bound</td><td>1</td><td>2</td><td>2</td><td>30</td><td>1</td>", html[ReportTypes.PlaceForPeriod]);
            Assert.Contains("<td>Bank deposit</td><td>Clock bound</td><td>2</td><td>2</td><td>1</td><td>20</td><td>0</td>", html[ReportTypes.PlaceForPeriod]);

            // With no schedule chosen, the error is reported and no report is made.
            var callback = new RecordingCallback();
            // A separate control for the sales user, with a callback that records the messages the
            // control reports.
            var reporting = TestEnvironment.CreateControl(TestEnvironment.SalesUserId, callback);
            Assert.Null(Run(reporting, ReportTypes.PlaceForPeriod, new ExtendedReport(reporting, ReportTypes.PlaceForPeriod), "acceptButton",
                f => Find<ComboBox>(f, "SchedulesList").SelectedIndex = -1));
            Assert.Contains(callback.Messages, m => m.StartsWith("Error: "));
        }

        /// <summary>
        /// Parameters without a form: ShowDialog always returns OK, values come from the
        /// dictionary, and the table is one fixed row.
        /// </summary>
        class Params : IReportParams
        {
            public Dictionary<string, string> Values = new Dictionary<string, string>();
            public DialogResult ShowDialog() { return DialogResult.OK; }
            /// <summary>
            /// A missing key gives null, unlike "empty", which is set to an empty string.
            /// </summary>
            public string GetValue(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }
            public XmlDocument GetTable() { var d = new XmlDocument(); d.LoadXml("<table><item>row</item></table>"); return d; }
        }

        [Fact]
        public void FieldsFoundInTheXsltAreAskedOfTheUserOnlyWhenTheParametersGiveNone()
        {
            var xslt = new XmlDocument();
            xslt.LoadXml("<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:tractt='" + ReportHelper.TemplateNamespace + "'>"
                + "<tractt:field name='given'>Given</tractt:field><xsl:template match='/'><p><tractt:field name='empty'>Empty</tractt:field>"
                + "<tractt:field name='asked'>Asked</tractt:field></p></xsl:template></xsl:stylesheet>");
            var xml = new XmlDocument();
            xml.LoadXml("<tractt:report xmlns:tractt='" + ReportHelper.TemplateNamespace + "'/>");
            var source = new Params();
            source.Values["given"] = "from the form";
            source.Values["empty"] = "";
            source.Values["unused"] = "not in the xslt";

            var prompts = new List<string>();
            // This timer ticks on the UI thread while a modal prompt runs its message loop; each
            // tick records the title of every modal form, types "typed" and presses its accept
            // button.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // OpenForms is copied first because accepting a prompt closes its form and changes
                // the collection.
                foreach (Form f in new List<Form>(System.Linq.Enumerable.OfType<Form>(Application.OpenForms)))
                {
                    if (f.Modal)
                    {
                        prompts.Add(f.Text);
                        Find<TextBox>(f, "valueTextBox").Text = "typed";
                        f.AcceptButton.PerformClick();
                    }
                }
            };
            timer.Start();
            // GenerateXml blocks while prompts are open, so the timer must be started before it
            // and stopped after.
            XmlDocument result = new Report(xml, xslt, source).GenerateXml(null);
            timer.Stop();

            // Only "asked" lacked a value: "given" had one, and the empty string for "empty"
            // counts as given, so no prompt opens for it; the title reads "name - text".
            Assert.Equal(new[] { "asked - Asked" }, prompts);
            var ns = new XmlNamespaceManager(result.NameTable);
            ns.AddNamespace("t", ReportHelper.TemplateNamespace);
            // Each field from the XSLT, the top-level one included, appears under the report root
            // with the value that was given or typed.
            Assert.Equal("from the form", result.SelectSingleNode("/t:report/t:field[@name='given']", ns).InnerText);
            Assert.Equal("", result.SelectSingleNode("/t:report/t:field[@name='empty']", ns).InnerText);
            Assert.Equal("typed", result.SelectSingleNode("/t:report/t:field[@name='asked']", ns).InnerText);
            // "unused" is not named in the XSLT, so it adds no field even though the parameters
            // hold it.
            Assert.Null(result.SelectSingleNode("//t:field[@name='unused']", ns));
            // The table from GetTable is placed under the report root.
            Assert.Equal("row", result.SelectSingleNode("/t:report/table/item", ns).InnerText);
        }
    }
}
