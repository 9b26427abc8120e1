using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A report kind with the applications that open it; each application row keeps its own
    /// templates in mp_reports.
    /// </summary>
    public class ReportTemplate
    {
        private readonly ReportTypes reportType;
        private readonly string name;
        private readonly List<ReportApplication> reportApplications = new List<ReportApplication>();

        public ReportTemplate(ReportTypes reportType, string name)
        {
            this.reportType = reportType;
            this.name = name;
        }

        public ReportTypes ReportType
        {
            get { return reportType; }
        }

        public string Name
        {
            get { return name; }
        }

        public List<ReportApplication> ReportApplications
        {
            get { return reportApplications; }
        }
    }
}
