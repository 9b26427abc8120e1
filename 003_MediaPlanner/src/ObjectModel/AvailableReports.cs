using System.Collections.Generic;
using MediaPlanner.Properties;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// The reports the planner knows. Each call builds fresh templates without applications, so
    /// callers may fill them.
    /// </summary>
    public static class AvailableReports
    {
        public static List<ReportTemplate> GetReports()
        {
            return new List<ReportTemplate>
            {
                new ReportTemplate(ReportTypes.AirCertificate, Resources.Str_Report_MediaPlanAirCertificate),
                new ReportTemplate(ReportTypes.RequestOnAccount, Resources.Str_Report_RequestOnAccount),
                new ReportTemplate(ReportTypes.CovenanteeBalance, Resources.Str_Report_CovenanteeBalance),
                new ReportTemplate(ReportTypes.Technical, Resources.Str_Report_Technical),
                new ReportTemplate(ReportTypes.MediaPlan, Resources.Str_Report_MediaPlan),
                new ReportTemplate(ReportTypes.Schedule, Resources.Str_Report_Schedule),
                new ReportTemplate(ReportTypes.OrdersForPeriod, Resources.Str_Report_OrdersForPeriod),
                new ReportTemplate(ReportTypes.PlaylistForPeriod, Resources.Str_Report_PlaylistForPeriod),
                new ReportTemplate(ReportTypes.PlaceForPeriod, Resources.Str_Report_PlaceForPeriod),
            };
        }

        /// <summary>
        /// A fresh template of the given kind, or null when the kind is unknown.
        /// </summary>
        public static ReportTemplate GetReportByType(ReportTypes type)
        {
            return GetReports().Find(delegate(ReportTemplate template) { return template.ReportType == type; });
        }
    }
}
