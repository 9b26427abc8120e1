/*
 * Serves a report generator, through IReportParams, with the data of one account. GetValue answers
 * named keys with text for the account's fields and its paid total, and GetTable builds a one-row
 * XML table of the account's line. The account is fixed when the form is built and is read afresh
 * on each call. Optional parts that are null give empty strings rather than exceptions.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Parameters of the request on account: the account, its covenantee, organization, plan, sum
    /// and payments.
    /// </summary>
    public partial class RequestOnAccountReportForm : Form, IReportParams
    {
        private readonly MediaPlannerControl component;
        private readonly Account account;

        /// <summary>
        /// Gets the account by id from the control's data accessor and hands it to the other
        /// constructor, which reads its fields at once.
        /// </summary>
        public RequestOnAccountReportForm(MediaPlannerControl component, int accountId)
            : this(component, component.DataAccessor.GetAccount(accountId))
        {
        }

        public RequestOnAccountReportForm(MediaPlannerControl component, Account account)
        {
            InitializeComponent();
            this.component = component;
            this.account = account;
            // Number, short date and covenantee name are joined by single spaces. A missing date
            // keeps its slot, so number 17 without a date shows as 17, two spaces, then the name.
            accountLabel.Text = string.Format("{0} {1} {2}", account.Number,
                account.Date != null ? account.Date.Value.ToShortDateString() : string.Empty,
                account.Covenantee != null ? account.Covenantee.Name : string.Empty);
        }

        #region IReportParams Members

        DialogResult IReportParams.ShowDialog()
        {
            return this.ShowDialog();
        }

        /// <summary>
        /// An unknown key gives null, while a known field that is unset gives an empty string.
        /// </summary>
        public string GetValue(string key)
        {
            switch (key)
            {
                case "number":
                    return account.Number;
                case "date":
                    return account.Date != null ? account.Date.Value.ToShortDateString() : string.Empty;
                case "covenantee":
                    return account.Covenantee != null ? account.Covenantee.Name : string.Empty;
                case "organization":
                    return account.Organization != null ? account.Organization.Name : string.Empty;
                case "mediaplan":
                    return account.Mediaplan != null ? account.Mediaplan.Name : string.Empty;
                case "amount":
                    return account.Amount != null ? account.Amount.Value.ToString() : string.Empty;
                case "sum":
                    // N2 gives two decimals with the culture's group separator, e.g. 1234.5
                    // becomes 1,234.50 in an English culture.
                    return account.Sum != null ? account.Sum.Value.ToString("N2") : string.Empty;
                case "payed":
                    // The paid total is computed through the data accessor on every call, and it
                    // has no empty case.
                    return account.PaymentsSum(component.DataAccessor).ToString("N2");
            }
            return null;
        }

        /// <summary>
        /// The account's line: the plan it bills with its period, the count of spots, the price of
        /// one spot and the sum.
        /// </summary>
        public XmlDocument GetTable()
        {
            XmlDocument result = new XmlDocument();
            XmlNode table = result.AppendChild(result.CreateElement("table"));
            XmlNode item = table.AppendChild(result.CreateElement("item"));
            MediaPlan plan = account.Mediaplan;
            item.AppendChild(ReportHelper.CreateColumn(result, "service", plan == null ? string.Empty
                : string.Format("{0} ({1} - {2})", plan.Name, plan.BeginDate.ToShortDateString(), plan.EndDate.ToShortDateString())));
            item.AppendChild(ReportHelper.CreateColumn(result, "amount", account.Amount != null ? account.Amount.Value.ToString() : string.Empty));
            // The unit price is sum over amount, taken only when a sum is set and the amount is
            // above zero. A null amount makes the comparison false, so no division by zero
            // happens; sum 1500 with amount 12 gives 125.00.
            item.AppendChild(ReportHelper.CreateColumn(result, "price", account.Sum != null && account.Amount > 0
                ? (account.Sum.Value / account.Amount.Value).ToString("N2") : string.Empty));
            item.AppendChild(ReportHelper.CreateColumn(result, "sum", account.Sum != null ? account.Sum.Value.ToString("N2") : string.Empty));
            return result;
        }

        #endregion
    }
}
