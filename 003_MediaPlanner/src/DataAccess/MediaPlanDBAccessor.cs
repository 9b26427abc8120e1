/*
 * Maps the media-planning tables of a SQL Server database to object-model instances and back, over
 * a single SqlConnection. Reads go through Select, which fills a DataTable, and per-entity RowToX
 * methods that often call other getters to resolve foreign keys, so loading one plan also loads
 * its covenantee, schedule, tariff scale, user and used discounts. Writes turn an entity into a
 * column-to-value dictionary with a GetXParams method and pass it to ExecuteInsertQuery,
 * ExecuteUpdateQuery or ExecuteDeleteQuery, which build the SQL text and run it in its own
 * transaction. Errors from those writes are logged through the component's callback table and come
 * back as 0. Media plans are cached by id, and that cache is emptied by any write to the plans
 * table made through the generic write methods.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;

using MediaPlanner.Collections;
using MediaPlanner.ObjectModel;
using Wintellect.PowerCollections;
using Dspot_Plugin;

using Type = System.Type;
using Day = MediaPlanner.ObjectModel.Day;

namespace MediaPlanner.DataAccess
{
	/// <summary>
	/// Owns the SqlConnection created in its constructors and disposes it in Dispose. The
	/// MediaPlannerControl passed in supplies the callback table used to log errors, and it is
	/// handed to every Phonogram this class builds.
	/// </summary>
	public class MediaPlanDBAccessor : IDisposable
	{
		#region Table names
		/// <summary>
		/// These names are spliced directly into SQL text by the query builders below, so each must
		/// match a real table. Some queries further down write table names such as mp_positions or
		/// mp_phonograms literally instead of using these constants.
		/// </summary>
		private const string DiscountValuesTable = "mp_discount_values";
		private const string PhonogramsTable = "mp_phonograms";
		private const string PaymentsTable = "mp_payments";
		private const string DiscountTypesTable = "mp_discount_types";
		private const string UsedDiscountsTable = "mp_used_discounts";
		private const string CovenanteesTable = "mp_covenantees";
		private const string BaseCostsTable = "mp_base_costs";
		private const string GridBlockPositionsTable = "grid_clock_pos";
		private const string MediaPlansTable = "mp_mediaplans";
		private const string OrganizationsTable = "mp_organizations";
		private const string ReportsTable = "mp_reports";
		private const string PHTable = "ph";
		private const string PositionsTable = "mp_positions";
		private const string SchedulesTable = "schedules";
		private const string SettingsTable = "mp_settings";
		private const string TariffScalesTable = "mp_tariff_scales";
		private const string StepTariffingTable = "mp_step_tariffing_values";
		private const string AttributesTable = "ATTRIBS";
		private const string UsersTable = "users";
		private const string ClosedDaysTable = "mp_closed_days";
		private const string OrganizationAttributesTable = "mp_organization_attributes";
		private const string AccountsTable = "mp_accounts";
		#endregion

		/// <summary>
		/// Message type used for every error sent through component.CallbackTable.SendMessage in
		/// this class.
		/// </summary>
		private const PluginMessageType LogErrorMessage = PluginMessageType.Error;

		/// <summary>
		/// Shared by all operations. Most methods open it at their start and close it in a finally
		/// block, so it sits closed between calls, and Open on an already open SqlConnection
		/// throws.
		/// </summary>
		SqlConnection dbConnection;
		MediaPlannerControl component;

		#region Discount Values
		/// <summary>
		/// Returns the identity of the new row, or 0 when the insert failed and was logged.
		/// </summary>
		public int AddDiscountValue(DiscountValue value)
		{
			return ExecuteInsertQuery(DiscountValuesTable,
				GetDiscountValueParams(value));
		}

		public void UpdateDiscountValue(DiscountValue value)
		{
			// The filter is plain text for the WHERE clause, and only the columns in the parameter
			// map are set, so other columns keep their stored values.
			ExecuteUpdateQuery(DiscountValuesTable, "id = " + value.Id,
				GetDiscountValueParams(value));
		}

		/// <summary>
		/// Column map shared by add and update. A missing discount type becomes DBNull, so type_id
		/// is stored as NULL. TariffScale must be set, or reading its Id throws
		/// NullReferenceException.
		/// </summary>
		static Dictionary<string, object> GetDiscountValueParams(DiscountValue value)
		{
			return new Dictionary<string, object>() {
					{"name", value.Name},
					{"tariff_scales_id", value.TariffScale.Id},
					{"default_value", value.DefaultValue},
					{"min_value", value.MinValue},
					{"max_value", value.MaxValue},
					{"apply_method", value.ApplyMethod.Value},
					{"type_id", value.Type == null ? DBNull.Value : (object)value.Type.Id},
				};
		}

		public DiscountValue GetDiscountValue(int id)
		{
			// There is no row-count check, so an id with no row makes Rows[0] throw.
			System.Data.DataTable dt = Select("SELECT * FROM " + DiscountValuesTable + " WHERE id = " + id);
			return RowToDiscountValue(dt.Rows[0]);
		}

		public List<DiscountValue> GetDiscountValues(TariffScale tariffScale)
		{
			return GetAllRows<DiscountValue>(DiscountValuesTable,
				RowToDiscountValue, "tariff_scales_id = " + tariffScale.Id);
		}

		/// <summary>
		/// Each DiscountValue costs further queries: one for its tariff scale, which loads that
		/// scale's schedule too, and one for its discount type when type_id is not NULL. The
		/// smallint columns are unboxed as Int16, so they must really be smallint or the casts
		/// throw.
		/// </summary>
		DiscountValue RowToDiscountValue(DataRow row)
		{
			int id = (int)row["id"];
			var value = new DiscountValue(id);

			value.Name = (string)row["name"];
			value.TariffScale = GetTariffScale((int)row["tariff_scales_id"]);
			value.DefaultValue = (Int16)row["default_value"];
			value.MinValue = (Int16)row["min_value"];
			value.MaxValue = (Int16)row["max_value"];
			value.ApplyMethod = DiscountApplyMethod.FromValue((Int16)row["apply_method"]);
			int? type = row["type_id"] != DBNull.Value ? (int?)row["type_id"] : null;
			value.Type = type == null ? null : GetDiscountType((int)type);
			return value;
		}

		public void DeleteDiscountValue(DiscountValue value)
		{
			ExecuteDeleteQuery(DiscountValuesTable, "id = " + value.Id);
		}
		#endregion Discount Values

		#region Phonograms
		/// <summary>
		/// Largest plan_number across the phonograms of every media plan, read through
		/// component.DataAccessor and narrowed to Int16 with Convert.ToInt16. The overload below
		/// can restrict it to one plan.
		/// </summary>
		public Int16 GetMaxPlanNumber()
		{
			return Convert.ToInt16(component.DataAccessor.SelectScalar("select max(plan_number) from mp_phonograms", null));
		}
		/// <summary>
		/// With a null plan the WHERE clause is left off and the result matches the parameterless
		/// overload. Otherwise only that plan's phonograms are counted.
		/// </summary>
		public Int16 GetMaxPlanNumber(MediaPlanner.ObjectModel.MediaPlan mp)
		{
			return Convert.ToInt16(component.DataAccessor.SelectScalar("select max(plan_number) from mp_phonograms" +
				(mp != null ? " where mediaplan_id = " + mp.Id : ""), null));
		}
		/// <summary>
		/// An id of -1 selects the phonograms of all covenantees. The same condition is kept as
		/// attrPredicate, so the attribute query in GetPhonogramsAttributes covers exactly the same
		/// rows.
		/// </summary>
		public List<Phonogram> GetPhonograms(int covenanteeId)
		{
			System.Data.DataTable dt;
			string attrPredicate;
			if (covenanteeId != -1)
			{
				attrPredicate = string.Format("covenantee_id = {0}", covenanteeId);
				dt = Select(string.Format("SELECT * FROM {0} WHERE covenantee_id = {1}", PhonogramsTable, covenanteeId));
			}
			else
			{
				// 0 = 0 is always true, so the attribute query then has no effective filter.
				attrPredicate = "0 = 0";
				dt = Select("SELECT * FROM " + PhonogramsTable);
			}
			return TableToPhonograms(dt, attrPredicate);
		}

		/// <summary>
		/// Groups phonogram rows into Phonogram objects. Rows sharing one (mediaplan_id,
		/// plan_number) key become one Phonogram, and its InnerPhonograms hold one item per row.
		/// The first row of a key supplies the id, covenantee and type. A later row with the same
		/// key is still added as an item, but if its type is not Sponsoring its id is queued for
		/// deletion. After the loop the queued rows are deleted, Show rows without ph_id are
		/// rewritten as Sponsoring, attributes are attached and the covenantee cache is emptied.
		/// </summary>
		List<Phonogram> TableToPhonograms(DataTable dt, string attrPredicate)
		{
			// The key pairs the plan id with the plan number. A null plan id is an allowed part of
			// the key, so phonograms bound to no plan still group by number.
			Dictionary<Pair<int?, short>, Phonogram> phDict = new Dictionary<Pair<int?, short>, Phonogram>();
			// badIds holds duplicate rows to delete, and missingIds holds Show rows without a
			// physical ph_id that must be retyped. Set ignores repeats.
			Set<int> badIds = new Set<int>();
			Set<int> missingIds = new Set<int>();

			foreach (DataRow row in dt.Rows)
			{
				short planNumber = ((short)row["plan_number"]);
				int? mediaPlanId = (int?)(row["mediaplan_id"] != DBNull.Value ? row["mediaplan_id"] : null);
				var key = new Pair<int?, short>(mediaPlanId, planNumber);
				if (!phDict.ContainsKey(key))
				{
					var phonogram = new Phonogram(component);
					phonogram.Id = (int)row["id"];
					// GetMediaPlan serves repeated plan ids from mediaPlansCache, so while the
					// cache is not cleared, all phonograms of one plan share one MediaPlan
					// instance.
					phonogram.MediaPlan = mediaPlanId != null ?
						GetMediaPlan((int)mediaPlanId) : null;
					phonogram.PlanNumber = planNumber;
					if (row["covenantee_id"] == DBNull.Value)
						phonogram.CovenanteeID = null;
					else {
						int covenanteeId = (int)row["covenantee_id"];
						Covenantee cov;
						// Covenantees are cached by id for this load; the cache is cleared at
						// the end of this method.
						if(!covenanteesCache.TryGetValue(covenanteeId, out cov)) {
							cov = GetCovenantee(covenanteeId);
							covenanteesCache[covenanteeId] = cov;
						}
							
						phonogram.Covenantee = cov;
						phonogram.CovenanteeID = covenanteeId;
					}
					phonogram.Type = TrailerShowType.FromValue((Int16)row["type"]);
					// A Show-type row without ph_id is logged and retyped to Sponsoring in memory.
					// Its id is recorded so the stored row is rewritten the same way after the
					// loop.
					if (phonogram.Type == TrailerShowType.Show && row["ph_id"] == DBNull.Value)
					{
						component.CallbackTable.SendMessage(LogErrorMessage, string.Format("Ошибка в БД: ролику {0}, имеющему тип 'Прокат ролика', не назначен физический ролик.Преобразован в тип 'Спонсорский прокат'", phonogram.Id));
						missingIds.Add(phonogram.Id);
						phonogram.Type = TrailerShowType.Sponsoring;
					}
					phDict.Add(key, phonogram);
				}
				else
				{
					TrailerShowType type = TrailerShowType.FromValue((Int16)row["type"]);
					// Extra Sponsoring rows for a key already seen are accepted without a message.
					// Any other type here is logged as a duplicate number and marked for deletion,
					// yet the row is still added as an item below.
					if (type != TrailerShowType.Sponsoring)
					{
						badIds.Add((int)row["id"]);
						component.CallbackTable.SendMessage(LogErrorMessage,
							string.Format("Ошибка в БД: найдены ролики с дублирующимися номерами. Id исходного ролика - {0}", phDict[key].Id));
					}
				}

				// Every row, first for its key or not, becomes one ReferenceItem carrying its own
				// row id and its plan_number_pos.
				var item = new MediaPlanner.ObjectModel.ReferenceSet<IPhonogramItem>.ReferenceItem();
				// `as int?` gives null for DBNull, so rows without a physical phonogram take the
				// text branch. There the duration column must be non-NULL, or the int cast throws.
				int? extPhonogram = row["ph_id"] as int?;
				if (extPhonogram != null)
				{
					item.Value = GetExternalPhonogram((int)extPhonogram);
					item["ph_id"] = (int)extPhonogram;
				}
				else
				{
					item.Value = new TextPhonogram {
						Text = row["text"] as string, 
						Duration = (int)row["duration"], 
					};
				}
				item.Id = (int)row["id"];
				item.Number = (short)row["plan_number_pos"];
				phDict[key].InnerPhonograms.Add(item);
			}

			// The ids become an IN list; for example, ids 17 and 23 give "id IN (17, 23)". The
			// in-memory items for those rows stay in the returned phonograms.
			if (badIds.Count > 0)
			{
				List<string> sIds = new List<string>();
				foreach (int id in badIds) sIds.Add(id.ToString());

				ExecuteDeleteQuery(PhonogramsTable, string.Format("id IN ({0})", string.Join(", ", sIds.ToArray())));
			}

			// Stores the retyping done in the loop: type becomes Sponsoring and text becomes empty
			// for each recorded id.
			if (missingIds.Count > 0)
			{
				List<string> sIds = new List<string>();
				foreach (int id in missingIds)
					sIds.Add(id.ToString());
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters["type"] = TrailerShowType.Sponsoring.Value;
				parameters["text"] = "";
				ExecuteUpdateQuery(PhonogramsTable, "id IN (" + string.Join(", ", sIds.ToArray()) + ")",
					parameters);
			}

			// Attribute values are matched by the same (plan id, plan number) key, so a Phonogram
			// collects the attributes of the physical phonograms behind all of its rows.
			GetPhonogramsAttributes(attrPredicate, phDict.Values);
			// Emptying the cache keeps it scoped to one load, so the next load reads covenantees
			// from the database again.
			covenanteesCache.Clear();
			return new List<Phonogram>(phDict.Values);
		}

		/// <summary>
		/// Rows come ordered by plan_number and then plan_number_pos, so each Phonogram receives
		/// its items in position order.
		/// </summary>
		public List<Phonogram> GetPhonograms(MediaPlanner.ObjectModel.MediaPlan mediaPlan)
		{
			DataTable dt = Select(string.Format(
				"SELECT * FROM {0} WHERE mediaplan_id = {1} " +
				"ORDER BY plan_number, plan_number_pos",
				PhonogramsTable,
				mediaPlan == null ? (object)DBNull.Value : mediaPlan.Id));
			return TableToPhonograms(dt, 
				string.Format("mediaplan_id = {0}", mediaPlan.Id));
		}

		/// <summary>
		/// Loads the attribute values for all phonograms matching the predicate in one joined query
		/// instead of one query per phonogram, then assigns them through SetAttributes. attrsCache
		/// and valuesCache make an attribute or value that appears on many rows one shared object
		/// within this call. Phonograms with no linked attribute values are not touched.
		/// </summary>
		void GetPhonogramsAttributes(string predicate, IEnumerable<Phonogram> phonograms)
		{
			Dictionary<int, PhonogramAttribute> attrsCache = new Dictionary<int, PhonogramAttribute>();
			Dictionary<int, PhonogramAttributeValue> valuesCache = new Dictionary<int, PhonogramAttributeValue>();
			Dictionary<Pair<int?, short>, List<PhonogramAttributeValue>> valuesMap =
				new Dictionary<Pair<int?, short>, List<PhonogramAttributeValue>>();
			
			#region special select
			// The predicate becomes the whole WHERE clause, so its column names must resolve
			// against the joined tables. The inner joins drop phonogram rows without ph_id and
			// physical phonograms that have no attribute values.
			string selectAttribsCmd = string.Format(@"
				SELECT av.id AS attrval_id, av.name AS attrval_name,
					a.id AS attr_id, a.name AS attr_name,
					p.plan_number AS plan_number,
					p.mediaplan_id as mediaplan_id
				FROM mp_phonograms AS p
				INNER JOIN ph_to_attrvals AS pta ON p.ph_id = pta.ph_id
				INNER JOIN attrib_vals AS av ON av.id = pta.attrval_id
				INNER JOIN attribs AS a ON a.id = av.attr_id
				WHERE {0}",
				predicate);
			DataTable dt = Select(selectAttribsCmd);
			#endregion
			foreach (DataRow row in dt.Rows)
			{
				PhonogramAttribute attr;
				int attrId = (int)row["attr_id"];
				if (!attrsCache.TryGetValue(attrId, out attr))
				{
					attr = new PhonogramAttribute(attrId);
					attr.Name = (string)row["attr_name"];
					attrsCache[attrId] = attr;
				}
				
				PhonogramAttributeValue value;
				int valueId = (int)row["attrval_id"];
				if (!valuesCache.TryGetValue(valueId, out value))
				{
					value = new PhonogramAttributeValue(valueId, attr);
					value.Text = (string)row["attrval_name"];
					valuesCache[valueId] = value;
				}

				Int16 planNumber = (Int16)row["plan_number"];
				int? mediaPlanId = (int?)(row["mediaplan_id"] != DBNull.Value ? row["mediaplan_id"] : null);
				var key = new Pair<int?, short>(mediaPlanId, planNumber);
				List<PhonogramAttributeValue> attrValues;
				if (!valuesMap.TryGetValue(key, out attrValues))
				{
					attrValues = new List<PhonogramAttributeValue>();
					valuesMap[key] = attrValues;
				}
				// A value is added once per row, so if two rows under one key link to the same
				// value, it appears twice in that key's list.
				attrValues.Add(value);
			}

			foreach (var phonogram in phonograms)
			{
				// Rebuilds the key the same way TableToPhonograms does, with null standing for a
				// phonogram that has no plan.
				var key = new Pair<int?, short>((phonogram.MediaPlan != null ? (int?)phonogram.MediaPlan.Id : null), phonogram.PlanNumber);
				List<PhonogramAttributeValue> values;
				if(valuesMap.TryGetValue(key, out values))
					phonogram.SetAttributes(values);
			}
		}

		/// <summary>
		/// Deletes one stored row per item, covering both items already removed from the set and
		/// those still in it. Items with a negative id, which UpdatePhonogram would insert, have no
		/// stored row and are skipped.
		/// </summary>
		public void DeletePhonogram(Phonogram phonogram)
		{
			foreach (var item in phonogram.InnerPhonograms.RemovedItems)
			{
				if (item.Id >= 0)
				{
					ExecuteDeleteQuery(PhonogramsTable, "id = " + item.Id);
				}
			}
			foreach (var item in phonogram.InnerPhonograms)
			{
				if (item.Id >= 0)
					ExecuteDeleteQuery(PhonogramsTable, "id = " + item.Id);
			}
		}

		/// <summary>
		/// Brings the item rows in line with the object. Removed items that have an id are deleted
		/// first. Each remaining item is then updated if it has an id and inserted otherwise. Every
		/// statement runs in its own transaction, so a failure part way leaves the earlier
		/// statements applied. The identity returned by an insert is not stored on the item.
		/// </summary>
		public void UpdatePhonogram(Phonogram phonogram)
		{
			foreach (var item in phonogram.InnerPhonograms.RemovedItems)
			{
				if (item.Id >= 0)
				{
					ExecuteDeleteQuery(PhonogramsTable, "id = " + item.Id);
				}
			}

			foreach (var item in phonogram.InnerPhonograms)
			{
				if (item.Id >= 0)
				{
					ExecuteUpdateQuery(PhonogramsTable, "id = " + item.Id, 
						GetPhonogramItemParams(phonogram, item));
				}
				else
				{
					ExecuteInsertQuery(PhonogramsTable, 
						GetPhonogramItemParams(phonogram, item));
				}
			}
		}

		/// <summary>
		/// Columns common to the whole phonogram come from the Phonogram, and the item adds
		/// whatever columns item.Value.GetParameters() supplies. If GetParameters repeats a key
		/// already added here, Dictionary.Add throws ArgumentException. When no ph_id is supplied,
		/// it is set to DBNull, so an update of a text item clears any earlier physical link.
		/// </summary>
		Dictionary<string, object> GetPhonogramItemParams(Phonogram phonogram, ReferenceSet<IPhonogramItem>.ReferenceItem item)
		{
			var result = new Dictionary<string, object>();
			result.Add("mediaplan_id", phonogram.MediaPlan == null ? DBNull.Value : (object)phonogram.MediaPlan.Id);
			result.Add("covenantee_id", phonogram.CovenanteeID == null ? DBNull.Value : (object)phonogram.CovenanteeID);
			result.Add("type", phonogram.Type.Value);
			result.Add("plan_number", phonogram.PlanNumber);
			result.Add("plan_number_pos", item.Number);
			foreach (KeyValuePair<string, object> pair in item.Value.GetParameters())
			{
				result.Add(pair.Key, pair.Value);
			}
			if (!result.ContainsKey("ph_id"))
				result.Add("ph_id", DBNull.Value);
			return result;
		}

		/// <summary>
		/// A phonogram is in use when any position of its plan refers to its plan number. A null
		/// phonogram, or one without a plan, returns false without querying.
		/// </summary>
		public bool CheckPhonogramInUse(Phonogram ph)
		{
			if (ph == null || ph.MediaPlan == null)
				return false;
			string cmd = @"
				SELECT COUNT(*) 
				FROM mp_positions 
				WHERE mediaplans_id = @mediaplans_id AND plan_number = @plan_number";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters["mediaplans_id"] = ph.MediaPlan.Id;
			parameters["plan_number"] = ph.PlanNumber;
			return Convert.ToInt32(SelectScalar(cmd, parameters)) > 0;
		}

		/// <summary>
		/// Only attribute rows with type 1 are returned. Each is a new PhonogramAttribute, not one
		/// of the instances built by GetPhonogramsAttributes.
		/// </summary>
		public List<PhonogramAttribute> GetAttributes()
		{
			const string query = "SELECT id, name FROM attribs WHERE type=1";
			DataTable selectResult = Select(query);
			List<PhonogramAttribute> result = new List<PhonogramAttribute>();
			foreach(DataRow row in selectResult.Rows)
			{
				PhonogramAttribute attr = new PhonogramAttribute((int)row["id"]);
				attr.Name = (string)row["name"];
				result.Add(attr);
			}
			return result;
		}
		#endregion Phonograms

		#region Payments
		/// <summary>
		/// Grid data listing the payments of every account of one covenantee, with the account
		/// number joined in. Because of the inner join, payments whose account row is missing do
		/// not appear.
		/// </summary>
		internal DataTable CreatePaymentsTableView(long covenanteeId)
		{
			string queryText = "select mp_payments.id,\r\n                         mp_payments.payment_date,\r\n                         mp_payments.price,\r\n                         mp_payments.order_number,\r\n						 mp_accounts.number as account_number\r\n                         from mp_payments INNER JOIN mp_accounts \r\n                         ON mp_payments.account_id = mp_accounts.id \r\n                         where mp_accounts.covenantee_id = " + covenanteeId;
			return Select(queryText);
		}

		/// <summary>
		/// Same view narrowed to a single account. An account that belongs to another covenantee
		/// yields an empty table.
		/// </summary>
		internal DataTable CreatePaymentsTableView(long covenanteeId, long accountId)
		{
			string queryText = "select mp_payments.id,\r\n                         mp_payments.payment_date,\r\n                         mp_payments.price,\r\n                         mp_payments.order_number,\r\n						 mp_accounts.number as account_number\r\n                         from mp_payments INNER JOIN mp_accounts \r\n                         ON mp_payments.account_id = mp_accounts.id \r\n                         where mp_accounts.covenantee_id = "
				+ covenanteeId + " and mp_accounts.id = " + accountId;
			return Select(queryText);
		}

		internal Payment GetPayment(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + PaymentsTable + " WHERE id = " + id);
			return RowToPayment(dt.Rows[0]);
		}

		public List<Payment> GetPayments(Account account)
		{
			return GetAllRows<Payment>(PaymentsTable, RowToPayment, "account_id = " + account.Id);
		}

		/// <summary>
		/// Each payment loads its Account through GetAccount, which loads that account's
		/// covenantee, organization and plan in turn, so one payment row leads to several queries.
		/// </summary>
		Payment RowToPayment(DataRow row)
		{
			int id = (int)row["id"];
			return new Payment(id) {
				Account = GetAccount((int)row["account_id"]),
				PaymentDate = (DateTime)row["payment_date"],
				Price = (decimal)row["price"],
				OrderNumber = (string)row["order_number"],
			};
		}

		internal void DeletePayment(Payment payment)
		{
			ExecuteDeleteQuery(PaymentsTable, "id = " + payment.Id);
		}

		internal int AddPayment(Payment payment)
		{
			return ExecuteInsertQuery(PaymentsTable, GetPaymentParams(payment));
		}

		/// <summary>
		/// A null OrderNumber reaches ExecuteQuery as null and is bound as DBNull there.
		/// </summary>
		Dictionary<string, object> GetPaymentParams(Payment payment)
		{
			return new Dictionary<string, object> {
				{ "account_id", payment.Account.Id },
				{ "payment_date", payment.PaymentDate },
				{ "price", payment.Price },
				{ "order_number", payment.OrderNumber },
			};
		}

		internal void UpdatePayment(Payment payment)
		{
			ExecuteUpdateQuery(PaymentsTable, "id = " + payment.Id, GetPaymentParams(payment));
		}
		#endregion Payments

		#region Discount Types
		public int AddDiscountType(DiscountType type)
		{
			return ExecuteInsertQuery(DiscountTypesTable,
				GetDiscountTypeParams(type));
		}

		public DiscountType GetDiscountType(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + DiscountTypesTable + " WHERE id = " + id);
			return RowToDiscountType(dt.Rows[0]);
		}

		public List<DiscountType> GetDiscountTypes()
		{
			return GetAllRows<DiscountType>(DiscountTypesTable, RowToDiscountType);
		}

		static Dictionary<string, object> GetDiscountTypeParams(DiscountType type)
		{
			return new Dictionary<string, object>() {
					{"name", type.Name},
					{"apply_method", type.ApplyMethod.Value},
				};
		}

		/// <summary>
		/// apply_method is a smallint turned back into a DiscountApplyMethod by FromValue, the
		/// reverse of the .Value written by GetDiscountTypeParams.
		/// </summary>
		static DiscountType RowToDiscountType(DataRow row)
		{
			int id = (int)row["id"];
			DiscountType value = new DiscountType(id);

			value.Name = (string)row["name"];
			value.ApplyMethod = DiscountApplyMethod.FromValue((Int16)row["apply_method"]);

			return value;
		}

		internal void DeleteDiscountType(DiscountType type)
		{
			ExecuteDeleteQuery(DiscountTypesTable, "id = " + type.Id);
		}
		#endregion
		#region Used Discounts
		public int AddUsedDiscount(UsedDiscount usedDiscount)
		{
			return ExecuteInsertQuery(UsedDiscountsTable,
				GetUsedDiscountParams(usedDiscount));
		}

		public void DeleteUsedDiscount(UsedDiscount discount)
		{
			ExecuteDeleteQuery(UsedDiscountsTable, "id = " + discount.Id);
		}

		public void UpdateUsedDiscount(UsedDiscount usedDiscount)
		{
			ExecuteUpdateQuery(UsedDiscountsTable,
				"id = " + usedDiscount.Id, GetUsedDiscountParams(usedDiscount));
		}

		/// <summary>
		/// Called by RowToMediaPlan while the plan is still being built. It assigns that plan to
		/// each used discount directly instead of looking it up again by mediaplans_id.
		/// </summary>
		private List<UsedDiscount> GetUsedDiscounts(MediaPlan plan)
		{
			return GetAllRows<UsedDiscount>(UsedDiscountsTable,
				delegate(DataRow row)
				{
					UsedDiscount ud = RowToUsedDiscount(row);
					ud.MediaPlan = plan;
					return ud;
				}, "mediaplans_id = " + plan.Id);
		}

		static Dictionary<string, object> GetUsedDiscountParams(UsedDiscount usedDiscount)
		{
			return new Dictionary<string, object>() {
				{ "manager_value", usedDiscount.Value },
				{ "discount_values_id", usedDiscount.Discount.Id },
				{ "mediaplans_id", usedDiscount.MediaPlan.Id },
			};
		}

		/// <summary>
		/// Leaves MediaPlan unset, and each caller assigns it. The discount, together with its
		/// tariff scale and type, is loaded through GetDiscountValue, so each row starts a chain of
		/// queries.
		/// </summary>
		UsedDiscount RowToUsedDiscount(DataRow row)
		{
			int id = (int)row["id"];
			UsedDiscount value = new UsedDiscount(id);

			value.Discount = GetDiscountValue((int)row["discount_values_id"]);
			value.Value = (short)row["manager_value"];
			return value;
		}
		/// <summary>
		/// Unlike the private overload, each row's plan is fetched with GetMediaPlan, which answers
		/// from mediaPlansCache after the first load of an id.
		/// </summary>
		public List<UsedDiscount> GetUsedDiscounts(DiscountValue value)
		{
			return GetAllRows<UsedDiscount>(UsedDiscountsTable,
				delegate(DataRow row)
				{
					UsedDiscount udisc = RowToUsedDiscount(row);
					udisc.MediaPlan = GetMediaPlan((int)row["mediaplans_id"]);
					return udisc;
				}
				, "discount_values_id = " + value.Id);
		}
		#endregion Used Discounts

		#region Covenantees
		public int AddCovenantee(Covenantee covenantee)
		{
			return ExecuteInsertQuery(CovenanteesTable, GetCovenanteeParams(covenantee));
		}

		public void DeleteCovenantee(Covenantee covenantee)
		{
			ExecuteDeleteQuery(CovenanteesTable, "id = " + covenantee.Id);
		}

		public void UpdateCovenantee(Covenantee covenantee)
		{
			ExecuteUpdateQuery(CovenanteesTable, "id = " + covenantee.Id, GetCovenanteeParams(covenantee));
		}

		public Covenantee GetCovenantee(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + CovenanteesTable + " WHERE id = " + id);
			return RowToCovenantee(dt.Rows[0]);
		}

		public List<Covenantee> GetCovenantees()
		{
			return GetAllRows<Covenantee>(CovenanteesTable, RowToCovenantee);
		}

		/// <summary>
		/// A key starting with '::' marks a raw SQL expression. The builders write GetDate() into
		/// the statement text instead of binding it, then remove the key from this dictionary.
		/// insertionTime is not written here. ResponsibleManager must be set.
		/// </summary>
		static Dictionary<string, object> GetCovenanteeParams(Covenantee covenantee)
		{
			return new Dictionary<string, object> {
					{"name", covenantee.Name},
					{"contacts", covenantee.Contacts},
					{"users_id", covenantee.ResponsibleManager.Id},
					{"::modificationTime", "GetDate()"},
					{"agency", covenantee.Agency}
				};
		}

		/// <summary>
		/// insertionTime and modificationTime must be non-NULL for the DateTime casts. When agency
		/// is NULL, the Covenantee's own default is kept. Loading a covenantee also loads its
		/// manager and that manager's groups.
		/// </summary>
		Covenantee RowToCovenantee(DataRow row)
		{
			int id = (int)row["id"];
			Covenantee value = new Covenantee(id);

			value.Name = (string)row["name"];
			value.Contacts = (string)row["contacts"];
			value.ResponsibleManager = GetUser((int)row["users_id"]);
			value.InsertionTime = (DateTime)row["insertionTime"];
			value.ModificationTime = (DateTime)row["modificationTime"];
			if (!row.IsNull("agency"))
			{
				value.Agency = (string)row["agency"];
			}
			return value;
		}
		#endregion Covenantees

		#region MediaPlans
		/// <summary>
		/// Lives across calls. RowToMediaPlan stores each plan it builds here. It is emptied by
		/// writes to the plans table through the generic methods, by MoveMediaPlan and by
		/// ClearMediaPlanCache. Code still holding a plan keeps the old instance after a clear.
		/// </summary>
		Dictionary<int, MediaPlan> mediaPlansCache = new Dictionary<int, MediaPlan>();
		/// <summary>
		/// Used only inside TableToPhonograms, so that each covenantee is loaded once per call.
		/// That method empties it before returning normally.
		/// </summary>
		Dictionary<int, Covenantee> covenanteesCache = new Dictionary<int, Covenantee>();

		/// <summary>
		/// The connection starts without a connection string, so ConnectionString must be set
		/// before any query.
		/// </summary>
		public MediaPlanDBAccessor(MediaPlannerControl component)
		{
			this.dbConnection = new SqlConnection();
			this.component = component;
		}

		public MediaPlanDBAccessor(MediaPlannerControl component, string connectionString)
		{
			this.dbConnection = new SqlConnection(connectionString);
			this.component = component;
		}

		/// <summary>
		/// Setting the string closes an open connection first, because SqlConnection does not
		/// accept a new connection string while it is open.
		/// </summary>
		public string ConnectionString
		{
			get { return dbConnection.ConnectionString; }
			set
			{
				if (dbConnection.State != ConnectionState.Closed)
					dbConnection.Close();
				dbConnection.ConnectionString = value;
			}
		}

		/// <summary>
		/// No exception is caught, so a server that cannot be reached surfaces as the exception
		/// thrown by Open.
		/// </summary>
		public void CheckConnection()
		{
			dbConnection.Open();
			dbConnection.Close();
		}

		/// <summary>
		/// Counts the positions by fetching every position row of the plan and taking the row count
		/// on the client.
		/// </summary>
		public int GetCountPositions(MediaPlan mediaPlan)
		{
			DataTable dt = Select(
				"SELECT * FROM mp_positions WHERE mediaplans_id = " + mediaPlan.Id);
			return dt.Rows.Count; 
		}

		/// <summary>
		/// Same pattern as DeletePhonogram, applied to position rows: stored items, both removed
		/// and current, are deleted by id, and negative ids are skipped.
		/// </summary>
		public void DeleteMediaPlanBlock(MediaPlanBlock block)
		{
			foreach (var item in block.Phonograms.RemovedItems)
			{
				if (item.Id >= 0)
				{
					ExecuteDeleteQuery(PositionsTable, "id = " + item.Id);
				}
			}
			foreach (var item in block.Phonograms)
			{
				if (item.Id >= 0)
					ExecuteDeleteQuery(PositionsTable, "id = " + item.Id);
			}
		}

		/// <summary>
		/// Same synchronisation as UpdatePhonogram but on position rows. Removed items with an id
		/// are deleted, stored items are updated, and items with a negative id are inserted, each
		/// in its own transaction.
		/// </summary>
		public void UpdateMediaPlanBlock(MediaPlanBlock block)
		{
			foreach (var item in block.Phonograms.RemovedItems)
			{
				if (item.Id >= 0)
				{
					ExecuteDeleteQuery(PositionsTable, "id = " + item.Id);
				}
			}
			foreach (var item in block.Phonograms)
			{
				var values = GetBlockItemParams(block, item);
				if (item.Id >= 0)
				{	
					ExecuteUpdateQuery(PositionsTable, "id = " + item.Id, values);
				}
				else
				{
					ExecuteInsertQuery(PositionsTable, values);
				}
			}
		}

		/// <summary>
		/// Block-level columns come from the block and per-item columns from the item. block_number
		/// is the item's Number narrowed to Int16, and plan_number names the phonogram being
		/// placed. Any extra item parameters with non-null values are added as further columns; a
		/// name that duplicates one already added makes Dictionary.Add throw.
		/// </summary>
		Dictionary<string, object> GetBlockItemParams(MediaPlanBlock block, ReferenceSet<Phonogram>.ReferenceItem item)
		{
			var result = new Dictionary<string, object>();
			result.Add("grid_blocks_id", block.GridBlock.Id);
			result.Add("mediaplans_id", block.MediaPlan.Id);
			result.Add("users_id", block.User.Id);
			result.Add("grid_clock_pos_id", block.PositionId);
			result.Add("date", block.Date);
			result.Add("block_number", (Int16)item.Number);
			result.Add("plan_number", item.Value.PlanNumber);
			result.Add("first", block.First);
			foreach (var name in item.Parameters)
			{
				var v = item[name];
				if (v != null) result.Add(name, item[name]);
			}
			return result;
		}

		public ExternalPhonogram GetExternalPhonogram(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + PHTable + " WHERE id = " + id);
			return RowToExternalPhonogram(dt.Rows[0]);
		}

		/// <summary>
		/// Asks the host, through the callback table and the control's window handle, for the ids
		/// of physical phonograms, then loads them with an OR chain. For ids 5 and 9 the loop
		/// builds "id = 5 OR id = 9 OR ", and Substring cuts off the trailing four characters " OR
		/// ". A null or empty id list returns an empty list without querying.
		/// </summary>
		public List<ExternalPhonogram> GetExternalPhonograms(Control control)
		{			
			// select trailers id into int array
			int[] ids = (int[])component.CallbackTable.GetTrailers(control.Handle.ToInt32());
			if (ids != null && ids.Length > 0)
			{
				string filter = "";
				foreach (int id in ids)
				{
					filter += "id = " + id.ToString() + " OR ";
				}
				filter = filter.Substring(0, filter.Length - 4);
				
				return GetAllRows<ExternalPhonogram>(PHTable, RowToExternalPhonogram, filter);
			}
			else
			{
				return new List<ExternalPhonogram>();
			}
		}

		/// <summary>
		/// Duration is divided by 1000 with integer division, so 15750 gives 15. A second query
		/// reads the phonogram's attribute values and maps them onto properties by each attribute's
		/// NICK.
		/// </summary>
		ExternalPhonogram RowToExternalPhonogram(DataRow row)
		{
			int id = (int)row["id"];
			ExternalPhonogram value = new ExternalPhonogram(id);

			// Fill the external trailer info
			value.Name = (string)row["Name"];
			// Any non-zero Deleted value marks the phonogram as removed.
			value.RemovedFlag = (int)row["Deleted"] == 0 ? false : true;
			value.FileName = (string)row["FileName"];
			value.PlannedDuration = (int)row["Duration"] / 1000;
			value.SampleSize = (int)row["SmplSize"];
			value.Frequency = (int)row["Freq"];
			value.PhStart = (int)row["Ph_Start"];
			value.PhStop = (int)row["Ph_Stop"];
			value.PhStartThis = (int)row["StartThis"];
			value.PhStartNext = (int)row["StartNext"];
			value.DDB_ID = (int)row["DDB_ID"];
			value.ID_Number = row["ID_Number"] as string;

			// Fill its attributes
			string attrs_query = "select " +
									"ATTRIBS.Type, " +
									"ATTRIBS.NICK, " +
									"ATTRIB_VALS.Name," +
									"ATTRIB_VALS.attr_id " +
									"from " +
									"PH_TO_ATTRVALS " +
									"JOIN ATTRIB_VALS on PH_TO_ATTRVALS.attrval_id = ATTRIB_VALS.id " +
									"JOIN ATTRIBS on ATTRIB_VALS.attr_id = ATTRIBS.id " +
									"where " +
									"PH_TO_ATTRVALS.ph_id = " + id;
			DataTable attrs = Select(attrs_query);
			foreach (DataRow attr_row in attrs.Rows)
			{
				// A NULL or empty NICK is skipped, and so are nicks not listed in the switch.
				// CATEGORY and ARTIST keep only the last value read. ACTIVITY and VOCAL join all
				// their values with ';', so vocal values A and then B give "A;B".
				string nick_field = attr_row.IsNull("NICK") ? string.Empty : (string)attr_row["NICK"];
				if (!string.IsNullOrEmpty(nick_field))
				{
					switch (nick_field)
					{
						case "CATEGORY":
							value.Category = (string)attr_row["Name"];
							break;
						case "ACTIVITY":
							if (!string.IsNullOrEmpty(value.Activity))
								value.Activity += ";";
							value.Activity += (string)attr_row["Name"];
							break;
						case "ARTIST":
							value.Cast = (string)attr_row["Name"];
							break;
						case "VOCAL":
							if (!string.IsNullOrEmpty(value.Voice))
								value.Voice += ";";
							value.Voice += (string)attr_row["Name"];
							break;
					}
				}
			}
			return value;
		}

		#endregion

		/// <summary>
		/// Create Attribute Category.
		/// </summary>
		public void CreateAttribute(string name, string nick, int type)
		{
			// The existence check and the insert run as one batch, so the attribute is added only
			// when no row has the same nick and type. A null name or nick is bound as an empty
			// string. Failures are logged by SafeExecuteQuery, not thrown.
			string query = string.Format("IF NOT EXISTS (SELECT ID FROM {0} WHERE NICK=@nick AND TYPE=@type) ",
						AttributesTable);
			query += "BEGIN ";
			query += string.Format("INSERT INTO {0} (Name,Type,Nick) VALUES (@name,@type,@nick) ",
						AttributesTable);
			query += "END";

			var parameters = new Dictionary<string, object>();
			parameters["name"] = name ?? string.Empty;
			parameters["nick"] = nick ?? string.Empty;
			parameters["type"] = type;
			SafeExecuteQuery(query, parameters);
		}

		public void UpdateSetting<T>(Setting<T> setting)
		{
			if (setting.Value == null)
				return;
			var _params = GetSettingParams(setting);
			if (ExecuteUpdateQuery(SettingsTable,
					"name = @name", _params) == 0)
			{
				setting.Id = ExecuteInsertQuery(SettingsTable, _params);
			}
		}

		/// <summary>
		/// Returns null when no row has this name. A null name is looked up as an empty string.
		/// </summary>
		public Setting<T> GetSetting<T>(string name)
		{		
			var parameters = new Dictionary<string, object>();
			parameters["name"] = name ?? string.Empty;
			DataTable dt = Select(
				"SELECT * FROM " + SettingsTable + " WHERE name = @name", parameters);
			if (dt.Rows.Count > 0)
				return RowToSetting<T>(dt.Rows[0]);
			return null;
		}

		/// <summary>
		/// The value is stored as the bytes written by BinaryFormatter, so its runtime type must be
		/// serializable. It must also pass SettingTypesBinder, or RowToSetting cannot read it back.
		/// </summary>
		static Dictionary<string, object> GetSettingParams<T>(Setting<T> setting)
		{
			var _params = new Dictionary<string, object>();
			_params.Add("name", setting.Name);
			_params.Add("enabled", setting.Enabled);
			
			using (MemoryStream ms = new MemoryStream())
			{
				BinaryFormatter fmt = new BinaryFormatter();
				fmt.Serialize(ms, setting.Value);
				_params.Add("value", ms.ToArray());
			}
			return _params;
		}

		/// <summary>
		/// An empty stored buffer gives default(T). A SerializationException, including a type
		/// refused by the binder, also gives default(T) and is not logged. Any other exception,
		/// such as an InvalidCastException when the stored type is not T, is logged and leaves
		/// Value as the new Setting had it.
		/// </summary>
		Setting<T> RowToSetting<T>(DataRow row)
		{
			int id = (int)row["id"];
			string name = (string)row["name"];
			var value = new Setting<T>(id, name);

			value.Enabled = (bool)row["enabled"];

			byte[] buffer = (byte[])row["value"];
			if (buffer.Length == 0)
			{
				value.Value = default(T);
			}
			else
			{
				using(MemoryStream ms = new MemoryStream(buffer))
				{
					try
					{
						// Other users of the database can write these bytes, so only the types that
						// settings are made of may be read back.
						BinaryFormatter fmt = new BinaryFormatter();
						fmt.Binder = new SettingTypesBinder();
						value.Value = (T)fmt.Deserialize(ms);
					}
					catch (SerializationException)
					{
						// If unable to deserialize the data, or it names another type
						value.Value = default(T);
					}
					catch (Exception exc)
					{
						component.CallbackTable.SendMessage(LogErrorMessage,
							"Deserialize Exception: " + exc.Message + "\n" + exc.StackTrace);
					}
				}				
			}
			return value;
		}

		/// <summary>
		/// Binds the types of a stored setting: primitives, strings, dates, enums, arrays and generic
		/// types of these, and the types of the plug-in's own assemblies. Any other type is refused.
		/// </summary>
		sealed class SettingTypesBinder : SerializationBinder
		{
			/// <summary>
			/// Type.GetType is called with throwOnError true, so a type name that cannot be
			/// resolved throws from here and is logged by RowToSetting's general catch. A resolved
			/// but refused type throws SerializationException, which becomes default(T) there.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, true);
				if (!IsSettingType(type))
					throw new SerializationException("A setting cannot hold the type " + type.FullName);
				return type;
			}

			/// <summary>
			/// Arrays are judged by their element type, recursively, so int[][] passes. A generic
			/// type needs every type argument accepted and must also itself be primitive or an
			/// enum, or come from one of the listed assemblies. For example,
			/// ImmutableList&lt;string&gt; passes, because its definition is in a listed assembly
			/// and string is accepted.
			/// </summary>
			static bool IsSettingType(Type type)
			{
				if (type.IsArray)
					return IsSettingType(type.GetElementType());
				if (type.IsGenericType && !Array.TrueForAll(type.GetGenericArguments(), IsSettingType))
					return false;
				return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) ||
					type.Assembly == typeof(MediaPlanDBAccessor).Assembly ||
					type.Assembly == typeof(MediaPlanner.Utilities.LogbookAction).Assembly ||
					type.Assembly == typeof(storm.controls.ImmutableList<>).Assembly;
			}
		}
		#region Report templates
		/// <summary>
		/// Each pair of a ReportTemplate and a ReportApplication is one row of the reports table.
		/// Add writes one application, while update and delete loop over all of the template's
		/// applications by their row ids.
		/// </summary>
		public int AddReportTemplate(ReportTemplate rt, ReportApplication rapp)
		{
			return ExecuteInsertQuery(ReportsTable, GetReportTemplateParams(rt, rapp));
		}

		public void DeleteReportTemplate(ReportTemplate rt)
		{
			foreach (var app in rt.ReportApplications)
				ExecuteDeleteQuery(ReportsTable, string.Format("id = {0}", app.Id));
		}

		public void UpdateReportTemplate(ReportTemplate rt)
		{
			foreach (var app in rt.ReportApplications)
				ExecuteUpdateQuery(ReportsTable, string.Format("id = {0}", app.Id), GetReportTemplateParams(rt, app));
		}

		public ReportTemplate GetReportTemplate(int applicationId)
		{
			DataTable dt = Select(string.Format("SELECT * FROM {0} WHERE id = {1}", ReportsTable, applicationId));
			return RowToReportTemplate(dt.Rows[0]);
		}

		/// <summary>
		/// Rows of a report type already seen are merged into the first template built for that
		/// type. Each row's single application is added unless an application of the same type is
		/// already there, so a later row repeating a (report type, application type) pair is
		/// dropped.
		/// </summary>
		public List<ReportTemplate> GetReportTemplates()
		{
			List<ReportTemplate> result = new List<ReportTemplate>();
			DataTable dt = Select(string.Format("select *from {0}", ReportsTable));
			foreach (DataRow row in dt.Rows)
			{
				ReportTemplate template = RowToReportTemplate(row);
				ReportTemplate existedReport = result.Find(rep => rep.ReportType == template.ReportType);
				if (existedReport != null)
				{
					bool isApp = existedReport.ReportApplications.Exists(app => 
						template.ReportApplications.Count > 0 && app.ApplicationType == template.ReportApplications[0].ApplicationType);
					if (!isApp && template.ReportApplications.Count > 0) 
						existedReport.ReportApplications.Add(template.ReportApplications[0]);
				}
				else
				{
					result.Add(template);
				}
			}
			return result;
		}

		static Dictionary<string, object> GetReportTemplateParams(ReportTemplate rt, ReportApplication rapp)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			result["type"] = (int)rt.ReportType;
			result["app_type"] = (int)rapp.ApplicationType;
			result["is_used_app"] = rapp.IsActive;
			result["xml"] = rapp.XmlTemplate;
			result["xslt"] = rapp.XsltTemplate;
			return result;
		}

		/// <summary>
		/// Looks up the template and application objects by the stored type values, then fills the
		/// application from the row. Each row yields a template that holds exactly one application.
		/// </summary>
		ReportTemplate RowToReportTemplate(DataRow row)
		{
			ReportTypes reportType = (ReportTypes)row["type"];
			var template = AvailableReports.GetReportByType(reportType);
			ApplicationTypes appType = (ApplicationTypes)row["app_type"];
			ReportApplication app = Applications.GetApplicationByType(appType);
			app.Id = (int)row["id"];
			app.IsActive = (bool)row["is_used_app"];
			app.XmlTemplate = (string)row["xml"];
			app.XsltTemplate = (string)row["xslt"];
			template.ReportApplications.Add(app);
			return template;
		}
		#endregion Reports

		#region BaseCosts
		public int AddBaseCost(BaseCost baseCost)
		{
			return ExecuteInsertQuery(BaseCostsTable, GetBaseCostParams(baseCost));
		}

		public void DeleteBaseCost(BaseCost baseCost)
		{
			ExecuteDeleteQuery(BaseCostsTable, "id = " + baseCost.Id);
		}

		public void UpdateBaseCost(BaseCost baseCost)
		{
			ExecuteUpdateQuery(BaseCostsTable, "id = " + baseCost.Id,
				GetBaseCostParams(baseCost));
		}

		public List<BaseCost> GetBaseCosts(TariffScale tariffScale)
		{
			return GetAllRows<BaseCost>(BaseCostsTable, RowToBaseCost,
				"tariff_scales_id = " + tariffScale.Id);
		}

		/// <summary>
		/// date matters only for a specific day. When Day.DateTime is null, the current time is
		/// written just to fill the column. RowToBaseCost reads date back only when day equals
		/// Day.SpecificDayValue.
		/// </summary>
		static Dictionary<string, object> GetBaseCostParams(BaseCost baseCost)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			result.Add("tariff_scales_id", baseCost.TariffScale.Id);
			result.Add("day", baseCost.Day.Value);
			result.Add("cost", baseCost.Cost);
			result.Add("hour", baseCost.Hour);
			result.Add("date", baseCost.Day.DateTime ?? DateTime.Now);
			result.Add("show_type", baseCost.ShowType.Value);
			return result;
		}

		/// <summary>
		/// day holds either a code decoded by Day.FromValue or the marker Day.SpecificDayValue.
		/// With the marker, the date column supplies the actual day.
		/// </summary>
		BaseCost RowToBaseCost(DataRow row)
		{
			int id = (int)row["id"];
			var value = new BaseCost(id);

			value.Cost = (decimal)row["cost"];
			value.Hour = (short)row["hour"];
			value.TariffScale = GetTariffScale((int)row["tariff_scales_id"]);
			value.ShowType = TrailerShowType.FromValue((short)row["show_type"]);
			short dayVal = (short)row["day"];
			value.Day = dayVal != Day.SpecificDayValue ?
				Day.FromValue(dayVal) :
				Day.FromDate((DateTime)row["date"]);
			return value;
		}

		#endregion BaseCosts

		#region Mediaplans
		public int AddMediaPlan(MediaPlan plan)
		{
			return ExecuteInsertQuery(MediaPlansTable, GetMediaPlanParams(plan));
		}

		public void UpdateMediaPlan(MediaPlan plan)
		{
			ExecuteUpdateQuery(MediaPlansTable, "id = " + plan.Id, GetMediaPlanParams(plan));
		}

		/// <summary>
		/// Checks the cache first, so a cached plan is returned even if its row has changed since,
		/// until the cache is cleared. On a miss, a negative id throws, and any row count other
		/// than exactly one throws with the count in the message. RowToMediaPlan has already cached
		/// the plan; the store here writes the same instance again.
		/// </summary>
		public MediaPlan GetMediaPlan(int id)
		{
			MediaPlan result;
			if (!mediaPlansCache.TryGetValue(id, out result))
			{
				if (id < 0)
				{
					throw new Exception(string.Format("id = {0} , id должен быть >= 0", id));
				}
				DataTable dt = Select("SELECT * FROM " + MediaPlansTable + " WHERE id = " + id);
				if (dt.Rows.Count != 1)
				{
					throw new Exception(string.Format("Количество медиапланов полученных по id, !=1 , а равно {0}", dt.Rows.Count));
				}
				result = RowToMediaPlan(dt.Rows[0]);
				mediaPlansCache[id] = result;
			}
			return result;
		}

		/// <summary>
		/// MIN and MAX over no rows return a single row of NULLs, so a plan without positions gets
		/// today as both dates. Otherwise both dates are cut to midnight. Only the object changes;
		/// nothing is written back to the database.
		/// </summary>
		public void RefreshMediaPlanDates(MediaPlan mp)
		{
			DataTable dt = Select(string.Format(
				"SELECT MIN(date) as begin_date, MAX(date) as end_date FROM mp_positions WHERE mediaplans_id={0}",
				mp.Id));
			if (!(dt.Rows[0]["begin_date"] is DBNull))
			{
				DateTime begin = (DateTime)dt.Rows[0]["begin_date"];
				DateTime end = (DateTime)dt.Rows[0]["end_date"];
				mp.BeginDate = begin.Date;
				mp.EndDate = end.Date;
			}
			else
			{
				mp.BeginDate = DateTime.Today;
				mp.EndDate = mp.BeginDate;
			}
		}

		/// <summary>
		/// Every row goes through RowToMediaPlan, which runs queries for each plan's related
		/// entities and refills the cache with each plan. The same holds for the filtered overloads
		/// below.
		/// </summary>
		public List<MediaPlan> GetMediaPlans()
		{
			return GetAllRows<MediaPlan>(
				MediaPlansTable, RowToMediaPlan);
		}

		public List<MediaPlan> GetMediaPlans(TariffScale tariffScale)
		{
			return GetAllRows<MediaPlan>(
				MediaPlansTable, RowToMediaPlan, "tariff_scales_id = " + tariffScale.Id);
		}

		public List<MediaPlan> GetMediaPlans(Covenantee covenantee)
		{
			return GetAllRows<MediaPlan>(
				MediaPlansTable, RowToMediaPlan, "covenantees_id = " + covenantee.Id);
		}

		public int GetMediaPlansCount(Covenantee covenantee)
		{
			var parameters = new Dictionary<string, object>();
			parameters["id"] = covenantee.Id;
			return Convert.ToInt32(SelectScalar(
				string.Format("SELECT Count(*) FROM {0} where covenantees_id = @id", MediaPlansTable), parameters));
		}

		public List<MediaPlan> GetMediaPlans(Covenantee covenantee, Schedule schedule)
		{
			return GetAllRows<MediaPlan>(
				MediaPlansTable, RowToMediaPlan, 
				"covenantees_id = " + covenantee.Id + " and schedules_id = " + schedule.Id);
		}

		public List<MediaPlan> GetMediaPlans(Schedule schedule)
		{
			return GetAllRows<MediaPlan>(
				MediaPlansTable, RowToMediaPlan, "schedules_id = " + schedule.Id);
		}

		public void DeleteMediaPlan(MediaPlan mediaPlan)
		{
			ExecuteDeleteQuery(MediaPlansTable, "id = " + mediaPlan.Id);
		}

		/// <summary>
		/// Nullable properties such as Cost, ReservTerm or PrevStatus reach ExecuteQuery as null
		/// and are bound as DBNull. Covenantee, Schedule, TariffScale and User must all be set, or
		/// reading their Id throws.
		/// </summary>
		static Dictionary<string, object> GetMediaPlanParams(MediaPlan mediaPlan)
		{
			return new Dictionary<string, object> {
					{"name", mediaPlan.Name},
					{"begin_date", mediaPlan.BeginDate},
					{"end_date", mediaPlan.EndDate},
					{"modify_date", mediaPlan.ModifyDate},
					{"status", mediaPlan.Status},
					{"covenantees_id", mediaPlan.Covenantee.Id},
					{"schedules_id", mediaPlan.Schedule.Id},
					{"tariff_scales_id", mediaPlan.TariffScale.Id},
					{"users_id", mediaPlan.User.Id},
					{"cost", mediaPlan.Cost},
					{"releasedCost", mediaPlan.ReleasedCost},
					{"payment_way", mediaPlan.Payment},
					{"reserv_term", mediaPlan.ReservTerm},
					{"reserv_from", mediaPlan.ReservDateFrom},
					{"prev_status", mediaPlan.PrevStatus},
				};
		}

		/// <summary>
		/// The plan goes into the cache before its references are resolved, so a nested
		/// GetMediaPlan for the same id during the build gets this partly filled instance instead
		/// of loading it again. Nullable columns are assigned only when non-NULL; otherwise the
		/// object's defaults stay.
		/// </summary>
		MediaPlan RowToMediaPlan(DataRow row)
		{
			int id = (int)row["id"];
			MediaPlan value = new MediaPlan(this, id);
			mediaPlansCache[id] = value;

			value.Name = (string)row["name"];
			value.BeginDate = (DateTime)row["begin_date"];
			value.EndDate = (DateTime)row["end_date"];
			value.ModifyDate = (DateTime)row["modify_date"];
			// The column is boxed as a short, so it is unboxed as Int16 first and then converted
			// to the enum, because unboxing must use the boxed type.
			value.Status = (MediaPlanStatus)(Int16)row["status"];
			value.Covenantee = GetCovenantee((int)row["covenantees_id"]);
			value.Schedule = GetSchedule((int)row["schedules_id"]);
			value.TariffScale = GetTariffScale((int)row["tariff_scales_id"]);
			value.User = GetUser((int)row["users_id"]);
			if (!row.IsNull("cost"))
				value.Cost = (decimal?)row["cost"];
			if (!row.IsNull("releasedCost"))
				value.ReleasedCost = (decimal?)row["releasedCost"];
			if (!row.IsNull("payment_way"))
				value.Payment = (PaymentWay?)(Int16?)row["payment_way"];
			if (!row.IsNull("reserv_term"))
				value.ReservTerm = (int?)row["reserv_term"];
			if (!row.IsNull("reserv_from"))
				value.ReservDateFrom = (DateTime?)row["reserv_from"];
			if (!row.IsNull("prev_status"))
				value.PrevStatus = (MediaPlanStatus?)(Int16?)row["prev_status"];

			
			// Note that positions field is not initialized.
			// In order to have valid set of positions
			// call LoadPositions on MediaPlan object.
			value.Blocks = new MediaPlanBlock[0];
			// Used discounts are loaded eagerly: one query for the list, then a discount lookup
			// chain for each row.
			value.UsedDiscounts = GetUsedDiscounts(value);
			return value;
		}
		#endregion

		#region Schedule
		public Schedule GetSchedule(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + SchedulesTable + " WHERE id = " + id);
			return RowToSchedule(dt.Rows[0]);
		}

		public List<Schedule> GetSchedules()
		{
			return GetAllRows<Schedule>(SchedulesTable, RowToSchedule);
		}

		/// <summary>
		/// disabled may be NULL and is kept as a nullable int.
		/// </summary>
		static Schedule RowToSchedule(DataRow row)
		{
			int id = (int)row["id"];
			var value = new Schedule(id);

			value.Name = (string)row["name"];
			value.Path = (string)row["path"];
			value.Disabled = !row.IsNull("disabled") ? (int?)row["disabled"] : null;
			
			return value;
		}
		#endregion

		#region Tariff Scales

		public int AddTariffScale(TariffScale tariffScale)
		{
			return ExecuteInsertQuery(TariffScalesTable, GetTariffScaleParams(tariffScale));
		}

		public void DeleteTariffScale(TariffScale tariffScale)
		{
			ExecuteDeleteQuery(TariffScalesTable, "id = " + tariffScale.Id);
		}

		public void UpdateTariffScale(TariffScale tariffScale)
		{
			ExecuteUpdateQuery(TariffScalesTable, "id = " + tariffScale.Id,
				GetTariffScaleParams(tariffScale));
		}

		public TariffScale GetTariffScale(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + TariffScalesTable + " WHERE id = " + id);
			return RowToTariffScale(dt.Rows[0]);
		}

		public List<TariffScale> GetTariffScales()
		{
			return GetAllRows<TariffScale>(TariffScalesTable, RowToTariffScale);
		}

		public List<TariffScale> GetTariffScales(Schedule s)
		{
			return GetAllRows<TariffScale>(TariffScalesTable, RowToTariffScale, "schedules_id = " + s.Id);
		}

		/// <summary>
		/// The exchange rate is stored as an integer number of hundredths. decimal Math.Round
		/// rounds halves to even, so 2.345 becomes 234.5, then 234, and RowToTariffScale reads it
		/// back as 2.34.
		/// </summary>
		static Dictionary<string, object> GetTariffScaleParams(TariffScale tariffScale)
		{
			return new Dictionary<string, object> {
					{"begin_date", tariffScale.BeginDate},
					{"type", tariffScale.Type.Value},
					{"max_persent", tariffScale.MaxDiscountPercent},
					{"exchange", Convert.ToInt32(Math.Round(
						tariffScale.ExchangeRate * 100M))},
					{"schedules_id", tariffScale.Schedule.Id},
				};
		}

		TariffScale RowToTariffScale(DataRow row)
		{
			int id = (int)row["id"];
			var value = new TariffScale(id);
			value.Schedule = GetSchedule((int)row["schedules_id"]);

			value.BeginDate = (DateTime)row["begin_date"];
			value.MaxDiscountPercent = (short)row["max_persent"];
			value.ExchangeRate = (int)row["exchange"] / 100M;
			value.Type = TariffScaleType.FromValue((Int16)row["type"]);

			return value;
		}

		public int TariffScaleCount()
		{
			return Convert.ToInt32(SelectScalar("SELECT COUNT(*) FROM mp_tariff_scales", null));
		}
		#endregion

		#region Step Tariffing methods
		public int AddStepTariffingScale(StepTariffingItem stepTariffingItem)
		{
			return ExecuteInsertQuery(StepTariffingTable,
				GetStepTariffingScaleParams(stepTariffingItem));
		}

		/// <summary>
		/// Removes all step rows of the scale with one statement, unlike the overload below, which
		/// removes a single row by id.
		/// </summary>
		public void DeleteStepTariffingScale(TariffScale tariffScale)
		{
			ExecuteDeleteQuery(StepTariffingTable, "tariff_scales_id = " + tariffScale.Id);
		}
		
		public void DeleteStepTariffingScale(StepTariffingItem stepTariffingItem)
		{
			ExecuteDeleteQuery(StepTariffingTable, "id = " + stepTariffingItem.Id);
		}

		public void UpdateStepTariffingScale(StepTariffingItem stepTariffingItem)
		{
			ExecuteUpdateQuery(StepTariffingTable,
				"id = " + stepTariffingItem.Id, GetStepTariffingScaleParams(stepTariffingItem));
		}

		public List<StepTariffingItem> GetStepTariffingList(int tariffScaleId)
		{
			string filter = string.Format("tariff_scales_id = {0}", tariffScaleId);
			return GetAllRows<StepTariffingItem>(StepTariffingTable,
				RowToStepTariffing, filter);
		}

		static Dictionary<string, object> GetStepTariffingScaleParams(StepTariffingItem stepTariffingItem)
		{
			return new Dictionary<string, object>() {
					{"tariff_scales_id", stepTariffingItem.TariffScaleId},
					{"min_spot_duration", stepTariffingItem.MinDuration},
					{"max_spot_duration", stepTariffingItem.MaxDuration},
					{"ratio", stepTariffingItem.Ratio},
				};
		}

		StepTariffingItem RowToStepTariffing(DataRow row)
		{
			int id = (int)row["id"];
			StepTariffingItem value = new StepTariffingItem(id);
			value.TariffScaleId = (int)row["tariff_scales_id"];
			value.MinDuration = (Int16)row["min_spot_duration"];
			value.MaxDuration = (Int16)row["max_spot_duration"];
			value.Ratio = (decimal)row["ratio"];
			return value;
		}

		#endregion

		#region Organizations
		public int AddOrganization(Organization org)
		{
			return ExecuteInsertQuery(OrganizationsTable, GetOrganizationParams(org));
		}

		public void DeleteOrganization(Organization org)
		{
			ExecuteDeleteQuery(OrganizationsTable, "id = " + org.Id);
		}

		public void UpdateOrganization(Organization org)
		{
			ExecuteUpdateQuery(OrganizationsTable, "id = " + org.Id,
				GetOrganizationParams(org));
		}

		public List<Organization> GetOrganizations(Covenantee covenantee)
		{
			return GetAllRows<Organization>(OrganizationsTable, RowToOrganization, "covenantees_id = " + covenantee.Id);
		}

		static Dictionary<string, object> GetOrganizationParams(Organization org)
		{
			return new Dictionary<string, object> {
					{"name", org.Name},
					{"covenantees_id", org.Covenantee.Id},
				};
		}

		/// <summary>
		/// Each organization loads its covenantee again, together with that covenantee's manager
		/// and groups.
		/// </summary>
		Organization RowToOrganization(DataRow row)
		{
			int id = (int)row["id"];
			Organization value = new Organization(id);

			value.Name = (string)row["name"];
			value.Covenantee = GetCovenantee((int)row["covenantees_id"]);
			
			return value;
		}
		#endregion

		#region Work days
		/// <summary>
		/// The existence check and the insert run as one batch, so a schedule gets at most one row
		/// for a given date from this method. The new id is not returned, and failures are logged
		/// rather than thrown.
		/// </summary>
		public void AddClosedDay(ClosedDay closedDay)
		{
			string query = string.Format(
				"if not exists(select *from {0} where closed_day=@closed_day and shedule_id=@shedule_id) ",
				ClosedDaysTable);
			query += "begin ";
			query += string.Format(
				"insert into {0} (shedule_id, closed_day) values(@shedule_id, @closed_day) ", ClosedDaysTable);
			query += "end";
			SafeExecuteQuery(query, GetClosedDayParams(closedDay));
		}

		public void DeleteClosedDay(ClosedDay closedDay)
		{
			ExecuteDeleteQuery(ClosedDaysTable, "id = " + closedDay.Id);
		}

		public List<ClosedDay> GetClosedDays(int scheduleId)
		{
			return GetAllRows<ClosedDay>(ClosedDaysTable, RowToClosedDay, "shedule_id = " + scheduleId);
		}

		static Dictionary<string, object> GetClosedDayParams(ClosedDay closedDay)
		{
			return new Dictionary<string, object> {
					{"shedule_id", closedDay.ScheduleId},
					{"closed_day", closedDay.Day},
				};
		}

		ClosedDay RowToClosedDay(DataRow row)
		{
			ClosedDay closedDay = new ClosedDay();
			closedDay.Id = (int)row["id"];
			closedDay.ScheduleId = (int)row["shedule_id"];
			closedDay.Day = (DateTime)row["closed_day"];
			return closedDay;
		}
		#endregion 

		#region Users
		/// <summary>
		/// Runs two queries, one for the user and one for their groups. There is no user cache, so
		/// plans, covenantees and positions each get their own User instance.
		/// </summary>
		public User GetUser(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + UsersTable + " WHERE id = " + id);
			User value = RowToUser(dt.Rows[0]);
			FillUserGroups(value);
			return value;
		}

		/// <summary>
		/// Fills every user's groups first, then returns only the users for which
		/// BelongToPredefinedGroup is true.
		/// </summary>
		public List<User> GetUsers()
		{
			var users = GetAllRows<User>(UsersTable, RowToUser);
			List<User> predefinedUsers = new List<User>(); 
			foreach (User u in users)
			{
				FillUserGroups(u);
				if (u.BelongToPredefinedGroup())
				{
					predefinedUsers.Add(u);
				}
			}
			return predefinedUsers;
		}

		void FillUserGroups(User user)
		{
			List<UserGroup> groups = GetGroupsOfUser(user);
			foreach (UserGroup ug in groups)
			{
				user.AddToGroup(ug);
			}
		}

		static User RowToUser(DataRow row)
		{
			int id = (int)row["id"];
			User value = new User(id);
			value.Login = (string)row["login"];
			value.FullName = (string)row["fullname"];
			value.Description = row["description"] as string;
			return value;
		}

		public List<UserGroup> GetGroupsOfUser(User user)
		{
			string query = "SELECT groups.id, groups.str_id, groups.name\r\n                  " +
				"FROM groups INNER JOIN\r\n                       user_group ON groups.id = user_group.group_id\r\n                  " +
				"WHERE user_group.user_id = " + user.Id;
			DataTable dt = Select(query);
			return ConvertRows<UserGroup>(dt, RowToUserGroup);
		}

		/// <summary>
		/// str_id is trimmed before use. A NULL str_id selects the constructor that takes only the
		/// id.
		/// </summary>
		static UserGroup RowToUserGroup(DataRow row)
		{
			var id = (int)row["id"];
			var predefId = row["str_id"] as string;
			UserGroup value = predefId != null ? 
				new UserGroup(id, predefId.Trim()) : new UserGroup(id);
			value.Name = (string)row["name"];
			return value;	
		}
		#endregion

		#region Reports
		public DataTable CreateCovenanteeTableView(User user)
		{
			string query = "SELECT " +
				CovenanteesTable + ".id,\r\n                         name,\r\n                         contacts,\r\n						 insertionTime, modificationTime,\r\n                         users.id AS usersId,\r\n                         users.login,\r\n                         users.FullName AS userFullName\r\n                         FROM " +
						CovenanteesTable + " INNER JOIN\r\n                         users ON " + CovenanteesTable + ".users_id = users.id";
			Dictionary<string, object> parameters = null;
			if (user != null)
			{
				query += " WHERE users.id = @userID";
				parameters = new Dictionary<string, object>();
				parameters["userID"] = user.Id;
			}
			return Select(query, parameters);
		}

		public DataTable CreateMediaPlanTableView(int? covenanteeId, User user)
		{
			int id = covenanteeId ?? -1;
			string query = @"SELECT " + MediaPlansTable + @".id,
                         " + MediaPlansTable + @".name,
                         " + MediaPlansTable + @".begin_date,
                         " + MediaPlansTable + @".end_date,
                         " + MediaPlansTable + @".modify_date,
                         " + MediaPlansTable + @".status as statusId,
						 " + MediaPlansTable + @".cost,
						 " + MediaPlansTable + @".releasedCost,
                         " + MediaPlansTable + @".payment_way as paymentWayId,
                         " + SchedulesTable + @".name AS sheduleName,
						 users.fullname AS userName,
						 " + CovenanteesTable + @".name AS covenantee
                  FROM " + MediaPlansTable + @" INNER JOIN
                       " + SchedulesTable + " ON " + MediaPlansTable + @".schedules_id = " +
							SchedulesTable + @".id LEFT OUTER JOIN users ON  
					   " + MediaPlansTable + @".users_id = users.id LEFT OUTER JOIN 
					   " + CovenanteesTable + @" on " + CovenanteesTable +
						@".id = " + MediaPlansTable + @".covenantees_id
                  WHERE " + MediaPlansTable + @".covenantees_id = @covenantees_id";
			var parameters = new Dictionary<string, object>();
			parameters["covenantees_id"] = id;
			if (user != null)
			{
				query += @" AND users.id = @userID";
				parameters["userID"] = user.Id;
			}

			DataTable dt = Select(query, parameters);

			dt.PrimaryKey = new DataColumn[] { dt.Columns["id"] };

			dt.Columns.Add(new DataColumn("status", typeof(string)));
			dt.Columns.Add(new DataColumn("bills", typeof(string)));
			dt.Columns.Add(new DataColumn("payments", typeof(decimal)));
			dt.Columns.Add(new DataColumn("balance", typeof(decimal)));
			dt.Columns.Add(new DataColumn("payment_way", typeof(string)));

			foreach (DataRow row in dt.Rows)
			{
				SetupMediaPlanRow(row);				
			}
			return dt;
		}

		/// <summary>
		/// Builds the same view for a single plan and returns its row, which still belongs to a
		/// one-row table. An unknown id makes Rows[0] throw.
		/// </summary>
		DataRow CreateMediaPlanRow(int mediaPlanId)
		{
			string query = @"SELECT " + MediaPlansTable + @".id,
                         " + MediaPlansTable + @".name,
                         " + MediaPlansTable + @".begin_date,
                         " + MediaPlansTable + @".end_date,
                         " + MediaPlansTable + @".modify_date,
                         " + MediaPlansTable + @".status as statusId,
						 " + MediaPlansTable + @".cost,
						 " + MediaPlansTable + @".releasedCost,
                         " + MediaPlansTable + @".payment_way as paymentWayId,
                         " + SchedulesTable + @".name AS sheduleName,
						 users.fullname AS userName,
						 " + CovenanteesTable + @".name AS covenantee
                  FROM " + MediaPlansTable + @" INNER JOIN
                       " + SchedulesTable + " ON " + MediaPlansTable + @".schedules_id = " +
							SchedulesTable + @".id LEFT OUTER JOIN users ON  
					   " + MediaPlansTable + @".users_id = users.id LEFT OUTER JOIN 
					   " + CovenanteesTable + @" on " + CovenanteesTable +
						@".id = " + MediaPlansTable + @".covenantees_id
                  WHERE " + MediaPlansTable + @".id = " + mediaPlanId;
			DataTable dt = Select(query);

			dt.PrimaryKey = new DataColumn[] { dt.Columns["id"] };

			dt.Columns.Add(new DataColumn("status", typeof(string)));
			dt.Columns.Add(new DataColumn("bills", typeof(string)));
			dt.Columns.Add(new DataColumn("payments", typeof(decimal)));
			dt.Columns.Add(new DataColumn("balance", typeof(decimal)));
			dt.Columns.Add(new DataColumn("payment_way", typeof(string)));
			
			DataRow row = dt.Rows[0];			
			SetupMediaPlanRow(row);
			return row;
		}

		/// <summary>
		/// A plan not yet in dt is copied in with ImportRow. An existing row is overwritten column
		/// by column by index, which relies on both tables having the same column order; they do,
		/// since both come from the same SELECT followed by the same five added columns.
		/// </summary>
		public void RefreshMediaPlanRow(DataTable dt, int mediaPlanId)
		{
			DataRow row = dt.Rows.Find(mediaPlanId);
			DataRow newRow = CreateMediaPlanRow(mediaPlanId);
			if (row == null)
			{
				dt.ImportRow(newRow);
			}
			else
			{
				for (int i = 0; i < row.Table.Columns.Count; ++i )
					row[i] = newRow[i];
			}
		}

		/// <summary>
		/// bills lists the plan's account numbers joined with ", ", and payments adds up their
		/// payment sums, skipping accounts whose sum is NULL. When no account has a payment,
		/// payments and balance stay NULL. balance subtracts payments from releasedCost when
		/// present, otherwise from cost; for example, cost 1000 and payments 400 give 600.
		/// </summary>
		void SetupMediaPlanRow(DataRow row)
		{
			var parameters = new Dictionary<string, object>();
			row["status"] = Utils.MediaPlanStatusToString((MediaPlanStatus)(Int16)row["statusId"]);

			parameters["mediaplan_id"] = row["id"];

			// The left join keeps accounts that have no payments, so their numbers still appear in
			// bills.
			DataTable accounts = Select(
				"select mp_accounts.number, Sum(mp_payments.price) sum " +
				"FROM mp_accounts left JOIN mp_payments ON  " +
					"mp_accounts.id = mp_payments.account_id " +
				"WHERE mediaplan_id = @mediaplan_id " +
				"GROUP BY number",
				parameters);
			StringBuilder sb = new StringBuilder();
			decimal? payments = null;
			foreach (DataRow account in accounts.Rows) {
				if(sb.Length > 0)
					sb.Append(", ");
				sb.Append((string)account[0]);
				if(!account.IsNull("sum"))
					payments = (payments ?? 0) + (decimal)account["sum"];
			}
			row["bills"] = sb.ToString();
			if (payments != null) {
				row["payments"] = payments;
				decimal? cost = null;
				if (!row.IsNull("releasedCost"))
					cost = (decimal?)row["releasedCost"];
				else if (!row.IsNull("cost"))
					cost = (decimal?)row["cost"];
				if(cost != null)
					row["balance"] = (decimal)cost - (decimal)payments;
			}

			// A missing payment way is shown as a direct sale.
			row["payment_way"] = Utils.PaymentWayToString(row.IsNull("paymentWayId") ? PaymentWay.DirectSale : (PaymentWay)(Int16)row["paymentWayId"]);
		}

		/// <summary>
		/// Column list shared by the trailer views; callers append their own joins and WHERE
		/// clause.
		/// </summary>
		private static string GetTrailersSelectCmd()
		{
			return "SELECT " + PhonogramsTable + ".id,\r\n                         " +
				PhonogramsTable + ".ph_id,\r\n                         " +
				PhonogramsTable + ".plan_number,\r\n                         " +
				PhonogramsTable + ".type,\r\n                         " +
				PhonogramsTable + ".text,\r\n                         " + 
				PhonogramsTable + ".duration,\r\n" +
				PhonogramsTable + ".plan_number_pos\r\n                  " +
				"FROM " + PhonogramsTable;
		}

		/// <summary>
		/// The inner join with the plans table excludes phonograms that are bound to no plan.
		/// </summary>
		public DataTable CreateTrailersTableViewForCovenantee(int covenanteeId)
		{
			string query = GetTrailersSelectCmd() + @"
                  INNER JOIN " + MediaPlansTable + @" ON " + PhonogramsTable + @".mediaplan_id = " + MediaPlansTable + @".id
                  WHERE " + MediaPlansTable + ".covenantees_id = " + covenanteeId;
			return Select(query);
		}
		#endregion

		#region Abstract operations
		/// <summary>
		/// Builds the INSERT, runs it and reads the new identity inside one transaction, then
		/// commits and returns that identity. With openConnection false the caller must already
		/// have opened dbConnection, and it is left open afterwards. On failure the transaction is
		/// rolled back and the query text is logged together with each parameter value.
		/// </summary>
		public int ExecuteInsertQuery(string tableName,
			Dictionary<string, object> parameters, bool openConnection)
		{
			// Any write to the plans table empties the plan cache first, so later GetMediaPlan
			// calls read from the database. The update and delete methods below do the same.
			if (tableName == MediaPlansTable)
				mediaPlansCache.Clear();
			// Built before the try so the catch can log it. BuildInsertQuery removes the '::'
			// entries from parameters, so neither the bound parameters nor the logged values
			// include them.
			string queryText = BuildInsertQuery(tableName, parameters);		
			SqlTransaction transaction = null;
			try
			{
				if (openConnection)
					dbConnection.Open();
				transaction = dbConnection.BeginTransaction();
				ExecuteQuery(queryText, transaction, parameters);
				// The identity is read inside the same transaction and session as the insert, so
				// another client inserting into the same table cannot change it.
				int result = GetLastIdentity(tableName, transaction);
				transaction.Commit();
				return result;
			}
			catch (Exception exc)
			{
				if (transaction != null)
					transaction.Rollback();
				string sParams = "";
				foreach(KeyValuePair<string, object> pair in parameters)
				{
					sParams += string.Format("{0}={1};", pair.Key, pair.Value);
				}
				string message = string.Format("Ошибка при работе с БД: {0}\n{1}\n{2}\n{3}", 
					exc.Message, exc.StackTrace, queryText, sParams);
				component.CallbackTable.SendMessage(LogErrorMessage, message);
				// A failed insert returns 0 rather than throwing, so callers must treat 0 as "not
				// inserted".
				return 0;
			}
			finally
			{
				if (openConnection)
					dbConnection.Close();
			}
		}

		public int ExecuteInsertQuery(string tableName,
			Dictionary<string, object> parameters)
		{
			return ExecuteInsertQuery(tableName, parameters, true);
		}

		/// <summary>
		/// The filter is inserted verbatim as the WHERE clause. The parameter map is empty because
		/// callers write their filters as literal text.
		/// </summary>
		public void ExecuteDeleteQuery(string tableName, string filter)
		{
			if (tableName == MediaPlansTable)
				mediaPlansCache.Clear();
			string queryText = string.Format(
				"DELETE FROM {0} WHERE {1}", tableName, filter);
			SafeExecuteQuery(queryText, new Dictionary<string, object>());
		}

		/// <summary>
		/// Returns the affected-row count, or 0 on failure; UpdateSetting relies on that 0 to fall
		/// back to an insert.
		/// </summary>
		public int ExecuteUpdateQuery(string tableName, string filter, 
			Dictionary<string, object> parameters)
		{
			if (tableName == MediaPlansTable)
				mediaPlansCache.Clear();
			string queryText = BuildUpdateQuery(tableName, filter, parameters);
			return SafeExecuteQuery(queryText, parameters);
		}

		static string BuildInsertQuery(string tableName, IDictionary<string, object> parameters)
		{
			StringBuilder cmd = new StringBuilder();
			cmd.Append(string.Format("INSERT INTO {0}", tableName));
			List<string> paramNames = new List<string>();
			List<string> paramValues = new List<string>();
			List<string> absParams = new List<string>();
			foreach (KeyValuePair<string, object> pair in parameters)
			{
				if (pair.Key.StartsWith("::"))
				{
					paramNames.Add(pair.Key.Substring(2));
					paramValues.Add(pair.Value.ToString());
					absParams.Add(pair.Key);
				}
				else
				{
					paramNames.Add(pair.Key);
					paramValues.Add("@" + pair.Key);
				}
			}
			foreach (string name in absParams)
			{
				parameters.Remove(name);
			}
			cmd.Append("(" + string.Join(",", paramNames.ToArray()) + ")");
			cmd.Append(" VALUES ");
			cmd.Append("(" + string.Join(",", paramValues.ToArray()) + ")");
			return cmd.ToString();
		}
		
		static string BuildUpdateQuery(string tableName, string filter, IDictionary<string, object> parameters)
		{
			StringBuilder cmd = new StringBuilder();
			cmd.Append(string.Format("UPDATE {0} SET ", tableName));
			List<string> pairs = new List<string>();
			List<string> absParams = new List<string>();
			foreach (KeyValuePair<string, object> pair in parameters)
			{
				if (pair.Key.StartsWith("::"))
				{
					pairs.Add(string.Format("{0} = {1}", pair.Key.Substring(2), pair.Value));
					absParams.Add(pair.Key);
				}
				else
				{
					pairs.Add(string.Format("{0} = @{0}", pair.Key));
				}
			}
			foreach (string name in absParams)
			{
				parameters.Remove(name);
			}
			cmd.Append(string.Join(",", pairs.ToArray()));
			cmd.Append(" WHERE " + filter);
			return cmd.ToString();
		}


		/// <summary>
		/// Opens the connection, runs one statement in its own transaction, commits, and returns
		/// ExecuteNonQuery's affected-row count. On error it rolls back, logs the message and stack
		/// trace, and returns 0. The connection is closed in every case. Callers therefore cannot
		/// tell a failure apart from a statement that touched no rows.
		/// </summary>
		int SafeExecuteQuery(string queryText, Dictionary<string, object> parameters)
		{
			SqlTransaction transaction = null;
			try
			{
				dbConnection.Open();
				transaction = dbConnection.BeginTransaction();
				var result = ExecuteQuery(queryText, transaction, parameters);
				transaction.Commit();
				return result;
			}
			catch (Exception exc)
			{
				if (transaction != null)
					transaction.Rollback();
				component.CallbackTable.SendMessage(LogErrorMessage,
					"Database error: " + exc.Message + "\n" + exc.StackTrace);
				return 0;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		int GetLastIdentity(string tableName, SqlTransaction transaction)
		{
			string identQuery = "select @@IDENTITY";
			using (SqlCommand command = new SqlCommand(identQuery, dbConnection))
			{
				command.Transaction = transaction;
				return Int32.Parse(command.ExecuteScalar().ToString());
			}
		}

		/// <summary>
		/// Binds each map entry as a parameter named by its key and turns null into DBNull, so
		/// unset nullable properties are stored as NULL. The command joins the given transaction.
		/// </summary>
		private int ExecuteQuery(string queryText, SqlTransaction transaction, Dictionary<string, object> parameters)
		{
			int result;
			using(SqlCommand command = new SqlCommand(queryText, dbConnection))
			{
				foreach (KeyValuePair<string, object> pair in parameters)
				{
					command.Parameters.AddWithValue(pair.Key, pair.Value ?? DBNull.Value);
				}
				command.Transaction = transaction;
				result = command.ExecuteNonQuery();
			}
			return result;
		}

		/// <summary>
		/// Runs an unparameterised select and returns its rows, unlike the private overload of the
		/// same name, which returns an affected-row count.
		/// </summary>
		public DataTable ExecuteQuery(string queryText)
		{
			return Select(queryText, null);
		}

		/// <summary>
		/// Runs raw SQL with no transaction and no parameters and returns the affected-row count.
		/// Exceptions reach the caller after the connection has been closed.
		/// </summary>
		public int ExecuteNonQuery(string queryText)
		{
			try
			{
				dbConnection.Open();
				SqlCommand cmd = new SqlCommand(queryText, dbConnection);
				return cmd.ExecuteNonQuery();
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Select data from table SQL.
		/// </summary>
		/// <param name="selectQueryText">Select query text.</param>
		/// <returns>DataTable from SQL</returns>
		public DataTable Select(string selectQueryText)
		{
			return Select(selectQueryText, null);
		}

		/// <summary>
		/// Same as ExecuteNonQuery but the count is discarded. MoveMediaPlan and
		/// UpdatePhonogramsDuration use it, so their errors throw instead of being logged.
		/// </summary>
		public void Query(string queryText)
		{
			try
			{
				dbConnection.Open();
				SqlCommand cmd = new SqlCommand(queryText, dbConnection);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// SqlDataAdapter.Fill opens the connection if it is closed and closes it again, so this
		/// works whether or not the caller has it open. Values are bound exactly as given, so a
		/// null value must be passed as DBNull.
		/// </summary>
		public DataTable Select(string selectQueryText,
			Dictionary<string, object> parameters)
		{
			var buffer = new DataTable();
			using (SqlDataAdapter dataAdapter = 
					new SqlDataAdapter(selectQueryText, this.dbConnection))
			{
				if (parameters != null)
				{
					foreach (KeyValuePair<string, object> pair in parameters)
					{
						dataAdapter.SelectCommand.Parameters.AddWithValue(pair.Key,
							pair.Value);
					}
				}
				dataAdapter.Fill(buffer);
			}
			return buffer;
		}

		/// <summary>
		/// Unlike Select, it calls Open and Close itself, so it cannot be used while the connection
		/// is already open. ExecuteScalar gives the first column of the first row, and null when
		/// there are no rows.
		/// </summary>
		public object SelectScalar(string queryText, Dictionary<string, object> parameters)
		{
			try
			{
				dbConnection.Open();
				SqlCommand cmdSelect = new SqlCommand(queryText, dbConnection);
				if (parameters != null)
				{
					foreach (KeyValuePair<string, object> pair in parameters)
					{
						cmdSelect.Parameters.AddWithValue(pair.Key, pair.Value);
					}
				}
				object result = cmdSelect.ExecuteScalar();
				return result == DBNull.Value ? null : result; // Return null instead of DBNull
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Selects every column and maps each row with fromRow. The overload below appends its
		/// filter verbatim after WHERE.
		/// </summary>
		List<T> GetAllRows<T>(string tableName, Fun<DataRow, T> fromRow)
		{
			return ConvertRows(Select("SELECT * FROM " + tableName), fromRow);
		}
		
		List<T> GetAllRows<T>(string tableName, Fun<DataRow, T> fromRow, string filter)
		{
			return ConvertRows(Select("SELECT * FROM " + tableName + " WHERE " + filter), fromRow);
		}

		/// <summary>
		/// Keeps the table's row order, and an exception from fromRow abandons the whole list.
		/// </summary>
		static List<T> ConvertRows<T>(DataTable table, Fun<DataRow, T> fromRow)
		{
			List<T> result = new List<T>();
			foreach (DataRow row in table.Rows)
			{
				result.Add(fromRow(row));
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Disposes the connection, after which this accessor can no longer run queries.
		/// </summary>
		public void Dispose()
		{
			dbConnection.Dispose();
		}

		#region Methods related to plan editing
		/// <summary>
		/// Each position resolves its plan through the cache and its user through two fresh
		/// queries. released and release_date may be NULL; the other columns must be non-NULL for
		/// the casts.
		/// </summary>
		Position RowToPosition(DataRow row)
		{
			int id = (int)row["id"];
			Position value = new Position(id);

			value.BlockNumber = (Int16)row["block_number"];
			value.Date = (DateTime)row["date"];
			value.First = (bool)row["first"];
			value.MediaPlan = GetMediaPlan((int)row["mediaplans_id"]);
			value.PlanNumber = (Int16)row["plan_number"];
			// These fields could be null
			object temp = row["released"];
			value.Released = temp is DBNull ? (bool?)null : (bool?)temp;
			value.ReleaseDate = row["release_date"] == DBNull.Value ? (DateTime?)null : (DateTime?)row["release_date"];
			value.User = GetUser((int)row["users_id"]);
			value.Version = (int)row["version"];
			
			return value;
		}

		public List<Position> GetPositions(MediaPlan mediaPlan)
		{
			return GetAllRows(PositionsTable, RowToPosition, "mediaplans_id = " + mediaPlan.Id);
		}

		public List<Position> GetPositions()
		{
			return GetAllRows(PositionsTable, RowToPosition);
		}
		#endregion

		#region Accounts

		#region Organizations
		/// <summary>
		/// Returns null for an unknown id, whereas most getters here throw on a missing Rows[0]. As
		/// a result, accounts and organization attributes that point to a missing organization get
		/// null.
		/// </summary>
		public Organization GetOrganization(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + OrganizationsTable + " WHERE id = " + id);
			if (dt.Rows.Count == 0)
				return null;
			return RowToOrganization(dt.Rows[0]);
		}
		#endregion

		/// <summary>
		/// Изменяет медиаплан, меняя заказчика, менеджера, сетку.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="schedule"></param>
		public void MoveMediaPlan(MediaPlan mediaPlan, Covenantee covenantee, User user, Schedule schedule)
		{
			// Only references whose ids differ change, both in memory right away and in the
			// database through one UPDATE; with no differences, no statement runs. A covenantee
			// change is also applied to the plan's phonograms in a second statement. Both
			// statements go through Query, so errors throw, and a failure of the second leaves the
			// first applied. The cache is emptied at the end so later lookups read plans again.
			var updates = new List<string>();
			bool shouldUpdatePhonograms = false;
			if (covenantee.Id != mediaPlan.Covenantee.Id)
			{
				updates.Add(string.Format("covenantees_id = {0}", covenantee.Id));
				mediaPlan.Covenantee = covenantee;
				shouldUpdatePhonograms = true;
			}
			if (user.Id != mediaPlan.User.Id)
			{
				mediaPlan.User = user;
				updates.Add(string.Format("users_id = {0}", user.Id));
			}
			if (schedule.Id != mediaPlan.Schedule.Id)
			{
				mediaPlan.Schedule = schedule;
				updates.Add(string.Format("schedules_id = {0}", schedule.Id));
			}
			if (updates.Count > 0)
			{
				string query = string.Format("UPDATE mp_mediaplans SET {0} WHERE id = {1}",
					string.Join(", ", updates.ToArray()), mediaPlan.Id);
				Query(query);
			}
			if (shouldUpdatePhonograms)
			{
				string query = string.Format(
					"UPDATE mp_phonograms SET covenantee_id = {0} WHERE mediaplan_id = {1}",
					covenantee.Id, mediaPlan.Id);
				Query(query);
			}
			mediaPlansCache.Clear();
		}

		/// <summary>
		/// The new plan starts as "Untitled" with status None. Phonograms are copied with the new
		/// plan id, and positions only from version 0. Each row is its own transaction, so a
		/// failure part way leaves a partial copy; when the plan itself is not inserted, nothing is
		/// copied and null comes back.
		/// </summary>
		public MediaPlan CopyMediaPlan(MediaPlan mediaPlan)
		{
			// releasedCost and payment_way are not set on the copy, so they stay NULL there.
			var parameters = new Dictionary<string, object>();
			parameters["users_id"] = mediaPlan.User.Id;
			parameters["tariff_scales_id"] = mediaPlan.TariffScale.Id;
			parameters["covenantees_id"] = mediaPlan.Covenantee.Id;
			parameters["schedules_id"] = mediaPlan.Schedule.Id;
			parameters["name"] = "Untitled";
			parameters["begin_date"] = mediaPlan.BeginDate;
			parameters["end_date"] = mediaPlan.EndDate;
			parameters["modify_date"] = DateTime.Now;
			parameters["status"] = MediaPlanStatus.None;
			parameters["cost"] = mediaPlan.Cost;
			parameters["reserv_term"] = mediaPlan.ReservTerm;
			parameters["reserv_from"] = mediaPlan.ReservDateFrom;
			parameters["prev_status"] = mediaPlan.PrevStatus;
			int newId = ExecuteInsertQuery(MediaPlansTable, parameters);
			if (newId == 0)
				return null;
			
			// Copy trailers
			DataTable table = Select(string.Format(
				"SELECT " +
					"id, ph_id, covenantee_id, plan_number, type, text, duration, plan_number_pos " +
				"FROM mp_phonograms WHERE mediaplan_id = {0}", 
				mediaPlan.Id));
			// Phonogram rows keep their plan numbers and positions. The copied positions below
			// refer to phonograms by plan_number, so they still match within the new plan.
			foreach (DataRow row in table.Rows)
			{
				parameters = new Dictionary<string, object>();
				parameters["ph_id"] = row["ph_id"];
				parameters["covenantee_id"] = row["covenantee_id"];
				parameters["plan_number"] = row["plan_number"];
				parameters["type"] = row["type"];
				parameters["duration"] = row["duration"];
				parameters["plan_number_pos"] = row["plan_number_pos"];
				parameters["mediaplan_id"] = newId;
				parameters["text"] = row["text"];
				ExecuteInsertQuery(PhonogramsTable, parameters);
			}

			// Copy positions
			table = Select(string.Format(
				"SELECT " +
					"users_id, date, block_number, plan_number, first, released, release_date, type, position, placementMethod, is_bonus " +
				"FROM mp_positions WHERE mediaplans_id = {0} AND version = 0", 
				mediaPlan.Id));
			// Each position is inserted with the new plan id and version 0, one transaction per
			// row.
			foreach (DataRow row in table.Rows)
			{
				parameters = new Dictionary<string, object>();
				parameters["users_id"] = row["users_id"];
				parameters["date"] = row["date"];
				parameters["block_number"] = row["block_number"];
				parameters["plan_number"] = row["plan_number"];
				parameters["first"] = row["first"];
				parameters["released"] = row["released"];
				parameters["release_date"] = row["release_date"];
				parameters["type"] = row["type"];
				parameters["position"] = row["position"];
				parameters["placementMethod"] = row["placementMethod"];
                parameters["is_bonus"] = row["is_bonus"];
				parameters["mediaplans_id"] = newId;
				parameters["version"] = 0;
				ExecuteInsertQuery(PositionsTable, parameters);
			}
			// The insert into the plans table emptied the cache, so this loads the new plan
			// freshly from the database.
			return GetMediaPlan(newId);
		}

		/// <summary>
		/// Copies each linked physical phonogram's duration into every mp_phonograms row that has a
		/// ph_id; rows without a ph_id are not touched.
		/// </summary>
		public void UpdatePhonogramsDuration()
		{
			string query = "UPDATE m SET m.duration = p.duration FROM mp_phonograms m JOIN ph p ON (m.ph_id = p.id)";
			Query(query);
		}

		/// <summary>
		/// Drops only this id from the cache before loading it again, so the caller gets a new
		/// instance while other cached plans and older references stay as they were.
		/// </summary>
		public MediaPlan ReloadMediaPlan(int id)
		{
			mediaPlansCache.Remove(id);
			return GetMediaPlan(id);
		}

		public void ClearMediaPlanCache()
		{
			mediaPlansCache.Clear();
		}

		#region Organization Attributes
		internal OrganizationAttribute GetOrganizationAttribute(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + 
				OrganizationAttributesTable + " WHERE id = " + id);
			return RowToOrganizationAttribute(dt.Rows[0]);
		}

		internal List<OrganizationAttribute> GetOrganizationAttributes(Organization organization)
		{
			return GetAllRows<OrganizationAttribute>(OrganizationAttributesTable,
				RowToOrganizationAttribute,
				"organization_id = " + organization.Id);
		}

		/// <summary>
		/// A NULL value becomes an empty string. The organization comes from GetOrganization, which
		/// returns null for a missing row.
		/// </summary>
		OrganizationAttribute RowToOrganizationAttribute(DataRow row)
		{
			int id = (int)row["id"];
			var result = new OrganizationAttribute(id);
			result.Name = (string)row["name"];
			result.Value = row["value"] == DBNull.Value ? string.Empty : (string)row["value"];
			result.Organization = this.GetOrganization((int)row["organization_id"]);
			return result;
		}

		internal int AddOrganizationAttribute(OrganizationAttribute attribute)
		{
			return ExecuteInsertQuery(OrganizationAttributesTable,
				GetOrganizationAttributeParams(attribute));
		}

		Dictionary<string, object> GetOrganizationAttributeParams(OrganizationAttribute attribute)
		{
			return new Dictionary<string, object> {
					{ "organization_id", attribute.Organization.Id },
					{ "name", attribute.Name },
					{ "value", attribute.Value },
				};
		}

		internal void UpdateOrganizationAttribute(OrganizationAttribute attribute)
		{
			ExecuteUpdateQuery(OrganizationAttributesTable,
				"id = " + attribute.Id, GetOrganizationAttributeParams(attribute));
		}

		internal void DeleteOrganizationAttribute(OrganizationAttribute attribute)
		{
			ExecuteDeleteQuery(OrganizationAttributesTable, "id = " + attribute.Id);
		}
		#endregion

		internal Account GetAccount(int id)
		{
			System.Data.DataTable dt = Select("SELECT * FROM " + 
				AccountsTable + " WHERE id = " + id);
			return RowToAccount(dt.Rows[0]);
		}

		public List<Account> GetAccounts(MediaPlan mediaPlan)
		{
			return GetAllRows<Account>(AccountsTable, RowToAccount,
				"mediaplan_id = " + mediaPlan.Id);
		}

		public List<Account> GetAccounts(Covenantee covenantee)
		{
			return GetAccounts(covenantee, null);
		}

		/// <summary>
		/// A null organization drops that condition, returning every account of the covenantee.
		/// </summary>
		public List<Account> GetAccounts(Covenantee covenantee, Organization organization)
		{
			return GetAllRows<Account>(AccountsTable, RowToAccount,
				"covenantee_id = " + covenantee.Id
				+ (organization != null ? " and organization_id = " + organization.Id : "")
				);
		}

		/// <summary>
		/// Here null is a value, not a wildcard: a null organization or plan selects only accounts
		/// whose column is NULL. For example, (c, null, null) returns the covenantee's accounts
		/// tied to no organization and no plan. A null covenantee throws.
		/// </summary>
		public List<Account> GetAccounts(Covenantee covenantee, Organization organization, MediaPlan mediaplan)
		{
			if (covenantee == null) {
				throw new Exception(string.Format("Parameter covenantee = {0} not supported", "null"));
			}

			return GetAllRows<Account>(AccountsTable, RowToAccount,
				"covenantee_id = " + covenantee.Id
				+ (organization != null 
					? " and organization_id = " + organization.Id 
					: " and organization_id is NULL")
				+ (mediaplan != null 
					? " and mediaplan_id = " + mediaplan.Id
					: " and mediaplan_id is NULL")
				);
		}

		/// <summary>
		/// Resolves the covenantee, organization and plan, the plan through the cache. date, price
		/// and amount stay null when their columns are NULL, while number must be non-NULL.
		/// </summary>
		Account RowToAccount(DataRow row)
		{
			int id = (int)row["id"];
			Account result = new Account(id);

			result.Covenantee = GetCovenantee((int)row["covenantee_id"]);
			result.Organization = (
				row["organization_id"] == DBNull.Value
				? null 
				: GetOrganization((int)row["organization_id"]));
			result.Date = row["date"] != DBNull.Value ? (DateTime?)row["date"] : null;
			result.Mediaplan = row["mediaplan_id"] == DBNull.Value 
				? null : GetMediaPlan((int)row["mediaplan_id"]);
			result.Price = row["price"] != DBNull.Value ? (decimal?)row["price"] : null;
			result.Amount = row["amount"] != DBNull.Value ? (Int32?)row["amount"] : null;
			result.Number = (string)row["number"];
			return result;
		}

		internal int AddAccount(Account account)
		{
			return ExecuteInsertQuery(AccountsTable, GetAccountParams(account));
		}

		/// <summary>
		/// Missing references and values are turned into DBNull explicitly so that NULL is stored
		/// when they are absent.
		/// </summary>
		Dictionary<string, object> GetAccountParams(Account account)
		{
			return new Dictionary<string, object> {
				{ "covenantee_id", account.Covenantee.Id },
				{ "organization_id", account.Organization != null ? account.Organization.Id : (object)DBNull.Value },
				{ "mediaplan_id", account.Mediaplan != null ? account.Mediaplan.Id : (object)DBNull.Value },
				{ "number", account.Number },
				{ "date", account.Date == null ? DBNull.Value : (object)account.Date.Value },
				{ "price", account.Price == null ? DBNull.Value : (object)account.Price.Value },
				{ "amount", account.Amount == null ? DBNull.Value : (object)account.Amount.Value },
			};
		}

		internal void UpdateAccount(Account account)
		{
			ExecuteUpdateQuery(AccountsTable,
				"id = " + account.Id, GetAccountParams(account));
		}

		/// <summary>
		/// Lists every account with its plan name through a left join, so accounts without a plan
		/// still appear with NULL plan columns. modifyView then adds payment totals and
		/// organization names.
		/// </summary>
		internal DataTable CreateAccountsTableView()
		{
			string query = 
				"select mp_accounts.id,\r\n                         mp_accounts.number,\r\n                         mp_accounts.date,\r\n						 mp_accounts.organization_id,\r\n                         mp_accounts.price AS Total,\r\n                         mp_accounts.mediaplan_id as mediaplan_id,\r\n	                     mp_mediaplans.name as mediaplanName\r\n						 from mp_accounts left join mp_mediaplans on mp_accounts.mediaplan_id = mp_mediaplans.id";
			DataTable dt = Select(query);
			return modifyView(dt);
		}

		/// <summary>
		/// The WHERE on mp_mediaplans.id keeps only that plan's accounts and drops the left join's
		/// unmatched rows.
		/// </summary>
		internal DataTable CreateAccountsTableView(MediaPlan mp)
		{
			string query = "select mp_accounts.id,\r\n                         mp_accounts.number,\r\n                         mp_accounts.date,\r\n						 mp_accounts.organization_id,\r\n                         mp_accounts.price  AS Total,\r\n\r\n                         mp_accounts.mediaplan_id as mediaplan_id,\r\n	                     mp_mediaplans.name as mediaplanName\r\n						 from mp_accounts left join mp_mediaplans on mp_accounts.mediaplan_id = mp_mediaplans.id\r\n                         where mp_mediaplans.id = "
				+ mp.Id.ToString();
			DataTable dt = Select(query);
			return modifyView(dt);
		}

		/// <summary>
		/// Adds PaymentsSum and organizationName and fills them row by row. The sum loads the
		/// account and all its payments through the object getters, and the name comes from a
		/// direct organizations query. An organization lookup that fails for any reason leaves the
		/// name empty.
		/// </summary>
		private DataTable modifyView(DataTable table)
		{
			DataColumn column = new DataColumn();
			column.ColumnName = "PaymentsSum";
			column.DataType = typeof(decimal);
			table.Columns.Add(column);

			DataColumn column1 = new DataColumn();
			column1.ColumnName = "organizationName";
			column1.DataType = typeof(string);
			table.Columns.Add(column1);

			foreach (DataRow row in table.Rows)
			{
				decimal sum = 0;
				foreach (Payment payment in GetPayments(this.GetAccount((int)row["id"]))) {
					sum += payment.Price;
				}
				row["organizationName"] = "";
				if (row["organization_id"] != DBNull.Value) {
				try {
					System.Data.DataTable dt_org = Select("SELECT * FROM " + OrganizationsTable + " WHERE id = " + (int)row["organization_id"]);
					row["organizationName"] = dt_org.Rows[0]["name"];
				}
				catch {}
				}
				row["PaymentsSum"] = sum; 
			}
			return table;
		}

		internal DataTable CreateAccountsTableView(long covenanteeId)
		{
			return CreateAccountsTableView(covenanteeId, null);
		}

		/// <summary>
		/// Adds the same two columns as modifyView, written out inline, but filters by covenantee,
		/// and also by plan when mp is given.
		/// </summary>
		internal DataTable CreateAccountsTableView(long covenanteeId, MediaPlan mp)
		{
			string queryText = "select mp_accounts.id,\r\n                         mp_accounts.number,\r\n                         mp_accounts.date,\r\n						 mp_accounts.organization_id,\r\n                         mp_accounts.price  AS Total,\r\n                         mp_accounts.mediaplan_id as mediaplan_id,\r\n	                     mp_mediaplans.name as mediaplanName\r\n						 from mp_accounts left join mp_mediaplans on mp_accounts.mediaplan_id = mp_mediaplans.id\r\n                         where mp_accounts.covenantee_id = "
				+ covenanteeId +
				(mp != null ? " and mp_accounts.mediaplan_id = " + mp.Id : "");
			
			

			System.Data.DataTable table = Select(queryText);
			System.Data.DataColumn column = new DataColumn();
			column.ColumnName = "PaymentsSum";
			column.DataType = typeof(decimal);
			table.Columns.Add(column);

			System.Data.DataColumn column1 = new DataColumn();
			column1.ColumnName = "organizationName";
			column1.DataType = typeof(string);
			table.Columns.Add(column1);

			foreach (System.Data.DataRow row in table.Rows)
			{
				decimal sum = 0;
				foreach (Payment payment in GetPayments(this.GetAccount((int)row["id"]))) {
					sum += payment.Price;
				}
				row["organizationName"] = "";
				if (row["organization_id"] != DBNull.Value) {
					try {
						System.Data.DataTable dt = Select("SELECT * FROM " + OrganizationsTable + " WHERE id = " + (int)row["organization_id"]);
						row["organizationName"] = dt.Rows[0]["name"];
					}
					catch {}
				}
				row["PaymentsSum"] = sum; 
			}
			
			return table;
		}

		internal void DeleteAccount(Account account)
		{
			ExecuteDeleteQuery(AccountsTable, "id = " + account.Id);
		}
		#endregion
	}
}
