/*
 * Edits a single payment in a modal dialog. The constructor binds the covenantee's accounts to the
 * drop-down, shown by number and keyed by id. It then either loads an existing payment by id into
 * the controls or starts a new one dated today. On OK the inputs are validated, the creation or
 * each changed field is logged, the values are copied into the held payment, and the payment is
 * added or updated through the data accessor before the dialog reports OK. Editing the price or
 * picking another account clears the matching error mark.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;

namespace MediaPlanner.Forms
{
	/// <summary>
	/// A payment against one of the covenantee's accounts: the account, the order number, the date
	/// and the sum. OK adds a new payment or stores the changed one.
	/// </summary>
	public class PaymentForm : Form
	{
		private MediaPlannerControl component;
		/// <summary>
		/// The payment being edited. Its IsNew result chooses between logging a creation and
		/// logging changes, and between adding and updating.
		/// </summary>
		private Payment payment;

		private IContainer components;
		private Label accountLabel;
		private ComboBox accountComboBox;
		private Label orderNumberLabel;
		private TextBox orderNumberTextBox;
		private Label paymentDateLabel;
		private DateTimePicker paymentDatePicker;
		private Label priceLabel;
		private TextBox priceTextBox;
		private Label currencyLabel;
		private Button okButton;
		private Button cancelButton;
		private ErrorProvider eP;

		/// <summary>
		/// A new payment of the covenantee.
		/// </summary>
		public PaymentForm(MediaPlannerControl component, Covenantee covenantee)
			: this(component, covenantee, -1)
		{}

		/// <summary>
		/// A paymentId of -1 starts a new payment. Any other value is loaded through the data
		/// accessor.
		/// </summary>
		public PaymentForm(MediaPlannerControl component, Covenantee covenantee, int paymentId)
		{
			InitializeComponent();
			this.component = component;

			// With no covenantee the list is empty, so nothing can be selected and validation
			// rejects OK.
			List<Account> accounts = covenantee != null ? component.DataAccessor.GetAccounts(covenantee) : new List<Account>();
			accountComboBox.DataSource = accounts;
			accountComboBox.DisplayMember = "Number";
			accountComboBox.ValueMember = "Id";
			currencyLabel.Text = component.Settings.CurrencyName;

			if (paymentId != -1)
			{
				payment = component.DataAccessor.GetPayment(paymentId);
				// SelectedValue matches against ValueMember, so the account list has to be bound
				// before the payment is loaded.
				accountComboBox.SelectedValue = payment.Account.Id;
				orderNumberTextBox.Text = payment.OrderNumber;
				paymentDatePicker.Value = payment.PaymentDate;
				// "N2" gives two decimals with group separators for the current culture, e.g.
				// 1234.5 becomes 1,234.50 in an English culture. Decimal.Parse reads that form
				// back.
				priceTextBox.Text = payment.Price.ToString("N2");
				okButton.Text = Properties.Resources.Str_AcceptChanges;
			}
			else
			{
				payment = new Payment();
				paymentDatePicker.Value = DateTime.Now.Date;
			}
		}

		/// <summary>
		/// Binds the payment to one account (the bill form's own) and keeps it from being changed.
		/// </summary>
		public void FixedAccount(int accountId)
		{
			// Call this after construction, because the constructor is what binds the account
			// list.
			accountComboBox.SelectedValue = accountId;
			accountComboBox.Enabled = false;
		}

		/// <summary>
		/// Checks every input without stopping at the first failure, so each bad control gets its
		/// own mark. Returns true only when an account is selected and the price parses as a
		/// decimal.
		/// </summary>
		private bool ValidateData()
		{
			bool result = true;
			if (accountComboBox.SelectedItem == null)
			{
				eP.SetError(accountComboBox, Properties.Resources.Str_EmptyAccountError);
				result = false;
			}
			decimal price;
			// Text made only of whitespace counts as empty and gets the empty-value message, not
			// the invalid one.
			if (priceTextBox.Text.Trim() == String.Empty)
			{
				eP.SetError(priceTextBox, Properties.Resources.Str_EmptyInputValue);
				result = false;
			}
			else if (!Decimal.TryParse(priceTextBox.Text, out price))
			{
				eP.SetError(priceTextBox, Properties.Resources.Str_InvalidInputValue);
				result = false;
			}
			return result;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (!ValidateData())
				return;
			Account account = (Account)accountComboBox.SelectedItem;
			// This parse gets the same text that ValidateData just accepted with TryParse.
			decimal price = Decimal.Parse(priceTextBox.Text);
			string orderNumber = orderNumberTextBox.Text.Trim();
			// Only the date part is kept, so the comparison with the stored date ignores the time
			// of day.
			DateTime date = paymentDatePicker.Value.Date;
			// Payments whose account has no media plan are logged with an empty plan id.
			string mpId = account.Mediaplan != null ? account.Mediaplan.Id.ToString() : "";

			// The log compares the stored payment with the controls, so it comes before the
			// fields are overwritten.
			if (payment.IsNew())
				component.WriteLog(mpId, "{CreatePayment}", String.Format("{0} {1} {2}", account.Number, orderNumber, price), Actions.CreatePayment);
			else
			{
				// Each changed field gets its own entry with old and new values, and unchanged
				// fields get none. E.g. a price going from 100 to 120 logs "100" and "120" as a
				// cost change.
				if (payment.Account.Id != account.Id)
					component.WriteLog(mpId, payment.Account.Number, account.Number, Actions.ChangePaymentBill);
				if (payment.OrderNumber != orderNumber)
					component.WriteLog(mpId, payment.OrderNumber, orderNumber, Actions.ChangePaymentNumber);
				if (payment.PaymentDate != date)
					component.WriteLog(mpId, payment.PaymentDate.ToString(), date.ToString(), Actions.ChangePaymentDate);
				if (payment.Price != price)
					component.WriteLog(mpId, payment.Price.ToString(), price.ToString(), Actions.ChangePaymentCost);
			}

			payment.Account = account;
			payment.OrderNumber = orderNumber;
			payment.PaymentDate = date;
			payment.Price = price;

			// The id returned by AddPayment is stored back, so the held payment stops counting as
			// new.
			if (payment.IsNew())
				payment.Id = component.DataAccessor.AddPayment(payment);
			else
				component.DataAccessor.UpdatePayment(payment);

			// Setting DialogResult closes the modal dialog. On a failed validation it is left
			// unset, so the dialog stays open.
			DialogResult = DialogResult.OK;
		}

		private void priceTextBox_TextChanged(object sender, EventArgs e)
		{
			// An empty string removes the error mark.
			eP.SetError(priceTextBox, String.Empty);
		}

		private void accountComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			eP.SetError(accountComboBox, String.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.accountLabel = new Label();
			this.accountComboBox = new ComboBox();
			this.orderNumberLabel = new Label();
			this.orderNumberTextBox = new TextBox();
			this.paymentDateLabel = new Label();
			this.paymentDatePicker = new DateTimePicker();
			this.priceLabel = new Label();
			this.priceTextBox = new TextBox();
			this.currencyLabel = new Label();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.eP = new ErrorProvider(this.components);
			((ISupportInitialize)(this.eP)).BeginInit();
			this.SuspendLayout();
			// 
			// accountLabel
			// 
			this.accountLabel.Location = new Point(12, 15);
			this.accountLabel.Size = new Size(100, 20);
			this.accountLabel.Name = "accountLabel";
			this.accountLabel.Text = "Account:";
			// 
			// accountComboBox
			// 
			this.accountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.accountComboBox.Location = new Point(120, 12);
			this.accountComboBox.Size = new Size(180, 21);
			this.accountComboBox.Name = "accountComboBox";
			this.accountComboBox.SelectedIndexChanged += new EventHandler(this.accountComboBox_SelectedIndexChanged);
			// 
			// orderNumberLabel
			// 
			this.orderNumberLabel.Location = new Point(12, 43);
			this.orderNumberLabel.Size = new Size(100, 20);
			this.orderNumberLabel.Name = "orderNumberLabel";
			this.orderNumberLabel.Text = "Order number:";
			// 
			// orderNumberTextBox
			// 
			this.orderNumberTextBox.Location = new Point(120, 40);
			this.orderNumberTextBox.Size = new Size(180, 20);
			this.orderNumberTextBox.MaxLength = 50;
			this.orderNumberTextBox.Name = "orderNumberTextBox";
			// 
			// paymentDateLabel
			// 
			this.paymentDateLabel.Location = new Point(12, 71);
			this.paymentDateLabel.Size = new Size(100, 20);
			this.paymentDateLabel.Name = "paymentDateLabel";
			this.paymentDateLabel.Text = "Date:";
			// 
			// paymentDatePicker
			// 
			this.paymentDatePicker.Format = DateTimePickerFormat.Short;
			this.paymentDatePicker.Location = new Point(120, 68);
			this.paymentDatePicker.Size = new Size(180, 20);
			this.paymentDatePicker.Name = "paymentDatePicker";
			// 
			// priceLabel
			// 
			this.priceLabel.Location = new Point(12, 99);
			this.priceLabel.Size = new Size(100, 20);
			this.priceLabel.Name = "priceLabel";
			this.priceLabel.Text = "Sum:";
			// 
			// priceTextBox
			// 
			this.priceTextBox.Location = new Point(120, 96);
			this.priceTextBox.Size = new Size(180, 20);
			this.priceTextBox.Name = "priceTextBox";
			this.priceTextBox.TextChanged += new EventHandler(this.priceTextBox_TextChanged);
			// 
			// currencyLabel
			// 
			this.currencyLabel.Location = new Point(306, 99);
			this.currencyLabel.Size = new Size(60, 20);
			this.currencyLabel.Name = "currencyLabel";
			// 
			// okButton
			// 
			this.okButton.Location = new Point(210, 132);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(291, 132);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			// 
			// eP
			// 
			this.eP.ContainerControl = this;
			// 
			// PaymentForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(380, 167);
			this.Controls.Add(this.accountLabel);
			this.Controls.Add(this.accountComboBox);
			this.Controls.Add(this.orderNumberLabel);
			this.Controls.Add(this.orderNumberTextBox);
			this.Controls.Add(this.paymentDateLabel);
			this.Controls.Add(this.paymentDatePicker);
			this.Controls.Add(this.priceLabel);
			this.Controls.Add(this.priceTextBox);
			this.Controls.Add(this.currencyLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PaymentForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Payment";
			((ISupportInitialize)(this.eP)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
