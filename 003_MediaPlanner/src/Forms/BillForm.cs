/*
 * Runs the dialog that creates or edits an account for a covenantee, with its payer organization,
 * optional media plan, count, amount and payments. The constructor binds the covenantee list; that
 * binding and each later covenantee change refill the organization and media plan lists through
 * the selection handlers. Load then copies a stored account's own values over whatever the
 * selected plan filled in. The count, amount and average-price boxes recompute one another under
 * the shared editing flag. Saving validates the numbers, logs each changed field of a stored
 * account, copies the controls into the account and adds or updates it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using MediaPlanner.Reports;

namespace MediaPlanner.Forms
{
	public class BillForm : Form
	{
		/// <summary>
		/// Account being edited; an Id of -1 is treated throughout as not yet stored, which decides
		/// add versus update, logging and whether payments may be managed.
		/// </summary>
		private Account account;
		/// <summary>
		/// Supplies the data accessor, settings, logging and permission checks used by every
		/// handler.
		/// </summary>
		private MediaPlannerControl component;
		/// <summary>
		/// Last parsed count, average and amount, kept in step so that average = amount / count (0
		/// when count is 0) and amount = count * average.
		/// </summary>
		private decimal rentCount;
		private decimal averagePrice;
		private decimal rentAmount;
		/// <summary>
		/// Re-entrancy guard: while one of the three number boxes is rewriting another, the other's
		/// TextChanged handler returns at once instead of recalculating back.
		/// </summary>
		private bool editing;
		private MediaPlannerControl parentControl;

		private IContainer components;
		private Label billNumberLabel;
		private TextBox billNumberTextBox;
		private Label billDateLabel;
		private DateTimePicker billDatePicker;
		private GroupBox covenanteeGroupBox;
		private ComboBox organizationComboBox;
		private Label organizationLabel;
		private ComboBox covenanteeComboBox;
		private Label covenanteeNameLabel;
		private GroupBox rentGroupBox;
		private TextBox rentAmountTextBox;
		private Label rentAmountLabel;
		private TextBox rentCountTextBox;
		private Label rentCountLabel;
		private Button createButton;
		private Button cancelButton;
		private Label currencyLabel;
		private ErrorProvider eP;
		private DataGridView paymentGrid;
		private Button addPaymentBtn;
		private Button removePaymentBtn;
		private Button changePaymentBtn;
		private GroupBox mediaPlanGroupBox;
		private ComboBox mediaPlanComboBox;
		private Label mediaPlanLabel;
		private Button RequestOnAccountBtn;
		private TextBox midlePricetextBox;
		private Label label1;
		/// <summary>
		/// Its Name is the cell key GetSelectedPayment uses to read the payment id bound from the
		/// "id" column.
		/// </summary>
		private DataGridViewTextBoxColumn paymentIdColumn;
		private DataGridViewTextBoxColumn account_numberColumn;
		private DataGridViewTextBoxColumn payment_date;
		private DataGridViewTextBoxColumn price;
		private DataGridViewTextBoxColumn order_number;

		/// <summary>
		/// Opens a blank new account with nothing preselected.
		/// </summary>
		public BillForm(MediaPlannerControl component, MediaPlannerControl parentControl)
			: this(component, null, null, -1, parentControl)
		{}

		/// <summary>
		/// Opens the stored account with this Id.
		/// </summary>
		public BillForm(MediaPlannerControl component, int accountId, MediaPlannerControl parentControl)
			: this(component, null, null, accountId, parentControl)
		{}

		/// <summary>
		/// Preselects this plan and its covenantee; mediaPlan must not be null because its
		/// Covenantee is read in the chain call.
		/// </summary>
		public BillForm(MediaPlannerControl component, MediaPlan mediaPlan, MediaPlannerControl parentControl)
			: this(component, mediaPlan.Covenantee, mediaPlan, -1, parentControl)
		{ }

		/// <summary>
		/// Preselects this covenantee for a new account.
		/// </summary>
		public BillForm(MediaPlannerControl component, Covenantee covenantee, MediaPlannerControl parentControl)
			: this(component, covenantee, null, -1, parentControl)
		{}

		public BillForm(MediaPlannerControl component, Covenantee covenantee, MediaPlan mediaPlan, int accountId, MediaPlannerControl parentControl)
		{
			InitializeComponent();
			this.component = component;
			this.parentControl = parentControl;
			billDatePicker.Value = DateTime.Now.Date;
			// Assigning DataSource fires covenanteeComboBox_SelectedIndexChanged while account is
			// still null, which fills the organization and media plan lists for the first
			// covenantee.
			List<Covenantee> covenantees = component.DataAccessor.GetCovenantees();
			covenanteeComboBox.DataSource = covenantees;

			covenanteeComboBox.DisplayMember = "Name";
			covenanteeComboBox.ValueMember = "Id";
			covenanteeComboBox.EndUpdate();
			organizationComboBox.DisplayMember = "Name";
			organizationComboBox.ValueMember = "Id";

			mediaPlanComboBox.DisplayMember = "Name";
			mediaPlanComboBox.ValueMember = "Id";

			if (covenantee != null)
			{
				covenanteeComboBox.SelectedValue = covenantee.Id;
				// Setting SelectedValue may not fire the handler when the index does not change,
				// so the dependent lists are refilled explicitly.
				covenanteeComboBox_SelectedIndexChanged(null, null);
			}

			if (mediaPlan != null)
			{
				mediaPlanComboBox.SelectedValue = mediaPlan.Id;
				// Called directly so the count and amount boxes take the plan's phonogram count
				// and cost.
				mediaPlanComboBox_SelectedIndexChanged(null, null);
			}
			else
			{
				mediaPlanComboBox.SelectedValue = -1;
			}

			if (accountId != -1)
			{
				account = component.DataAccessor.GetAccount(accountId);
				try
				{
					// Any failure while selecting the stored values is swallowed, leaving whatever
					// the combos already show.
					covenanteeComboBox.SelectedItem = account.Covenantee;
					covenanteeComboBox_SelectedIndexChanged(null, null);
					organizationComboBox.SelectedItem = account.Organization;
					// An invoice with no plan keeps the placeholder selected.
					if (account.Mediaplan != null)
						mediaPlanComboBox.SelectedItem = account.Mediaplan;
					mediaPlanComboBox_SelectedIndexChanged(null, null);
				}
				catch
				{
				}
			}
			else
			{
				// Payments are tied to account.Id, so they cannot be managed until the account is
				// saved.
				account = new Account();
				addPaymentBtn.Enabled = false;
				changePaymentBtn.Enabled = false;
				removePaymentBtn.Enabled = false;
			}
			// Shows the currency alone, or "currency/unit" when the conditions-unit resource is
			// non-empty.
			currencyLabel.Text = String.IsNullOrEmpty(Properties.Resources.Str_ConditionsUnit) ? component.Settings.CurrencyName : String.Format("{0}/{1}", component.Settings.CurrencyName, Properties.Resources.Str_ConditionsUnit);
		}

		private void BillForm_Load(object sender, EventArgs e)
		{
			// Runs after the constructor, so the stored price and amount overwrite the values the
			// selected plan wrote into the boxes.
			if (account.Id != -1)
			{
				billNumberTextBox.Text = account.Number;
				if (account.Date != null)
				{
					billDatePicker.Value = (DateTime)account.Date;
					billDatePicker.Checked = true;
				}
				else
					billDatePicker.Checked = false;
				if (account.Price != null)
					rentAmountTextBox.Text = account.Price.Value.ToString("N2");
				else
					rentAmountTextBox.Text = String.Empty;
				if (account.Amount != null)
					rentCountTextBox.Text = account.Amount.Value.ToString();
				else
					rentCountTextBox.Text = String.Empty;
				covenanteeComboBox.SelectedValue = account.Covenantee.Id;
				if (account.Organization != null)
					organizationComboBox.SelectedValue = account.Organization.Id;
				try
				{
					// A stored account without a plan throws here, and the placeholder stays
					// selected.
					mediaPlanComboBox.SelectedValue = account.Mediaplan.Id;
				}
				catch
				{}
				paymentGrid.DataSource = component.DataAccessor.CreatePaymentsTableView(account.Covenantee.Id, account.Id);
				createButton.Text = Properties.Resources.Str_AcceptChanges;
			}
			// For a new account the grid is empty, so change and remove stay disabled.
			BtnsChangeStatus();
		}

		private void covenanteeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			Covenantee currentCovenantee = (Covenantee)covenanteeComboBox.SelectedItem;
			List<Organization> organizations = component.DataAccessor.GetOrganizations(currentCovenantee);
			organizationComboBox.DataSource = organizations;
			List<MediaPlan> mediaPlans = component.DataAccessor.GetMediaPlans(currentCovenantee);
			// Unsaved placeholder put at index 0 so the user can choose no plan;
			// createButton_Click turns a selection with Id -1 into a null plan.
			MediaPlan nothing = new MediaPlan(component.DataAccessor);
			nothing.Name = "(нет)";
			mediaPlans.Insert(0, nothing);
			mediaPlanComboBox.DataSource = mediaPlans;
			// This handler runs when DataSource is assigned in the constructor, while account is
			// still null. Later selections write the covenantee straight into a new account; a
			// stored one keeps its own until it is saved, so the change can be logged.
			if (account != null && account.Id == -1)
				account.Covenantee = currentCovenantee;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void createButton_Click(object sender, EventArgs e)
		{
			// Stops on non-numeric, non-empty count or amount; the error icons stay until that
			// box's text changes.
			if (!ValidateData())
				return;
			Covenantee currentCovenantee = (Covenantee)covenanteeComboBox.SelectedItem;
			Organization currentOrganization = (Organization)organizationComboBox.SelectedItem;
			MediaPlan currentMediaplan = (MediaPlan)mediaPlanComboBox.SelectedItem;

			// For a new account a single creation entry is logged; for a stored one each field is
			// compared with the old value and logged separately.
			if (account.Id == -1)
				component.WriteLog("", "{CreateBill}", billNumberTextBox.Text.Trim(), Actions.CreateBill);
			else
			{
				if (account.Number != billNumberTextBox.Text.Trim())
					component.WriteLog(currentMediaplan.Id.ToString(), account.Number, billNumberTextBox.Text.Trim(), Actions.ChangeBillNumber);
				if (account.Date != billDatePicker.Value)
					component.WriteLog(currentMediaplan.Id.ToString(), account.Date.ToString(), billDatePicker.Value.ToString(), Actions.ChangeBillDate);
				if (account.Covenantee != null && account.Covenantee.Name != currentCovenantee.Name)
					component.WriteLog(currentMediaplan.Id.ToString(), account.Covenantee.Name, currentCovenantee.Name, Actions.ChangeBillContractor);
				if (account.Organization != null && account.Organization.Name != currentOrganization.Name)
					component.WriteLog(currentMediaplan.Id.ToString(), account.Organization.Name, currentOrganization.Name, Actions.ChangeBillPayer);
				if (account.Mediaplan != null && account.Mediaplan.Id != currentMediaplan.Id)
					component.WriteLog(currentMediaplan.Id.ToString(), account.Mediaplan.Id.ToString(), currentMediaplan.Id.ToString(), Actions.ChangeMediaPlanBill);

				try
				{
					// Inside try because an empty or invalid amount makes Parse throw, in which
					// case no cost change is logged.
					if (account.Price != Decimal.Parse(rentAmountTextBox.Text) || account.Price == null)
						component.WriteLog(currentMediaplan.Id.ToString(), account.Price.ToString(), rentAmountTextBox.Text, Actions.ChangeBillCost);
				}
				catch
				{
				}
			}

			account.Covenantee = currentCovenantee;
			account.Organization = currentOrganization;
			account.Number = billNumberTextBox.Text.Trim();
			account.Date = !billDatePicker.Checked ? (DateTime?)null : billDatePicker.Value;
			account.Mediaplan = currentMediaplan;
			// Treats an item whose Id is -1 as no plan.
			if (account.Mediaplan != null && account.Mediaplan.Id == -1)
				account.Mediaplan = null;

			try
			{
				// An empty amount, rejected by Parse, is saved as null rather than 0; the count
				// below is handled the same way.
				account.Price = Decimal.Parse(rentAmountTextBox.Text);
			}
			catch
			{
				account.Price = null;
			}

			try
			{
				account.Amount = Int32.Parse(rentCountTextBox.Text);
			}
			catch
			{
				account.Amount = null;
			}

			if (account.Id == -1)
				component.DataAccessor.AddAccount(account);
			else
				component.DataAccessor.UpdateAccount(account);

			// Setting DialogResult closes the modal dialog and reports success to the caller.
			DialogResult = DialogResult.OK;
		}

		private bool ValidateData()
		{
			// True once any field fails; the method returns its inverse. Empty text passes, "12x"
			// fails.
			bool result = false;
			try
			{
				Decimal.Parse(rentAmountTextBox.Text);
			}
			catch
			{
				if (rentAmountTextBox.Text.Trim() != String.Empty)
				{
					eP.SetError(rentAmountTextBox, Properties.Resources.Str_InvalidInputValue);
					result = true;
				}
			}
			try
			{
				Int32.Parse(rentCountTextBox.Text);
			}
			catch
			{
				if (rentCountTextBox.Text.Trim() != String.Empty)
				{
					eP.SetError(rentCountTextBox, Properties.Resources.Str_InvalidInputValue);
					result = true;
				}
			}
			return !result;
		}

		private void formBidButton_Click(object sender, EventArgs e)
		{}

		private void billNumberTextBox_TextChanged(object sender, EventArgs e)
		{
			eP.SetError(billNumberTextBox, String.Empty);
		}

		private void rentAmountTextBox_TextChanged(object sender, EventArgs e)
		{
			eP.SetError(rentAmountTextBox, String.Empty);
			if (editing)
				return;
			editing = true;
			try
			{
				rentAmount = Decimal.Parse(rentAmountTextBox.Text);
				// Example: with count 4, typing 1000 gives an average of 250.00; unparsable text
				// leaves all three fields unchanged.
				averagePrice = rentCount == 0 ? 0 : rentAmount / rentCount;
				midlePricetextBox.Text = averagePrice.ToString("N2");
			}
			catch
			{ }
			editing = false;
		}

		private void rentCountTextBox_TextChanged(object sender, EventArgs e)
		{
			eP.SetError(rentCountTextBox, String.Empty);
			if (editing)
				return;
			editing = true;
			try
			{
				// Parsed as decimal here, while saving reads the count as an integer.
				rentCount = Decimal.Parse(rentCountTextBox.Text);
				averagePrice = rentCount == 0 ? 0 : rentAmount / rentCount;
				midlePricetextBox.Text = averagePrice.ToString("N2");
			}
			catch
			{ }
			editing = false;
		}

		private void UpdatePaymentsGrid()
		{
			// Without a covenantee the single-argument overload is called with -1.
			Covenantee covenantee = account.Covenantee;
			if (covenantee != null)
			{
				paymentGrid.DataSource = component.DataAccessor.CreatePaymentsTableView(covenantee.Id, account.Id);
			}
			else
				paymentGrid.DataSource = component.DataAccessor.CreatePaymentsTableView(-1);
		}

		private void addPaymentBtn_Click(object sender, EventArgs e)
		{
			using (PaymentForm form = new PaymentForm(component, account.Covenantee))
			{
				// Locks the payment form to this account so the new payment belongs to it.
				form.FixedAccount(account.Id);
				if (form.ShowDialog() == DialogResult.OK)
					UpdatePaymentsGrid();
			}
			BtnsChangeStatus();
		}

		private Payment GetSelectedPayment()
		{
			if (paymentGrid.SelectedRows.Count < 1)
				return null;
			// The grid allows one selected row only, so the first selected row is the payment;
			// each call reloads it from the data accessor.
			int paymentId = (int)paymentGrid.SelectedRows[0].Cells[paymentIdColumn.Name].Value;
			return component.DataAccessor.GetPayment(paymentId);
		}

		private void changePaymentBtn_Click(object sender, EventArgs e)
		{
			if (GetSelectedPayment() == null)
				return;
			int paymentId = GetSelectedPayment().Id;
			using (PaymentForm form = new PaymentForm(component, account.Covenantee, paymentId))
			{
				form.FixedAccount(account.Id);
				if (form.ShowDialog() == DialogResult.OK)
					UpdatePaymentsGrid();
			}
			BtnsChangeStatus();
		}

		private void BtnsChangeStatus()
		{
			// Only change and remove follow the row count; add stays as set by the constructor.
			if (paymentGrid.RowCount < 1)
			{
				changePaymentBtn.Enabled = false;
				removePaymentBtn.Enabled = false;
				return;
			}
			changePaymentBtn.Enabled = true;
			removePaymentBtn.Enabled = true;
		}

		private void removePaymentBtn_Click(object sender, EventArgs e)
		{
			if (GetSelectedPayment() == null)
				return;
			if (MessageBox.Show(Properties.Resources.Str_PaymentRemoveConfirmation, Properties.Resources.Str_Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The log entry uses the selected plan's value and the payment id, written before
				// the payment is deleted.
				component.WriteLog(mediaPlanComboBox.SelectedValue.ToString(), GetSelectedPayment().Id.ToString(), "{DeletePayment}", Actions.DeletePayment);

				component.DataAccessor.DeletePayment(GetSelectedPayment());
				// The row is removed locally and then the grid is reloaded from the data accessor.
				paymentGrid.Rows.Remove(paymentGrid.SelectedRows[0]);
				UpdatePaymentsGrid();
			}
			BtnsChangeStatus();
		}

		private void mediaPlanComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			MediaPlan currentMediaplan = (MediaPlan)mediaPlanComboBox.SelectedItem;
			if (currentMediaplan == null)
				return;
			// The fields are set before the boxes so that the first TextChanged already computes
			// the average from both new values.
			rentCount = MediaGridView.GetPhonogramsCount(currentMediaplan, component, 0);
			// A plan without cost gives an amount of 0.
			rentAmount = currentMediaplan.Cost != null ? (Decimal)currentMediaplan.Cost : 0;
			rentCountTextBox.Text = rentCount.ToString();
			rentAmountTextBox.Text = rentAmount.ToString("N2");
		}

		private void RequestOnAccountBtn_Click(object sender, EventArgs e)
		{
			// The report needs a stored account, so an unsaved one only shows a message.
			if (account.Id == -1)
			{
				MessageBox.Show(Properties.Resources.Str_InFirstRequestMustSaved);
				return;
			}
			if (!component.CheckPermission(Permissions.CreateRequestOnAccount, false))
				return;
			ReportHelper.CallReport(component, ReportTypes.RequestOnAccount, new RequestOnAccountReportForm(component, account), true);
		}

		private void midlePricetextBox_TextChanged(object sender, EventArgs e)
		{
			if (editing)
				return;
			editing = true;
			try
			{
				averagePrice = Decimal.Parse(midlePricetextBox.Text);
				// Example: count 4 and an average of 300 give an amount of 1200.00.
				rentAmount = rentCount * averagePrice;
				rentAmountTextBox.Text = rentAmount.ToString("N2");
			}
			catch
			{ }
			editing = false;
		}

		private void paymentGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Double-clicking a row behaves exactly like the change button.
			changePaymentBtn_Click(null, null);
		}

		private void organizationComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			Organization currentOrganization = (Organization)organizationComboBox.SelectedItem;
			// This handler also runs during binding, before account exists, and when the covenantee
			// of a stored account is selected; that account keeps its own until it is saved.
			if (account != null && account.Id == -1)
				account.Organization = currentOrganization;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, applies layout and text from the form's resources and wires the
		/// handlers; the payment grid is read-only, single-select, full-row, and Escape maps to the
		/// cancel button.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BillForm));
			DataGridViewCellStyle priceCellStyle = new DataGridViewCellStyle();
			this.billNumberLabel = new Label();
			this.billNumberTextBox = new TextBox();
			this.billDateLabel = new Label();
			this.billDatePicker = new DateTimePicker();
			this.covenanteeGroupBox = new GroupBox();
			this.organizationComboBox = new ComboBox();
			this.organizationLabel = new Label();
			this.covenanteeComboBox = new ComboBox();
			this.covenanteeNameLabel = new Label();
			this.rentGroupBox = new GroupBox();
			this.midlePricetextBox = new TextBox();
			this.label1 = new Label();
			this.currencyLabel = new Label();
			this.rentAmountTextBox = new TextBox();
			this.rentAmountLabel = new Label();
			this.rentCountTextBox = new TextBox();
			this.rentCountLabel = new Label();
			this.createButton = new Button();
			this.cancelButton = new Button();
			this.eP = new ErrorProvider(this.components);
			this.paymentGrid = new DataGridView();
			this.paymentIdColumn = new DataGridViewTextBoxColumn();
			this.account_numberColumn = new DataGridViewTextBoxColumn();
			this.payment_date = new DataGridViewTextBoxColumn();
			this.price = new DataGridViewTextBoxColumn();
			this.order_number = new DataGridViewTextBoxColumn();
			this.addPaymentBtn = new Button();
			this.removePaymentBtn = new Button();
			this.changePaymentBtn = new Button();
			this.mediaPlanLabel = new Label();
			this.mediaPlanComboBox = new ComboBox();
			this.mediaPlanGroupBox = new GroupBox();
			this.RequestOnAccountBtn = new Button();
			this.covenanteeGroupBox.SuspendLayout();
			this.rentGroupBox.SuspendLayout();
			((ISupportInitialize)(this.eP)).BeginInit();
			((ISupportInitialize)(this.paymentGrid)).BeginInit();
			this.mediaPlanGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// billNumberLabel
			// 
			resources.ApplyResources(this.billNumberLabel, "billNumberLabel");
			this.billNumberLabel.Name = "billNumberLabel";
			// 
			// billNumberTextBox
			// 
			resources.ApplyResources(this.billNumberTextBox, "billNumberTextBox");
			this.eP.SetIconPadding(this.billNumberTextBox, ((int)(resources.GetObject("billNumberTextBox.IconPadding"))));
			this.billNumberTextBox.Name = "billNumberTextBox";
			this.billNumberTextBox.TextChanged += new EventHandler(this.billNumberTextBox_TextChanged);
			// 
			// billDateLabel
			// 
			resources.ApplyResources(this.billDateLabel, "billDateLabel");
			this.billDateLabel.Name = "billDateLabel";
			// 
			// billDatePicker
			// 
			resources.ApplyResources(this.billDatePicker, "billDatePicker");
			this.billDatePicker.Format = DateTimePickerFormat.Short;
			this.billDatePicker.Name = "billDatePicker";
			this.billDatePicker.ShowCheckBox = true;
			// 
			// covenanteeGroupBox
			// 
			resources.ApplyResources(this.covenanteeGroupBox, "covenanteeGroupBox");
			this.covenanteeGroupBox.Controls.Add(this.organizationComboBox);
			this.covenanteeGroupBox.Controls.Add(this.organizationLabel);
			this.covenanteeGroupBox.Controls.Add(this.covenanteeComboBox);
			this.covenanteeGroupBox.Controls.Add(this.covenanteeNameLabel);
			this.covenanteeGroupBox.Name = "covenanteeGroupBox";
			this.covenanteeGroupBox.TabStop = false;
			// 
			// organizationComboBox
			// 
			resources.ApplyResources(this.organizationComboBox, "organizationComboBox");
			this.organizationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.organizationComboBox.FormattingEnabled = true;
			this.organizationComboBox.Name = "organizationComboBox";
			this.organizationComboBox.SelectedIndexChanged += new EventHandler(this.organizationComboBox_SelectedIndexChanged);
			// 
			// organizationLabel
			// 
			resources.ApplyResources(this.organizationLabel, "organizationLabel");
			this.organizationLabel.Name = "organizationLabel";
			// 
			// covenanteeComboBox
			// 
			resources.ApplyResources(this.covenanteeComboBox, "covenanteeComboBox");
			this.covenanteeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.covenanteeComboBox.FormattingEnabled = true;
			this.covenanteeComboBox.Name = "covenanteeComboBox";
			this.covenanteeComboBox.SelectedIndexChanged += new EventHandler(this.covenanteeComboBox_SelectedIndexChanged);
			// 
			// covenanteeNameLabel
			// 
			resources.ApplyResources(this.covenanteeNameLabel, "covenanteeNameLabel");
			this.covenanteeNameLabel.Name = "covenanteeNameLabel";
			// 
			// rentGroupBox
			// 
			resources.ApplyResources(this.rentGroupBox, "rentGroupBox");
			this.rentGroupBox.Controls.Add(this.midlePricetextBox);
			this.rentGroupBox.Controls.Add(this.label1);
			this.rentGroupBox.Controls.Add(this.currencyLabel);
			this.rentGroupBox.Controls.Add(this.rentAmountTextBox);
			this.rentGroupBox.Controls.Add(this.rentAmountLabel);
			this.rentGroupBox.Controls.Add(this.rentCountTextBox);
			this.rentGroupBox.Controls.Add(this.rentCountLabel);
			this.rentGroupBox.Name = "rentGroupBox";
			this.rentGroupBox.TabStop = false;
			// 
			// midlePricetextBox
			// 
			resources.ApplyResources(this.midlePricetextBox, "midlePricetextBox");
			this.eP.SetIconAlignment(this.midlePricetextBox, ((ErrorIconAlignment)(resources.GetObject("midlePricetextBox.IconAlignment"))));
			this.eP.SetIconPadding(this.midlePricetextBox, ((int)(resources.GetObject("midlePricetextBox.IconPadding"))));
			this.midlePricetextBox.Name = "midlePricetextBox";
			this.midlePricetextBox.TextChanged += new EventHandler(this.midlePricetextBox_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// currencyLabel
			// 
			resources.ApplyResources(this.currencyLabel, "currencyLabel");
			this.currencyLabel.Name = "currencyLabel";
			// 
			// rentAmountTextBox
			// 
			resources.ApplyResources(this.rentAmountTextBox, "rentAmountTextBox");
			this.eP.SetIconAlignment(this.rentAmountTextBox, ((ErrorIconAlignment)(resources.GetObject("rentAmountTextBox.IconAlignment"))));
			this.eP.SetIconPadding(this.rentAmountTextBox, ((int)(resources.GetObject("rentAmountTextBox.IconPadding"))));
			this.rentAmountTextBox.Name = "rentAmountTextBox";
			this.rentAmountTextBox.TextChanged += new EventHandler(this.rentAmountTextBox_TextChanged);
			// 
			// rentAmountLabel
			// 
			resources.ApplyResources(this.rentAmountLabel, "rentAmountLabel");
			this.rentAmountLabel.Name = "rentAmountLabel";
			// 
			// rentCountTextBox
			// 
			resources.ApplyResources(this.rentCountTextBox, "rentCountTextBox");
			this.eP.SetIconAlignment(this.rentCountTextBox, ((ErrorIconAlignment)(resources.GetObject("rentCountTextBox.IconAlignment"))));
			this.eP.SetIconPadding(this.rentCountTextBox, ((int)(resources.GetObject("rentCountTextBox.IconPadding"))));
			this.rentCountTextBox.Name = "rentCountTextBox";
			this.rentCountTextBox.TextChanged += new EventHandler(this.rentCountTextBox_TextChanged);
			// 
			// rentCountLabel
			// 
			resources.ApplyResources(this.rentCountLabel, "rentCountLabel");
			this.rentCountLabel.Name = "rentCountLabel";
			// 
			// createButton
			// 
			resources.ApplyResources(this.createButton, "createButton");
			this.createButton.Name = "createButton";
			this.createButton.UseVisualStyleBackColor = true;
			this.createButton.Click += new EventHandler(this.createButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// eP
			// 
			this.eP.ContainerControl = this;
			// 
			// paymentGrid
			// 
			this.paymentGrid.AllowUserToAddRows = false;
			this.paymentGrid.AllowUserToDeleteRows = false;
			resources.ApplyResources(this.paymentGrid, "paymentGrid");
			this.paymentGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.paymentGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.paymentGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.paymentIdColumn,
				this.account_numberColumn,
				this.payment_date,
				this.price,
				this.order_number});
			this.paymentGrid.MultiSelect = false;
			this.paymentGrid.Name = "paymentGrid";
			this.paymentGrid.ReadOnly = true;
			this.paymentGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.paymentGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.paymentGrid_CellDoubleClick);
			// 
			// paymentIdColumn
			// 
			this.paymentIdColumn.DataPropertyName = "id";
			resources.ApplyResources(this.paymentIdColumn, "paymentIdColumn");
			this.paymentIdColumn.Name = "paymentIdColumn";
			this.paymentIdColumn.ReadOnly = true;
			// 
			// account_numberColumn
			// 
			this.account_numberColumn.DataPropertyName = "account_number";
			resources.ApplyResources(this.account_numberColumn, "account_numberColumn");
			this.account_numberColumn.Name = "account_numberColumn";
			this.account_numberColumn.ReadOnly = true;
			// 
			// payment_date
			// 
			this.payment_date.DataPropertyName = "payment_date";
			resources.ApplyResources(this.payment_date, "payment_date");
			this.payment_date.Name = "payment_date";
			this.payment_date.ReadOnly = true;
			// 
			// price
			// 
			this.price.DataPropertyName = "price";
			priceCellStyle.Format = "N2";
			priceCellStyle.NullValue = null;
			this.price.DefaultCellStyle = priceCellStyle;
			resources.ApplyResources(this.price, "price");
			this.price.Name = "price";
			this.price.ReadOnly = true;
			// 
			// order_number
			// 
			this.order_number.DataPropertyName = "order_number";
			resources.ApplyResources(this.order_number, "order_number");
			this.order_number.Name = "order_number";
			this.order_number.ReadOnly = true;
			// 
			// addPaymentBtn
			// 
			this.addPaymentBtn.Image = Properties.Resources.add_payment;
			resources.ApplyResources(this.addPaymentBtn, "addPaymentBtn");
			this.addPaymentBtn.Name = "addPaymentBtn";
			this.addPaymentBtn.UseVisualStyleBackColor = true;
			this.addPaymentBtn.Click += new EventHandler(this.addPaymentBtn_Click);
			// 
			// removePaymentBtn
			// 
			this.removePaymentBtn.Image = Properties.Resources.remove_payment;
			resources.ApplyResources(this.removePaymentBtn, "removePaymentBtn");
			this.removePaymentBtn.Name = "removePaymentBtn";
			this.removePaymentBtn.UseVisualStyleBackColor = true;
			this.removePaymentBtn.Click += new EventHandler(this.removePaymentBtn_Click);
			// 
			// changePaymentBtn
			// 
			resources.ApplyResources(this.changePaymentBtn, "changePaymentBtn");
			this.changePaymentBtn.Image = Properties.Resources.edit_payment;
			this.changePaymentBtn.Name = "changePaymentBtn";
			this.changePaymentBtn.UseVisualStyleBackColor = true;
			this.changePaymentBtn.Click += new EventHandler(this.changePaymentBtn_Click);
			// 
			// mediaPlanLabel
			// 
			resources.ApplyResources(this.mediaPlanLabel, "mediaPlanLabel");
			this.mediaPlanLabel.Name = "mediaPlanLabel";
			// 
			// mediaPlanComboBox
			// 
			resources.ApplyResources(this.mediaPlanComboBox, "mediaPlanComboBox");
			this.mediaPlanComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.mediaPlanComboBox.FormattingEnabled = true;
			this.mediaPlanComboBox.Name = "mediaPlanComboBox";
			this.mediaPlanComboBox.SelectedIndexChanged += new EventHandler(this.mediaPlanComboBox_SelectedIndexChanged);
			// 
			// mediaPlanGroupBox
			// 
			resources.ApplyResources(this.mediaPlanGroupBox, "mediaPlanGroupBox");
			this.mediaPlanGroupBox.Controls.Add(this.mediaPlanComboBox);
			this.mediaPlanGroupBox.Controls.Add(this.mediaPlanLabel);
			this.mediaPlanGroupBox.Name = "mediaPlanGroupBox";
			this.mediaPlanGroupBox.TabStop = false;
			// 
			// RequestOnAccountBtn
			// 
			resources.ApplyResources(this.RequestOnAccountBtn, "RequestOnAccountBtn");
			this.RequestOnAccountBtn.Name = "RequestOnAccountBtn";
			this.RequestOnAccountBtn.UseVisualStyleBackColor = true;
			this.RequestOnAccountBtn.Click += new EventHandler(this.RequestOnAccountBtn_Click);
			// 
			// BillForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.RequestOnAccountBtn);
			this.Controls.Add(this.paymentGrid);
			this.Controls.Add(this.addPaymentBtn);
			this.Controls.Add(this.removePaymentBtn);
			this.Controls.Add(this.changePaymentBtn);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.createButton);
			this.Controls.Add(this.mediaPlanGroupBox);
			this.Controls.Add(this.rentGroupBox);
			this.Controls.Add(this.covenanteeGroupBox);
			this.Controls.Add(this.billDatePicker);
			this.Controls.Add(this.billDateLabel);
			this.Controls.Add(this.billNumberTextBox);
			this.Controls.Add(this.billNumberLabel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BillForm";
			this.ShowIcon = false;
			this.Load += new EventHandler(this.BillForm_Load);
			this.covenanteeGroupBox.ResumeLayout(false);
			this.covenanteeGroupBox.PerformLayout();
			this.rentGroupBox.ResumeLayout(false);
			this.rentGroupBox.PerformLayout();
			((ISupportInitialize)(this.eP)).EndInit();
			((ISupportInitialize)(this.paymentGrid)).EndInit();
			this.mediaPlanGroupBox.ResumeLayout(false);
			this.mediaPlanGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
