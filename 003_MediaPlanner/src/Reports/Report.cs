using System.Collections.Generic;
using System.Xml;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Az XML és az XSLT alapján előállít egy riportot.
    /// XML fájllal kitöltött XSLT/1.0
    /// XML/XSLT fájlból szöveget állít elő
    /// </summary>
    class Report
    {
        /// <summary>
        /// Az XML wrapper "üres sablonja".
        /// </summary>
        private XmlDocument xmlTemplate;
        /// <summary>
        /// Az XSL transzformáció üres sablonja.
        /// </summary>
        private XmlDocument xsltTemplate;
        /// <summary>
        /// A paraméterek megadására szolgáló interfész, mely biztosítja a paraméterek adatait.
        /// </summary>
        private IReportParams paramDataSource;
        /// <summary>
        /// XML wrapper property-je.
        /// </summary>
        public XmlDocument XMLTemplate
        {
            get { return xmlTemplate; }
            set { xmlTemplate = value; }
        }
        
        /// <summary>
        /// XSLT property-je.
        /// </summary>
        public XmlDocument XSLTTemplate
        {
            get { return xsltTemplate; }
            set { xsltTemplate = value; }
        }

        /// <summary>
        /// A paraméter beállítására szolgáló interfész property-je.
        /// </summary>
        public IReportParams ParamDataSource
        {
            get { return paramDataSource; }
            set { paramDataSource = value; }
        }

        public Report ()
        {
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="xmlT">XML wrapper</param>
        /// <param name="xsltT">XSLT wrapper</param>
        /// <param name="paramSource">Paraméterek</param>
        public Report(XmlDocument xmlT, XmlDocument xsltT, IReportParams paramSource)
        {
            xmlTemplate = xmlT;
            xsltTemplate = xsltT;
            paramDataSource = paramSource;
        }

        /// <summary>
        /// Fills the XML template with a value for every "tractt:field" found in the XSLT template.
        /// Each field is looked up in the parameter source, and the user is asked only when that
        /// lookup returns null.
        /// </summary>
        public XmlDocument GenerateXml(DataAccess.MediaPlanDBAccessor dataAccessor)
        {
            // Works on the stored XSLT template itself, so the template and parameter source must
            // be set before this is called.
            Dictionary<string, string> allXslVars = new Dictionary<string, string>();
            Dictionary<string, string> paramVars = new Dictionary<string, string>();

            ReportHelper.GetVars(xsltTemplate.ChildNodes, "tractt:field", ref allXslVars);

            foreach (KeyValuePair<string, string> k in allXslVars)
            {
                // A null result means the parameter source has no value for this field. An empty
                // string counts as a value and is used as it is.
                string paramValue = paramDataSource.GetValue(k.Key);

                if (paramValue == null)
                {
                    // The prompt shows the key followed by the text collected with it, so the user
                    // can tell which field is being asked for.
                    paramVars[k.Key] = ReportHelper.GetByUser(k.Key + " - " + k.Value);
                }
                else
                {
                    paramVars[k.Key] = paramValue;
                }
            }

            // Only the keys collected from the XSLT reach Combine, together with the table of the
            // same parameter source.
            return ReportHelper.Combine(paramVars, this.xmlTemplate, paramDataSource.GetTable());
        }
    }
}
