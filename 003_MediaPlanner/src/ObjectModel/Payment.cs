/*
 * Records one payment made against an account, with its date, price and order number as plain
 * read/write state.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    public class Payment : BusinessEntity
    {
        private Account account;
        private DateTime paymentDate;
        private decimal price;
        private string orderNumber;

        /// <summary>
        /// Счет (инвойс). На основании него может быть создано несколько платежей (payments)
        /// </summary>
        internal Account Account
        {
            get { return this.account; }
            set { this.account = value; }
        }

        /// <summary>
        /// Дата платежа
        /// </summary>
        public DateTime PaymentDate
        {
            get { return this.paymentDate; }
            set { this.paymentDate = value; }
        }

        /// <summary>
        /// Цена
        /// </summary>
        public decimal Price
        {
            get { return this.price; }
            set { this.price = value; }
        }

        /// <summary>
        /// Kept as free text; no format or uniqueness is checked here.
        /// </summary>
        public string OrderNumber
        {
            get { return orderNumber; }
            set { orderNumber = value; }
        }

        /// <summary>
        /// Leaves PaymentDate at DateTime's default and Price at zero until they are set; the id
        /// overload only forwards the id.
        /// </summary>
        public Payment()
        { }

        public Payment(int id) : base(id) { }
    }
}
