/*
 * Models the day rule a schedule entry applies to: any day, workdays, weekends, one weekday, or
 * one calendar date. The static constructor builds ten shared instances and indexes them by Value;
 * FromValue looks them up, and FromDate makes a new instance bound to a date. IsThatDate tests a
 * real date against the rule, and CompareTo orders rules by accuracy rate so that narrower rules
 * sort first.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.Properties;
using System.Threading;

namespace MediaPlanner.ObjectModel
{
    public class Day : IComparable<Day>
    {
        public static readonly Day AnyDay;
        public static readonly Day Workday;
        public static readonly Day Weekend;
        public static readonly Day Monday;
        public static readonly Day Tuesday;
        public static readonly Day Wednesday;
        public static readonly Day Thursday;
        public static readonly Day Friday;
        public static readonly Day Saturday;
        public static readonly Day Sunday;

        private static readonly Dictionary<int, Day> days;
        public static int SpecificDayValue;

        private readonly string description;
        private readonly int value;
        /// <summary>
        /// Lower means narrower: 5 for a date, 10 for a weekday, 50 for workday or weekend, 100 for
        /// any day.
        /// </summary>
        private readonly short accuracyRate;
        private DateTime? dateTime = null;

        static Day()
        {
            // Weekday names come from the current thread's culture when the class is first used.
            // They stay fixed afterwards, since descriptions are readonly.
            AnyDay = new Day(10, Resources.Str_AnyDay, 100);
            Workday = new Day(0, Resources.Str_WorkDay, 50);
            Weekend = new Day(1, Resources.Str_Weekend, 50);
            Monday = new Day(2, GetDayName(DayOfWeek.Monday), 10);
            Tuesday = new Day(3, GetDayName(DayOfWeek.Tuesday), 10);
            Wednesday = new Day(4, GetDayName(DayOfWeek.Wednesday), 10);
            Thursday = new Day(5, GetDayName(DayOfWeek.Thursday), 10);
            Friday = new Day(6, GetDayName(DayOfWeek.Friday), 10);
            Saturday = new Day(7, GetDayName(DayOfWeek.Saturday), 10);
            Sunday = new Day(8, GetDayName(DayOfWeek.Sunday), 10);

            days = new Dictionary<int, Day>();

            days.Add(AnyDay.Value, AnyDay);
            days.Add(Workday.Value, Workday);
            days.Add(Weekend.Value, Weekend);
            days.Add(Monday.Value, Monday);
            days.Add(Tuesday.Value, Tuesday);
            days.Add(Wednesday.Value, Wednesday);
            days.Add(Thursday.Value, Thursday);
            days.Add(Friday.Value, Friday);
            days.Add(Saturday.Value, Saturday);
            days.Add(Sunday.Value, Sunday);
            SpecificDayValue = 9;
        }

        private Day(int value, String description, short accuracyRate)
        {
            this.value = value;
            this.description = description;
            this.accuracyRate = accuracyRate;
        }

        public static IEnumerable<Day> PredefinedDays
        {
            get { return days.Values; }
        }

        public int Value
        {
            get { return value; }
        }

        public DateTime? DateTime
        {
            get { return dateTime; }
        }

        /// <summary>
        /// Throws KeyNotFoundException for any value that is not a predefined day, including
        /// SpecificDayValue, because date days are never added to the dictionary.
        /// </summary>
        public static Day FromValue(int value)
        {
            return days[value];
        }

        public static Day FromDate(DateTime date)
        {
            // Only day and month go into the description, so two dates a year apart are Equal, and
            // IsThatDate matches the date every year.
            return new Day(SpecificDayValue, date.ToString("dd.MM"), 5) { dateTime = date };
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            Day d = (Day)obj;
            return d.value == value && d.description == description;
        }

        public override int GetHashCode()
        {
            return value ^ description.GetHashCode();
        }

        public override String ToString()
        {
            return description;
        }

        public bool IsThatDate(DateTime date)
        {
            // This is a reference comparison, because == is not overloaded; only the shared AnyDay
            // instance passes.
            if (this == AnyDay) return true;
            if (dateTime != null && value == SpecificDayValue)
            {
                return dateTime.Value.Day == date.Day && dateTime.Value.Month == date.Month;
            }
            DayOfWeek dayOfWeek = date.DayOfWeek;
            bool workDay = dayOfWeek >= DayOfWeek.Monday && dayOfWeek <= DayOfWeek.Friday;
            bool weekEnd = dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday;
            // Weekday values are DayOfWeek plus one, so Monday's 2 minus 1 gives DayOfWeek.Monday
            // (1). Sunday's 8 minus 1 is 7, which is no DayOfWeek, hence the separate value 8
            // check. Weekend's 1 gives 0, which is Sunday and still a weekend day.
            return dayOfWeek == (DayOfWeek)value - 1
                || this == Workday && workDay
                || this == Weekend && weekEnd
                || value == 8 && dayOfWeek == DayOfWeek.Sunday;
        }

        public int CompareTo(Day other)
        {
            if (other == null) throw new ArgumentNullException();
            // An ascending sort puts a date (5) before Monday (10), Monday before Workday (50),
            // and Workday before AnyDay (100).
            return accuracyRate.CompareTo(other.accuracyRate);
        }

        static string GetDayName(DayOfWeek dayOfWeek)
        {
            return Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetDayName(dayOfWeek);
        }
    }
}
