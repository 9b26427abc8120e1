/*
 * Parameter dialog for the covenantee balance report: the user picks a covenantee from a
 * drop-down, and the report then reads named values through GetValue and per-account rows through
 * GetTable. Both methods read the selected covenantee's accounts and their payments from
 * component.DataAccessor on every call. The covenantee list is loaded in the explicit
 * IReportParams.ShowDialog, so the selection is empty until that has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Parameters of the covenantee balance: the covenantee whose accounts and payments are
    /// totalled.
    /// </summary>
    public partial class CovenanteeBalanceReportForm : Form, IReportParams
    {
        private readonly MediaPlannerControl component;

        public CovenanteeBalanceReportForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            // The combo box holds Covenantee objects, showing Name and keeping Id as the value;
            // SelectedCovenantee relies on the items being Covenantee.
            covenanteesComboBox.ValueMember = "Id";
            covenanteesComboBox.DisplayMember = "Name";
        }

        public Covenantee SelectedCovenantee
        {
            // Null when nothing is selected or the list is empty.
            get { return covenanteesComboBox.SelectedItem as Covenantee; }
        }

        #region IReportParams Members

        DialogResult IReportParams.ShowDialog()
        {
            // The form is made once and shown again, so the list is read when it is shown.
            covenanteesComboBox.DataSource = component.DataAccessor.GetCovenantees();
            return this.ShowDialog();
        }

        /// <summary>
        /// The covenantee's name, the sum of its accounts, of their payments, and the balance
        /// (payments less accounts).
        /// </summary>
        public string GetValue(string key)
        {
            Covenantee covenantee = SelectedCovenantee;
            if (covenantee == null)
                return null;
            decimal accountsSum = 0;
            decimal paymentsSum = 0;
            // Both sums are recomputed for every key, so a report asking for four keys reads the
            // accounts four times.
            foreach (Account account in component.DataAccessor.GetAccounts(covenantee))
            {
                // An account with no sum counts as 0. Example: sums 100 and null with payments 40
                // and 0 give accounts-sum 100.00, payments-sum 40.00 and balance -60.00.
                accountsSum += account.Sum ?? 0;
                paymentsSum += account.PaymentsSum(component.DataAccessor);
            }
            switch (key)
            {
                case "covenantee":
                    return covenantee.Name;
                case "accounts-sum":
                    return accountsSum.ToString("N2");
                case "payments-sum":
                    return paymentsSum.ToString("N2");
                case "balance":
                    return (paymentsSum - accountsSum).ToString("N2");
            }
            // An unknown key gives null, as does an empty selection.
            return null;
        }

        /// <summary>
        /// A row for each account of the covenantee: number, date, plan, sum, paid and debt.
        /// </summary>
        public XmlDocument GetTable()
        {
            XmlDocument result = new XmlDocument();
            XmlNode table = result.AppendChild(result.CreateElement("table"));
            // With nothing selected the result is an empty table element rather than null.
            if (SelectedCovenantee == null)
                return result;
            foreach (Account account in component.DataAccessor.GetAccounts(SelectedCovenantee))
            {
                decimal sum = account.Sum ?? 0;
                decimal paid = account.PaymentsSum(component.DataAccessor);
                XmlNode item = table.AppendChild(result.CreateElement("item"));
                item.AppendChild(ReportHelper.CreateColumn(result, "number", account.Number));
                item.AppendChild(ReportHelper.CreateColumn(result, "date", account.Date != null ? account.Date.Value.ToShortDateString() : string.Empty));
                item.AppendChild(ReportHelper.CreateColumn(result, "mediaplan", account.Mediaplan != null ? account.Mediaplan.Name : string.Empty));
                item.AppendChild(ReportHelper.CreateColumn(result, "sum", sum.ToString("N2")));
                item.AppendChild(ReportHelper.CreateColumn(result, "payed", paid.ToString("N2")));
                // Debt is sum less paid, the opposite sign of the balance in GetValue.
                item.AppendChild(ReportHelper.CreateColumn(result, "debt", (sum - paid).ToString("N2")));
            }
            return result;
        }

        #endregion
    }
}
