using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using Dspot_Plugin;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Builds a report: shows its parameter form, fills the XML template of the active application
    /// through <see cref="Report"/>, transforms it with that application's XSLT, writes the result
    /// to a file and opens the file with the application.
    /// </summary>
    public static class ReportHelper
    {
        /// <summary>
        /// The namespace of the template elements (tractt:field and the report wrapper).
        /// </summary>
        public const string TemplateNamespace = "urn:www.vendor.example:digispot2:report-template";

        /// <summary>
        /// Makes the report of the given type. With showParams the parameter form is shown first and
        /// a cancelled form makes no report.
        /// </summary>
        public static void CallReport(MediaPlannerControl component, ReportTypes reportType, IReportParams reportParams, bool showParams)
        {
            if (showParams && reportParams.ShowDialog() != DialogResult.OK)
                return;

            ReportApplication application = GetActiveApplication(component, reportType);
            if (application == null)
            {
                component.SendMessage(PluginMessageType.Error, Resources.Str_ReportCreateError);
                return;
            }

            try
            {
                XmlDocument xml = new XmlDocument();
                xml.LoadXml(application.XmlTemplate);
                XmlDocument xslt = new XmlDocument();
                xslt.LoadXml(application.XsltTemplate);

                Report report = new Report(xml, xslt, reportParams);
                XmlDocument data = report.GenerateXml(component.DataAccessor);

                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(xslt);

                string fileName = Path.Combine(Path.GetTempPath(),
                    string.Format("{0}_{1:yyyyMMdd_HHmmss_fff}{2}", reportType, DateTime.Now, GetExtension(application.ApplicationType)));
                using (XmlWriter writer = XmlWriter.Create(fileName, transform.OutputSettings))
                    transform.Transform(data, writer);

                ProcessStartInfo startInfo = new ProcessStartInfo(application.ExeApplication, "\"" + fileName + "\"");
                startInfo.UseShellExecute = false;
                Process.Start(startInfo);
            }
            catch (Exception e)
            {
                component.SendMessage(PluginMessageType.Error, Resources.Str_ReportCreateError + " " + e.Message);
            }
        }

        /// <summary>
        /// The application marked active among the stored templates of the report type; null when
        /// the type has no template or none is active.
        /// </summary>
        static ReportApplication GetActiveApplication(MediaPlannerControl component, ReportTypes reportType)
        {
            ReportTemplate template = component.DataAccessor.GetReportTemplates().Find(
                delegate(ReportTemplate t) { return t.ReportType == reportType; });
            if (template == null)
                return null;
            return template.ReportApplications.Find(
                delegate(ReportApplication app) { return app.IsActive; });
        }

        static string GetExtension(ApplicationTypes type)
        {
            switch (type)
            {
                case ApplicationTypes.excel:
                    return ".xls";
                case ApplicationTypes.word:
                    return ".doc";
                default:
                    return ".html";
            }
        }

        /// <summary>
        /// Collects, from the nodes and all their descendants, the elements named nodeName: the
        /// key is their "name" attribute, the value their text.
        /// </summary>
        public static void GetVars(XmlNodeList nodes, string nodeName, ref Dictionary<string, string> vars)
        {
            foreach (XmlNode node in nodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                if (node.Name == nodeName)
                {
                    XmlAttribute name = node.Attributes["name"];
                    if (name != null)
                        vars[name.Value] = node.InnerText;
                }
                GetVars(node.ChildNodes, nodeName, ref vars);
            }
        }

        /// <summary>
        /// Asks the user for the value of a field; the prompt names the field.
        /// </summary>
        public static string GetByUser(string prompt)
        {
            using (Form form = new Form())
            {
                Label label = new Label();
                TextBox textBox = new TextBox();
                Button okButton = new Button();

                form.Text = prompt;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new System.Drawing.Size(320, 90);
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                label.Text = prompt;
                label.SetBounds(10, 10, 300, 20);
                textBox.Name = "valueTextBox";
                textBox.SetBounds(10, 32, 300, 20);
                okButton.Text = "OK";
                okButton.DialogResult = DialogResult.OK;
                okButton.SetBounds(235, 60, 75, 23);
                form.Controls.AddRange(new Control[] { label, textBox, okButton });
                form.AcceptButton = okButton;

                form.ShowDialog();
                return textBox.Text;
            }
        }

        /// <summary>
        /// A copy of the XML template with a tractt:field element for each variable and the table's
        /// root element added under its root.
        /// </summary>
        public static XmlDocument Combine(Dictionary<string, string> vars, XmlDocument xmlTemplate, XmlDocument table)
        {
            XmlDocument result = (XmlDocument)xmlTemplate.CloneNode(true);
            XmlElement root = result.DocumentElement;
            foreach (KeyValuePair<string, string> var in vars)
            {
                XmlElement field = result.CreateElement("tractt", "field", TemplateNamespace);
                field.SetAttribute("name", var.Key);
                field.InnerText = var.Value;
                root.AppendChild(field);
            }
            if (table != null && table.DocumentElement != null)
                root.AppendChild(result.ImportNode(table.DocumentElement, true));
            return result;
        }

        /// <summary>
        /// A column of a table row: an element with the given name and text.
        /// </summary>
        public static XmlNode CreateColumn(XmlDocument doc, string name, string value)
        {
            XmlNode column = doc.CreateElement(name);
            column.InnerText = value;
            return column;
        }
    }
}
