/*
 * Holds settings for a report application: an executable name, an application type, XML and XSLT
 * template strings and an active flag. The strings default to empty and the flag to false.
 * Applications builds a fixed set of three entries, with the executable names iexplore, excel and
 * winword, and finds one by type.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    public class ReportApplication : BusinessEntity
    {
        private bool isActive;
        private ApplicationTypes applicationType;
        private string exeApplication = string.Empty;
        private string xmlTemplate = string.Empty;
        private string xsltTemplate = string.Empty;

        public ReportApplication()
        {
        }

        public ReportApplication(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Sets only the executable name and type; the other fields keep their defaults, and the
        /// base is built without an id.
        /// </summary>
        public ReportApplication(string exeAppName, ApplicationTypes appType)
        {
            exeApplication = exeAppName;
            applicationType = appType;
        }

        /// <summary>
        /// The enum member's name, e.g. "excel" for ApplicationTypes.excel.
        /// </summary>
        public string ApplicationName
        {
            get { return applicationType.ToString(); }
        }
        
        public string ExeApplication
        {
            get { return exeApplication; }
            set { exeApplication = value; }
        }

        public string XmlTemplate
        {
            get { return xmlTemplate; }
            set { xmlTemplate = value; }
        }

        public string XsltTemplate
        {
            get { return xsltTemplate; }
            set { xsltTemplate = value; }
        }

        public ApplicationTypes ApplicationType
        {
            get { return applicationType; }
            set { applicationType = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
    }

    public class Applications
    {
        /// <summary>
        /// The private constructor keeps the class from being created; only its static members are
        /// used.
        /// </summary>
        Applications() { }

        /// <summary>
        /// Each call creates new objects, so changes made to a returned entry are not seen by later
        /// calls.
        /// </summary>
        public static List<ReportApplication> GetApplications()
        {
            ReportApplication[] apps = new ReportApplication[]
            {
                new ReportApplication("iexplore",ApplicationTypes.iexplorer),
                new ReportApplication("excel",ApplicationTypes.excel),
                new ReportApplication("winword",ApplicationTypes.word)
            };
            return new List<ReportApplication>(apps);
        }

        public static ReportApplication GetApplicationByType(ApplicationTypes type)
        {
            // Returns the first entry of that type, or null when the type is not among the three.
            return GetApplications().Find(delegate(ReportApplication application){ return application.ApplicationType == type; });
        }
    }
}
