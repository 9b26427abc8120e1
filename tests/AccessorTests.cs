/*
 * Integration tests that drive MediaPlanDBAccessor against PostgreSQL through the accessor of a
 * MediaPlannerControl built for the sales user, with a RecordingCallback standing in for the host,
 * so every message the code sends to the host is collected. Each fact builds its own covenantees,
 * plans and other rows under names given a short random suffix, so repeated runs do not collide on
 * rows left behind. Most facts finish by asserting that the callback got no message; a few expect
 * exactly one, where a row is refused or repaired. Shared settings and the seeded host phonogram
 * are put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MediaPlanner.DataAccess;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// Each group of MediaPlanDBAccessor methods round-trips through PostgreSQL, through the
    /// accessor of the real control; each T-SQL form the stand-in rewrites is reached through the
    /// accessor method whose given SQL needs it.
    /// </summary>
    public class AccessorTests
    {
        /// <summary>
        /// Collects what the control sends to the host; NoDatabaseErrors reads it, and facts that
        /// expect a message count it and clear it first.
        /// </summary>
        readonly RecordingCallback callback = new RecordingCallback();
        readonly MediaPlannerControl control;
        readonly MediaPlanDBAccessor db;

        /// <summary>
        /// xUnit builds a new instance for each fact, so each fact gets its own control, callback
        /// and accessor.
        /// </summary>
        public AccessorTests()
        {
            control = TestEnvironment.CreateControl(TestEnvironment.SalesUserId, callback);
            db = control.DataAccessor;
        }

        /// <summary>
        /// Appends a space and the first eight hex digits of a new Guid; the "N" format has no
        /// hyphens, so the suffix is always eight hex digits.
        /// </summary>
        static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Reads the covenantee back by the id that AddCovenantee returns, so the returned object
        /// carries values the insert filled in, such as InsertionTime.
        /// </summary>
        Covenantee NewCovenantee()
        {
            var c = new Covenantee { Name = Unique("Cov"), Contacts = "phone 1", Agency = "Agency A",
                ResponsibleManager = db.GetUser(TestEnvironment.SalesUserId) };
            return db.GetCovenantee(db.AddCovenantee(c));
        }

        /// <summary>
        /// Uses the seeded schedule 1 and tariff scale 1 and a one-week span, then reads the plan
        /// back by its new id, as NewCovenantee does.
        /// </summary>
        MediaPlan NewPlan(Covenantee covenantee)
        {
            var plan = new MediaPlan(db) {
                Name = Unique("Plan"), Covenantee = covenantee, Schedule = db.GetSchedule(1),
                TariffScale = db.GetTariffScale(1), User = db.GetUser(TestEnvironment.SalesUserId),
                BeginDate = new DateTime(2026, 3, 2), EndDate = new DateTime(2026, 3, 8),
                Status = MediaPlanStatus.Reserved, Cost = 1000m, Payment = PaymentWay.Agency,
            };
            return db.GetMediaPlan(db.AddMediaPlan(plan));
        }

        /// <summary>
        /// An empty message list is taken to mean that no accessor call reported a failure to the
        /// host.
        /// </summary>
        void NoDatabaseErrors()
        {
            Assert.Empty(callback.Messages);
        }

        [Fact]
        public void CovenanteesRoundTrip()
        {
            Covenantee c = NewCovenantee();
            Assert.Equal("phone 1", c.Contacts);
            Assert.Equal("Agency A", c.Agency);
            Assert.Equal("sales", c.ResponsibleManager.Login);
            // InsertionTime is set when the row is inserted, so it must lie within a few minutes
            // of now.
            Assert.True(DateTime.Now - c.InsertionTime < TimeSpan.FromMinutes(5));

            c.Name = Unique("Renamed");
            c.ResponsibleManager = db.GetUser(TestEnvironment.ChiefUserId);
            db.UpdateCovenantee(c);
            // Reads through the list query rather than GetCovenantee, so the list mapping is
            // checked as well.
            Covenantee read = db.GetCovenantees().Single(x => x.Id == c.Id);
            Assert.Equal(c.Name, read.Name);
            Assert.Equal(TestEnvironment.ChiefUserId, read.ResponsibleManager.Id);
            // DataTable.Select takes a filter expression; the view built for the new manager holds
            // the row, and the one built for the former manager does not.
            Assert.Single(db.CreateCovenanteeTableView(read.ResponsibleManager).Select("id = " + c.Id));
            Assert.Empty(db.CreateCovenanteeTableView(db.GetUser(TestEnvironment.SalesUserId)).Select("id = " + c.Id));

            db.DeleteCovenantee(c);
            Assert.DoesNotContain(db.GetCovenantees(), x => x.Id == c.Id);
            NoDatabaseErrors();
        }

        [Fact]
        public void MediaPlansWithPositionsRoundTrip()
        {
            Covenantee c = NewCovenantee();
            MediaPlan plan = NewPlan(c);
            // With the cache cleared, GetMediaPlan builds a new object; NotSame then shows that
            // the read came from the database and not from the cache.
            db.ClearMediaPlanCache();
            MediaPlan read = db.GetMediaPlan(plan.Id);
            Assert.NotSame(plan, read);
            Assert.Equal(MediaPlanStatus.Reserved, read.Status);
            // A new plan has no previous status.
            Assert.Null(read.PrevStatus);
            Assert.Equal(PaymentWay.Agency, read.Payment);
            Assert.Equal(1000m, read.Cost);
            Assert.Equal("City FM", read.Schedule.Name);
            // the Int32 rule: count(*) comes back as int, as SQL Server gives it
            Assert.Equal(1, db.GetMediaPlansCount(c));
            var p = new Dictionary<string, object> { { "id", c.Id } };
            Assert.IsType<int>(db.SelectScalar("SELECT Count(*) FROM mp_mediaplans where covenantees_id = @id", p));

            read.PrevStatus = MediaPlanStatus.Agreed;
            read.Status = MediaPlanStatus.Approved;
            read.ReservTerm = 5;
            db.UpdateMediaPlan(read);
            // Single works because c has only this one plan at this point.
            Assert.Equal(MediaPlanStatus.Approved, db.GetMediaPlans(c).Single().Status);
            // ReloadMediaPlan reads back the PrevStatus and ReservTerm that the update saved.
            read = db.ReloadMediaPlan(plan.Id);
            Assert.Equal(MediaPlanStatus.Agreed, read.PrevStatus);
            Assert.Equal(5, read.ReservTerm);

            // The phonogram holds one text item of duration 10; UpdatePhonogram stores it together
            // with the inner item.
            var ph = new Phonogram(control) { MediaPlan = read, PlanNumber = 1, Type = TrailerShowType.DirectInclusion, CovenanteeID = c.Id };
            ph.InnerPhonograms.Insert(0, new TextPhonogram { Text = "Buy now", Duration = 10 });
            db.UpdatePhonogram(ph);
            var block = new MediaPlanBlock { GridBlock = new GridBlock(2), MediaPlan = read, User = read.User,
                Date = new DateTime(2026, 3, 3, 9, 15, 0), PositionId = 1 };
            // The same phonogram is placed twice in the block, at indexes 0 and 1, so one block
            // yields two position rows.
            block.Phonograms.Add(new ReferenceSet<Phonogram>.ReferenceItem(ph, 0));
            var bonus = new ReferenceSet<Phonogram>.ReferenceItem(ph, 1);
            block.Phonograms.Add(bonus);
            // The indexer sets a per-item parameter; only the second item is flagged, and the copy
            // check below counts exactly one bonus row.
            bonus["is_bonus"] = true;
            db.UpdateMediaPlanBlock(block);
            List<Position> positions = db.GetPositions(read);
            Assert.Equal(2, positions.Count);
            Assert.All(positions, x => Assert.Equal(block.Date, x.Date));
            Assert.Equal(2, db.GetCountPositions(read));
            Assert.True(db.CheckPhonogramInUse(ph));
            // Both positions fall on one day, so the plan's begin and end dates narrow to that day
            // with no time of day.
            db.RefreshMediaPlanDates(read);
            Assert.Equal(new DateTime(2026, 3, 3), read.BeginDate);
            Assert.Equal(read.BeginDate, read.EndDate);

            // The copy gets a new id and the name "Untitled"; both positions, the bonus flag and
            // the phonogram with its text are copied with it.
            MediaPlan copy = db.CopyMediaPlan(read);
            Assert.NotEqual(read.Id, copy.Id);
            Assert.Equal("Untitled", copy.Name);
            Assert.Equal(2, db.GetCountPositions(copy));
            Assert.Equal("Buy now", db.GetPhonograms(copy).Single().Text);
            Assert.Single(db.Select("SELECT * FROM mp_positions WHERE is_bonus AND mediaplans_id = " + copy.Id).Rows);
            // A plan whose row is refused is not copied, and nothing is written for it.
            decimal? cost = read.Cost;
            // The cost is restored before the count check, so the plan that later steps use is
            // unchanged.
            read.Cost = 1e16m;
            Assert.Null(db.CopyMediaPlan(read));
            read.Cost = cost;
            // Exactly one message comes from the refused copy; clearing it lets the final
            // NoDatabaseErrors see only what follows.
            Assert.Single(callback.Messages);
            callback.Messages.Clear();

            Covenantee other = NewCovenantee();
            // The move changes the copy's covenantee, user and schedule, and the copy's phonograms
            // take the new covenantee's id.
            db.MoveMediaPlan(copy, other, db.GetUser(TestEnvironment.ChiefUserId), db.GetSchedule(2));
            copy = db.GetMediaPlan(copy.Id);
            Assert.Equal(other.Id, copy.Covenantee.Id);
            Assert.Equal(2, copy.Schedule.Id);
            Assert.Equal(other.Id, db.GetPhonograms(other.Id).Single().CovenanteeID);
            Assert.Equal(1, db.CreateMediaPlanTableView(other.Id, null).Rows.Count);

            // stored items (ids of rows): a removed one is deleted, the rest updated
            block = new MediaPlanBlock { GridBlock = new GridBlock(2), MediaPlan = read, User = read.User, Date = block.Date, PositionId = 1 };
            // Each item is built from a stored position's id; ordering by Id makes the removed
            // last item the position with the larger id.
            foreach (Position x in positions.OrderBy(x => x.Id))
                block.Phonograms.Add(new ReferenceSet<Phonogram>.ReferenceItem(ph, x.Id, block.Phonograms.Count));
            block.Phonograms.Remove(block.Phonograms.Last());
            db.UpdateMediaPlanBlock(block);
            // One stored row is left after the update, and deleting the block removes it, so the
            // phonogram is no longer in use.
            Assert.Equal(1, db.GetCountPositions(read));
            db.DeleteMediaPlanBlock(block);
            Assert.Equal(0, db.GetCountPositions(read));
            Assert.False(db.CheckPhonogramInUse(ph));
            db.DeleteMediaPlan(read);
            // The moved copy belongs to the other covenantee, so deleting read leaves c with no
            // plans.
            Assert.Equal(0, db.GetMediaPlansCount(c));
            NoDatabaseErrors();
        }

        [Fact]
        public void PhonogramsWithInnerItemsAndAttributesRoundTrip()
        {
            Covenantee c = NewCovenantee();
            MediaPlan plan = NewPlan(c);
            var ph = new Phonogram(control) { MediaPlan = plan, PlanNumber = 3, Type = TrailerShowType.Sponsoring,
                Covenantee = c, CovenanteeID = c.Id };
            // External phonogram 1 is a seeded host phonogram; its attributes, category and
            // duration are checked below.
            ph.InnerPhonograms.Insert(0, db.GetExternalPhonogram(1));
            ph.InnerPhonograms.Insert(1, new TextPhonogram { Text = "Sponsored by", Duration = 4 });
            db.UpdatePhonogram(ph);

            Phonogram read = db.GetPhonograms(plan).Single();
            // The highest plan number among the plan's phonograms is 3, the only one stored.
            Assert.Equal(3, db.GetMaxPlanNumber(plan));
            Assert.Equal(TrailerShowType.Sponsoring, read.Type);
            Assert.Equal(2, read.InnerPhonograms.Count);
            var external = (ExternalPhonogram)read.InnerPhonograms.Items.First();
            Assert.Equal("Car dealer summer sale", external.Name);
            // The phonogram's duration is the sum of its inner items: 15 from the external item
            // and 4 from the text.
            Assert.Equal(15 + 4, read.Duration);
            Assert.Equal("Commercial", external.Category);
            Assert.Equal("Auto", external.Activity);
            Assert.Equal("Studio voice", external.Cast);
            Assert.Equal("Male", external.Voice);
            // The attribute values are sorted before comparing, so the order in which they come
            // back does not matter.
            Assert.Equal(new[] { "Auto", "Commercial", "Male", "Studio voice" },
                read.Attributes.Values.Select(v => v.Text).OrderBy(s => s));
            Assert.Equal(read.Id, db.GetPhonograms(c.Id).Single().Id);
            Assert.Equal(2, db.CreateTrailersTableViewForCovenantee(c.Id).Rows.Count);
            Assert.Contains(db.GetAttributes(), a => a.Name == "Vocal");

            // These are the ids the recording callback hands back as the user's pick;
            // GetExternalPhonograms returns phonograms with exactly those ids.
            callback.TrailersToPick = new[] { 3, 7 };
            Assert.Equal(new[] { 3, 7 }, db.GetExternalPhonograms(control).Select(x => x.Id).OrderBy(x => x));

            // UPDATE … FROM … JOIN: the linked row takes the host phonogram's new duration
            object original = db.Select("SELECT duration FROM ph WHERE id = 1").Rows[0][0];
            // ExecuteUpdateQuery takes a table, a where clause and the column values, and here
            // changes the seeded host row 1, which other facts also read.
            var durationOf1 = new Dictionary<string, object> { { "duration", 21000 } };
            db.ExecuteUpdateQuery("ph", "id = 1", durationOf1);
            try
            {
                // Copies each host phonogram's duration into the plan rows linked to it.
                db.UpdatePhonogramsDuration();
                Assert.Equal(21000, (int)db.Select("SELECT duration FROM mp_phonograms WHERE ph_id = 1 AND mediaplan_id = " + plan.Id).Rows[0][0]);
            }
            finally
            {
                // The saved value is written back even when the check fails, so the seeded row
                // stays as other facts expect it.
                durationOf1["duration"] = original;
                db.ExecuteUpdateQuery("ph", "id = 1", durationOf1);
            }

            // Removing the text item and saving must delete its stored inner row, not only drop it
            // from memory.
            ReferenceSet<IPhonogramItem>.ReferenceItem text = read.InnerPhonograms.Last();
            read.InnerPhonograms.Remove(text);
            db.UpdatePhonogram(read);
            // ReloadPhonograms rereads the plan's phonograms, so the single inner item seen next
            // comes from the database.
            plan.ReloadPhonograms();
            Assert.Single(plan.Phonograms.Single().InnerPhonograms);

            db.DeletePhonogram(plan.Phonograms.Single());
            Assert.Empty(db.GetPhonograms(plan));
            NoDatabaseErrors();
        }

        [Fact]
        public void ShowRowWithoutHostPhonogramBecomesSponsoring()
        {
            MediaPlan plan = NewPlan(NewCovenantee());
            // The row is written directly, as type Show with no host phonogram, and bypasses the
            // accessor's own checks; plan_number is a short because the type column below also
            // reads back as a short.
            db.ExecuteInsertQuery("mp_phonograms", new Dictionary<string, object> {
                { "mediaplan_id", plan.Id }, { "type", TrailerShowType.Show.Value }, { "plan_number", (short)1 },
                { "text", "lost" }, { "duration", 5 } });
            // Reading such a row turns it into Sponsoring and sends one message to the host.
            Assert.Equal(TrailerShowType.Sponsoring, db.GetPhonograms(plan).Single().Type);
            Assert.Single(callback.Messages);
            // The repair is written back as well: the stored row has the Sponsoring type and empty
            // text.
            DataRow row = db.Select("SELECT * FROM mp_phonograms WHERE mediaplan_id = " + plan.Id).Rows[0];
            Assert.Equal(TrailerShowType.Sponsoring.Value, (short)row["type"]);
            Assert.Equal("", row["text"]);
        }

        [Fact]
        public void CreateAttributeTwiceAddsOneRow()
        {
            // Removing the space gives a nick of "N" and eight hex digits, with no blanks.
            string nick = Unique("N").Replace(" ", "");
            db.CreateAttribute("Mood", nick, 1);
            // The same nick under another name adds no row and sends no message; the first name is
            // kept.
            db.CreateAttribute("Mood again", nick, 1);
            NoDatabaseErrors();
            var p = new Dictionary<string, object> { { "nick", nick } };
            Assert.Equal("Mood", db.Select("SELECT name FROM attribs WHERE nick = @nick", p).Rows.Cast<DataRow>().Single()[0]);
        }

        [Fact]
        public void DiscountTypesAndValuesRoundTrip()
        {
            var type = new DiscountType { Name = Unique("Type"), ApplyMethod = DiscountApplyMethod.Manual };
            type = db.GetDiscountType(db.AddDiscountType(type));
            Assert.Equal(DiscountApplyMethod.Manual, type.ApplyMethod);
            Assert.Contains(db.GetDiscountTypes(), t => t.Id == type.Id);

            TariffScale scale = db.GetTariffScale(2);
            var value = new DiscountValue { Name = Unique("Value"), TariffScale = scale, DefaultValue = 5,
                MinValue = 1, MaxValue = 9, ApplyMethod = DiscountApplyMethod.NotApply, Type = type };
            value = db.GetDiscountValue(db.AddDiscountValue(value));
            Assert.Equal(9, value.MaxValue);
            Assert.Equal(type.Id, value.Type.Id);
            // Clearing the type and saving stores no type, so the reread value has a null Type.
            value.Type = null;
            value.DefaultValue = 7;
            db.UpdateDiscountValue(value);
            DiscountValue read = db.GetDiscountValues(scale).Single(v => v.Id == value.Id);
            Assert.Null(read.Type);
            Assert.Equal(7, read.DefaultValue);

            MediaPlan plan = NewPlan(NewCovenantee());
            // AddUsedDiscount returns the new id; the UsedDiscount built from that id refers to
            // the stored row, so the update changes it instead of adding another.
            var used = new UsedDiscount(read) { MediaPlan = plan, Value = 6 };
            used = new UsedDiscount(db.AddUsedDiscount(used)) { Discount = read, MediaPlan = plan, Value = 8 };
            db.UpdateUsedDiscount(used);
            UsedDiscount readUsed = db.ReloadMediaPlan(plan.Id).UsedDiscounts.Single();
            Assert.Equal(8, readUsed.Value);
            Assert.Equal(plan.Id, db.GetUsedDiscounts(read).Single().MediaPlan.Id);
            // The used discount is removed before its value, and the value before its type.
            db.DeleteUsedDiscount(used);
            Assert.Empty(db.GetUsedDiscounts(read));

            db.DeleteDiscountValue(read);
            db.DeleteDiscountType(type);
            Assert.DoesNotContain(db.GetDiscountValues(scale), v => v.Id == value.Id);
            Assert.DoesNotContain(db.GetDiscountTypes(), t => t.Id == type.Id);
            NoDatabaseErrors();
        }

        [Fact]
        public void TariffScalesWithBaseCostsAndStepTariffingRoundTrip()
        {
            // The scale count before the insert, compared again after the scale is deleted.
            int count = db.TariffScaleCount();
            var scale = new TariffScale { BeginDate = new DateTime(2026, 6, 1), Type = TariffScaleType.ForStepping,
                MaxDiscountPercent = 20, ExchangeRate = 1.25m, Schedule = db.GetSchedule(2) };
            scale = db.GetTariffScale(db.AddTariffScale(scale));
            Assert.Equal(count + 1, db.TariffScaleCount());
            Assert.Equal(TariffScaleType.ForStepping, scale.Type);
            Assert.Equal(1.25m, scale.ExchangeRate);
            Assert.Equal(20m, scale.MaxDiscountPercent);
            scale.MaxDiscountPercent = 15;
            db.UpdateTariffScale(scale);
            Assert.Equal(15m, db.GetTariffScales(db.GetSchedule(2)).Single(s => s.Id == scale.Id).MaxDiscountPercent);

            // The BaseCost built from the returned id updates the same row, so only one Monday
            // cost exists, with the new cost and show type.
            var monday = new BaseCost { TariffScale = scale, Day = Day.Monday, Hour = 8, Cost = 3.5m, ShowType = TrailerShowType.Show };
            monday = new BaseCost(db.AddBaseCost(monday)) { TariffScale = scale, Day = Day.Monday, Hour = 8, Cost = 4.75m, ShowType = TrailerShowType.DirectInclusion };
            db.UpdateBaseCost(monday);
            // Day.FromDate keeps the calendar date, read back below through Day.DateTime.
            db.AddBaseCost(new BaseCost { TariffScale = scale, Day = Day.FromDate(new DateTime(2026, 12, 31)), Hour = 23, Cost = 9m, ShowType = TrailerShowType.Show });
            // Ordering by hour (8 before 23) puts the Monday cost first.
            List<BaseCost> costs = db.GetBaseCosts(scale).OrderBy(b => b.Hour).ToList();
            Assert.Equal(2, costs.Count);
            Assert.Equal(Day.Monday, costs[0].Day);
            Assert.Equal(4.75m, costs[0].Cost);
            Assert.Equal(TrailerShowType.DirectInclusion, costs[0].ShowType);
            Assert.Equal(new DateTime(2026, 12, 31), costs[1].Day.DateTime);
            db.DeleteBaseCost(costs[0]);
            Assert.Single(db.GetBaseCosts(scale));

            // As with base costs, the item built from the returned id replaces the first range, 0
            // to 20 with ratio 1.5, by 0 to 25 with ratio 1.25.
            var step = new StepTariffingItem { TariffScaleId = scale.Id, MinDuration = 0, MaxDuration = 20, Ratio = 1.5m };
            step = new StepTariffingItem(db.AddStepTariffingScale(step)) { TariffScaleId = scale.Id, MinDuration = 0, MaxDuration = 25, Ratio = 1.25m };
            db.UpdateStepTariffingScale(step);
            db.AddStepTariffingScale(new StepTariffingItem { TariffScaleId = scale.Id, MinDuration = 26, MaxDuration = 60, Ratio = 0.8m });
            List<StepTariffingItem> steps = db.GetStepTariffingList(scale.Id).OrderBy(s => s.MinDuration).ToList();
            Assert.Equal(new[] { 25m, 60m }, steps.Select(s => s.MaxDuration));
            Assert.Equal(1.25m, steps[0].Ratio);
            db.DeleteStepTariffingScale(steps[1]);
            Assert.Single(db.GetStepTariffingList(scale.Id));
            // This overload takes the scale and removes every step item left for it.
            db.DeleteStepTariffingScale(scale);
            Assert.Empty(db.GetStepTariffingList(scale.Id));

            db.DeleteTariffScale(scale);
            // Deleting the scale brings the count back to its starting value.
            Assert.Equal(count, db.TariffScaleCount());
            NoDatabaseErrors();
        }

        [Fact]
        public void AccountsAndPaymentsRoundTrip()
        {
            Covenantee c = NewCovenantee();
            MediaPlan plan = NewPlan(c);
            Organization org = db.GetOrganization(db.AddOrganization(new Organization { Name = Unique("Org"), Covenantee = c }));
            var account = new Account { Covenantee = c, Organization = org, Mediaplan = plan, Number = "A-1",
                Date = new DateTime(2026, 3, 1), Price = 1000m, Amount = 12 };
            account = db.GetAccount(db.AddAccount(account));
            Assert.Equal(12, account.Amount);
            Assert.Equal(plan.Id, account.Mediaplan.Id);
            Assert.Equal(account.Id, db.GetAccounts(c, org).Single().Id);
            Assert.Equal(account.Id, db.GetAccounts(c, org, plan).Single().Id);
            // Passing null for both organization and plan matches no account, unlike the
            // one-argument overload used below.
            Assert.Empty(db.GetAccounts(c, null, null));
            Assert.Equal(account.Id, db.GetAccounts(plan).Single().Id);
            account.Number = "A-2";
            // A null amount is stored and read back as null.
            account.Amount = null;
            db.UpdateAccount(account);
            Assert.Null(db.GetAccounts(c).Single().Amount);

            var payment = new Payment { Account = account, PaymentDate = new DateTime(2026, 3, 5), Price = 300m, OrderNumber = "P1" };
            payment = db.GetPayment(db.AddPayment(payment));
            payment.Price = 400m;
            db.UpdatePayment(payment);
            Assert.Equal(400m, db.GetPayments(account).Single().Price);
            // PaymentsSum reads the account's payments through the accessor; after the update the
            // only payment is 400.
            Assert.Equal(400m, account.PaymentsSum(db));
            Assert.Equal("A-2", db.CreatePaymentsTableView(c.Id).Rows[0]["account_number"]);
            Assert.Single(db.CreatePaymentsTableView(c.Id, account.Id).Rows);
            // The accounts view adds a computed PaymentsSum column and the organization's name to
            // each row.
            DataRow view = db.CreateAccountsTableView(c.Id).Rows[0];
            Assert.Equal(400m, view["PaymentsSum"]);
            Assert.Equal(org.Name, view["organizationName"]);
            Assert.Single(db.CreateAccountsTableView(plan).Rows);

            // the sum of the plan's payments read by the code: balance = cost - payments
            DataRow planRow = db.CreateMediaPlanTableView(c.Id, null).Rows[0];
            Assert.Equal("A-2", planRow["bills"]);
            Assert.Equal(400m, planRow["payments"]);
            // With cost 1000 and payments 400, the balance is 1000 - 400 = 600.
            Assert.Equal(600m, planRow["balance"]);

            db.DeletePayment(payment);
            Assert.Empty(db.GetPayments(account));
            db.DeleteAccount(account);
            Assert.Empty(db.GetAccounts(c));
            NoDatabaseErrors();
        }

        [Fact]
        public void OrganizationsAndTheirAttributesRoundTrip()
        {
            Covenantee c = NewCovenantee();
            var org = new Organization { Name = Unique("Org"), Covenantee = c };
            org = db.GetOrganization(db.AddOrganization(org));
            org.Name = Unique("Org renamed");
            db.UpdateOrganization(org);
            Assert.Equal(org.Name, db.GetOrganizations(c).Single().Name);

            var attr = new OrganizationAttribute { Organization = org, Name = "INN", Value = "123" };
            attr = db.GetOrganizationAttribute(db.AddOrganizationAttribute(attr));
            Assert.Equal("123", attr.Value);
            // A null attribute value is saved and comes back as an empty string.
            attr.Value = null;
            db.UpdateOrganizationAttribute(attr);
            Assert.Equal("", db.GetOrganizationAttributes(org).Single().Value);
            db.DeleteOrganizationAttribute(attr);
            Assert.Empty(db.GetOrganizationAttributes(org));

            db.DeleteOrganization(org);
            // Once the organization is deleted, GetOrganization returns null rather than throwing.
            Assert.Null(db.GetOrganization(org.Id));
            Assert.Empty(db.GetOrganizations(c));
            NoDatabaseErrors();
        }

        [Fact]
        public void ComponentSettingsSaveAndLoadThroughTheDatabaseAndTheSettingsNode()
        {
            // The currency and interval read here are restored in the finally block, because later
            // facts share the stored settings.
            MediaPlannerComponentSettings settings = control.Settings;
            string currency = settings.CurrencyName;
            int interval = settings.MinNonRepeatableInterval.Value;
            try
            {
                settings.CurrencyName = "EUR";
                settings.MinNonRepeatableInterval.Value = 1234;
                settings.MediaPlanDefaultPeriodView = 3;
                settings.FullCellColor = Color.FromArgb(255, 1, 2, 3);
                settings.MediaPlanStatuses[MediaPlanStatus.Closed] = false;
                // An in-memory settings node that stands in for the host's node; its Values
                // dictionary is read and written directly below.
                var node = new MemorySettingsNode();
                settings.Save(db, node);
                // Saving twice must not add a second row; the check on mp_settings counts exactly
                // one currencyName row.
                settings.Save(db, node);
                MediaPlannerComponentSettings loaded = MediaPlannerComponentSettings.Load(db, node);
                NoDatabaseErrors();
                Assert.Equal("EUR", loaded.CurrencyName);
                Assert.Equal(1234, loaded.MinNonRepeatableInterval.Value);
                Assert.Equal(3, loaded.MediaPlanDefaultPeriodView);
                Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), loaded.FullCellColor.ToArgb());
                Assert.False(loaded.MediaPlanStatuses[MediaPlanStatus.Closed]);
                Assert.Equal("EUR", db.GetSetting<string>("currencyName").Value);
                Assert.Single(db.Select("SELECT * FROM mp_settings WHERE name = 'currencyName'").Rows);

                // A node value of another type leaves the default; a stored blob of a type that no
                // setting is made of is not read back, so none is made.
                using (var stream = new MemoryStream())
                {
                    // A serialized string is stored under keys whose readers expect a color and
                    // shortcuts, so each load finds a value of the wrong type.
                    new BinaryFormatter().Serialize(stream, "of another version");
                    node.Values[@"MediaPlanLocalSettings\fullCellColor"] = Convert.ToBase64String(stream.ToArray());
                    node.Values[@"MediaPlanLocalSettings\ShortCuts"] = Convert.ToBase64String(stream.ToArray());
                }
                loaded = MediaPlannerComponentSettings.Load(db, node);
                // The wrong-typed color falls back to the default color.
                Assert.Equal(loaded.DefaultFullCellColor.ToArgb(), loaded.FullCellColor.ToArgb());
                // The wrong-typed shortcuts fall back to one entry for each ShortCutType value.
                Assert.Equal(Enum.GetValues(typeof(ShortCutType)).Length, loaded.ShortCuts.ToArray().Length);
                string name = Unique("probe");
                // The Probe instance is serialized into the database under a new, unique name.
                db.UpdateSetting(new Setting<Probe>(-1, name) { Value = new Probe() });
                // Made is static, so it is reset just before the read; it turns true only if a
                // Probe is deserialized.
                Probe.Made = false;
                Assert.Null(db.GetSetting<Probe>(name).Value);
                Assert.False(Probe.Made);
            }
            finally
            {
                settings.CurrencyName = currency;
                settings.MinNonRepeatableInterval.Value = interval;
                // The interval is written back to the database by itself; Save is then called with
                // no node.
                db.UpdateSetting(settings.MinNonRepeatableInterval);
                settings.Save(db, null);
            }
        }

        /// <summary>
        /// Serializable so that it can be stored as a setting; its deserialization callback sets
        /// the static flag that the settings fact inspects.
        /// </summary>
        [Serializable]
        public class Probe
        {
            public static bool Made;

            [OnDeserialized]
            void Deserialized(StreamingContext context)
            {
                Made = true;
            }
        }

        [Fact]
        public void AttributesAreEqualByIdNameAndValuesAndHashAlike()
        {
            // Builds two separate but equal attributes, each with id 4 and one value with id 9.
            Func<PhonogramAttribute> make = () =>
            {
                var attribute = new PhonogramAttribute(4) { Name = "Voice" };
                attribute.Values.Add(new PhonogramAttributeValue(9, attribute) { Text = "Male" });
                return attribute;
            };
            PhonogramAttribute a = make(), b = make();
            Assert.True(a == b);
            Assert.True(a.Values[0] == b.Values[0]);
            // Equal attributes must also hash alike, so a lookup with b finds the key stored under
            // a.
            Assert.True(new Dictionary<PhonogramAttribute, int> { { a, 1 } }.ContainsKey(b));
            // The == operator accepts null on either side without throwing.
            Assert.False(null == a);
            Assert.True((PhonogramAttribute)null == null);
            // Changing a value's text makes the attributes unequal, so values take part in
            // equality.
            b.Values[0].Text = "Female";
            Assert.False(a == b);
        }

        [Fact]
        public void AChangedReferenceEntryIsFoundByItsIdAndTheOldOneIsRemoved()
        {
            // AddParameter declares a named per-item parameter, given 0 here, which each entry
            // then holds.
            var set = new ReferenceSet<string>();
            set.AddParameter("version", 0);
            set.Add("first");
            set.Add("second");
            ReferenceSet<string>.ReferenceItem old = set[0];
            // Change puts a new entry at index 0 with its own id; the old entry is marked removed
            // and is no longer found by id.
            set.Change(0, "replaced");
            ReferenceSet<string>.ReferenceItem changed = set[0];
            Assert.Same(changed, set.GetById(changed.Id));
            Assert.Null(set.GetById(old.Id));
            // The new entry holds 0 for the parameter, and removing it leaves only "second".
            Assert.True(set.IsRemoved(old));
            Assert.Equal(0, changed["version"]);
            Assert.True(set.Remove(changed));
            Assert.Equal(new[] { "second" }, set.Items);
        }

        [Fact]
        public void AddClosedDayTwiceKeepsOneRow()
        {
            // A random day within a span of 3000 days, so reruns rarely meet a row that an earlier
            // run left behind.
            var day = new ClosedDay { ScheduleId = 2, Day = new DateTime(2030, 1, 1).AddDays(new Random().Next(3000)) };
            db.AddClosedDay(day);
            // A second add of the same day sends no message, and Single below shows only one row
            // exists.
            db.AddClosedDay(day);
            NoDatabaseErrors();
            ClosedDay read = db.GetClosedDays(2).Single(d => d.Day == day.Day);
            Assert.DoesNotContain(db.GetClosedDays(1), d => d.Day == day.Day);
            db.DeleteClosedDay(read);
            Assert.DoesNotContain(db.GetClosedDays(2), d => d.Day == day.Day);
        }

        [Fact]
        public void ReportTemplatesRoundTrip()
        {
            ReportTemplate template = AvailableReports.GetReportByType(ReportTypes.PlaceForPeriod);
            var excel = new ReportApplication("excel", ApplicationTypes.excel) { XmlTemplate = "<x/>", XsltTemplate = "<t/>", IsActive = true };
            var word = new ReportApplication("winword", ApplicationTypes.word) { XmlTemplate = "<w/>", XsltTemplate = "" };
            // AddReportTemplate returns the id of the row stored for that one application.
            excel.Id = db.AddReportTemplate(template, excel);
            word.Id = db.AddReportTemplate(template, word);
            template.ReportApplications.Add(excel);
            template.ReportApplications.Add(word);

            // Reading by the excel row's id gives its report type and that single application.
            ReportTemplate read = db.GetReportTemplate(excel.Id);
            Assert.Equal(ReportTypes.PlaceForPeriod, read.ReportType);
            Assert.Equal("<x/>", read.ReportApplications.Single().XmlTemplate);
            Assert.True(read.ReportApplications.Single().IsActive);

            word.XmlTemplate = "<w2/>";
            // Updating the template rewrites the row of each application it holds, so the word row
            // gets the new XML.
            db.UpdateReportTemplate(template);
            Assert.Equal("<w2/>", db.GetReportTemplate(word.Id).ReportApplications.Single().XmlTemplate);
            // one template per report type, each application type once (the seeded rows come first)
            ReportTemplate merged = db.GetReportTemplates().Single(t => t.ReportType == ReportTypes.PlaceForPeriod);
            Assert.Equal(3, merged.ReportApplications.Select(a => a.ApplicationType).Distinct().Count());
            Assert.Equal(3, merged.ReportApplications.Count);

            db.DeleteReportTemplate(template);
            // Both application rows are gone after the template is deleted.
            Assert.Empty(db.Select(string.Format("SELECT * FROM mp_reports WHERE id IN ({0}, {1})", excel.Id, word.Id)).Rows);
            NoDatabaseErrors();
        }

        [Fact]
        public void UsersWithGroupsAndSchedules()
        {
            // The seeded chief user belongs to exactly one group, the chief managers' group.
            User chief = db.GetUser(TestEnvironment.ChiefUserId);
            Assert.Equal("Anna Chief", chief.FullName);
            Assert.True(chief.Groups.Single().IsChiefManagersGroup());
            Assert.True(db.GetGroupsOfUser(db.GetUser(TestEnvironment.TrafficUserId)).Single().IsTrafficManagersGroup());
            // users outside the predefined groups are left out
            Assert.Equal(new[] { 1, 2, 3 }, db.GetUsers().Select(u => u.Id).OrderBy(i => i));
            Assert.Equal(new[] { "City FM", "Retro Radio" }, db.GetSchedules().Select(s => s.Name).OrderBy(s => s));
        }
    }
}
