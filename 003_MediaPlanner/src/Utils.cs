/*
 * Static helpers for the user interface. Four methods map object-model enum values to display
 * text: fixed English words for conflicts, and resource strings for plan status, payment way and
 * placement method. Each falls back to the enum's own name for a value without a case. EachDay
 * yields calendar days lazily, GetControls walks a control tree depth first, and the methods share
 * no state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner
{
    /// <summary>
    /// Общие вспомогательные методы: названия значений перечислений для показа пользователю,
    /// перебор дней и элементов управления.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Conflict texts are literal strings in the code and do not come from the resources,
        /// unlike the other three mappings.
        /// </summary>
        public static string ConflictToString(Conflicts conflict)
        {
            switch (conflict)
            {
                case Conflicts.CrossedTrailer:
                    return "Crossed spots";
                case Conflicts.IncorrectOrder:
                    return "Incorrect order";
                case Conflicts.CutPhonogram:
                    return "Spot cut";
                case Conflicts.IdenticalPhonogram:
                    return "Identical spots";
                case Conflicts.BreakTime:
                    return "Break time";
                case Conflicts.InnerOrderConflict:
                    return "Inner order conflict";
                case Conflicts.StaticSpotInBlock:
                    return "Static spot in block";
                case Conflicts.OverplanVisualDiscr:
                    return "Overplanned";
                default:
                    // An unlisted value shows the enum's member name, or its number when it
                    // matches no named member.
                    return conflict.ToString();
            }
        }

        /// <summary>
        /// Each listed status maps to its own resource string, read through the generated Resources
        /// class at call time.
        /// </summary>
        public static string MediaPlanStatusToString(MediaPlanStatus status)
        {
            switch (status)
            {
                case MediaPlanStatus.None:
                    return Resources.Str_MediaPlanNoneStatus;
                case MediaPlanStatus.Agreed:
                    return Resources.Str_MediaPlanAgreedStatus;
                case MediaPlanStatus.Reserved:
                    return Resources.Str_MediaPlanReservedStatus;
                case MediaPlanStatus.Approved:
                    return Resources.Str_MediaPlanApprovedStatus;
                case MediaPlanStatus.ToAir:
                    return Resources.Str_MediaPlanToAirStatus;
                case MediaPlanStatus.Blocked:
                    return Resources.Str_MediaPlanBlockedStatus;
                case MediaPlanStatus.Closed:
                    return Resources.Str_MediaPlanClosedStatus;
                default:
                    return status.ToString();
            }
        }

        /// <summary>
        /// Follows the same pattern as the status mapping: a resource text for each listed way, and
        /// the enum name for any other.
        /// </summary>
        public static string PaymentWayToString(PaymentWay paymentWay)
        {
            switch (paymentWay)
            {
                case PaymentWay.Barter:
                    return Resources.Str_PaymentWay_Barter;
                case PaymentWay.Promo:
                    return Resources.Str_PaymentWay_Promo;
                case PaymentWay.Agency:
                    return Resources.Str_PaymentWay_Agency;
                case PaymentWay.DirectSale:
                    return Resources.Str_PaymentWay_DirectSale;
                case PaymentWay.RegionalSale:
                    return Resources.Str_PaymentWay_RegionalSale;
                default:
                    return paymentWay.ToString();
            }
        }

        /// <summary>
        /// Each listed placement method has its own resource text; an unlisted one shows the enum
        /// name.
        /// </summary>
        public static string PlacementMethodToString(TrailerPlacementMethod method)
        {
            switch (method)
            {
                case TrailerPlacementMethod.ClockBound:
                    return Resources.Str_ClockBound;
                case TrailerPlacementMethod.Unbound:
                    return Resources.Str_Unbound;
                case TrailerPlacementMethod.FirstInBlock:
                    return Resources.Str_FirstInBlock;
                case TrailerPlacementMethod.SecondInBlock:
                    return Resources.Str_SecondInBlock;
                case TrailerPlacementMethod.ThirdInBlock:
                    return Resources.Str_ThirdInBlock;
                case TrailerPlacementMethod.LastInBlock:
                    return Resources.Str_LastInBlock;
                default:
                    return method.ToString();
            }
        }

        /// <summary>
        /// Every day from the first to the last date, both included, without time.
        /// </summary>
        public static IEnumerable<DateTime> EachDay(DateTime from, DateTime to)
        {
            // Times are cut from both ends first, so day 1 23:00 to day 2 01:00 yields two days.
            // When the end day comes before the start day, nothing is yielded. As an iterator, the
            // method reads its arguments only when enumeration starts.
            for (DateTime day = from.Date; day <= to.Date; day = day.AddDays(1))
                yield return day;
        }

        /// <summary>
        /// The controls inside the parent at every depth, each before its own children.
        /// </summary>
        public static IEnumerable<Control> GetControls(Control parent)
        {
            // Pre-order: each control is yielded before the controls nested in it, and nothing is
            // read until the caller enumerates.
            foreach (Control control in parent.Controls)
            {
                yield return control;
                // The recursion reaches any depth, and each level nests one more iterator, so a
                // deeply nested control passes through one iterator per level above it.
                foreach (Control child in GetControls(control))
                    yield return child;
            }
        }
    }
}
