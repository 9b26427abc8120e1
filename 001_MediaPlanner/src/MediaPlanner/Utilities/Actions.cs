/*
 * Records user actions in a daily text log. LogbookAction pairs an Actions value with a checked
 * flag and turns that value into a localized label from the Utils resources. LogWriter holds one
 * LogbookAction and a folder path. Each WriteLog call appends one timestamped line with that
 * label, the user, an optional media plan id and the before and after states. The folder is
 * created on demand, and a new file is started each calendar day.
 */
using System;

namespace MediaPlanner.Utilities {
    using Properties = global::Utils.Properties;

    /// <summary>
    /// Marked Serializable, so both the action and its flag survive serialization. The flag is
    /// compared by ActionPredicate but plays no part in the label.
    /// </summary>
    [Serializable] public class LogbookAction {
        #region Internal variables
        private Actions ActionType;
        private bool ActionChecked;
        #endregion

        #region Constructors
        public LogbookAction(Actions actionType, bool enable) {
			ActionType = actionType;
			ActionChecked = enable;
		}
        #endregion

        #region Properties
        /// <summary>
        /// Делаем тип действия редактируемым
        /// </summary>
        public Actions Action {
            set { ActionType = value; }
            get { return ActionType; }
        }

        /// <summary>
        /// Делаем состояние действия редактируемым
        /// </summary>
        public bool Checked {
            set { ActionChecked = value; }
            get { return ActionChecked; }
        }

        /// <summary>
        /// Получаем название действия
        /// </summary>
        public string ActionName {
            get { return GetActionName(); }
        }
        #endregion

        #region Private methods
		/// <summary>
		/// Each listed Actions value maps to one string from Utils.Properties.Resource, so the
		/// label follows that resource class's culture setting.
		/// </summary>
		private string GetActionName()
		{
			switch (ActionType)
			{
				#region ContractorActions
				case Actions.CustomAction: return Properties.Resource.Str_CustomAction;
				case Actions.CreateContractor: return Properties.Resource.Str_CreateContractor;
				case Actions.ChangeContractor: return Properties.Resource.Str_ChangeContractor;
				case Actions.DeleteContractor: return Properties.Resource.Str_DeleteContractor;
				case Actions.ChangeContractorProperties: return Properties.Resource.Str_ChangeContractorProperties;
				case Actions.ChangeManagerOfContractor: return Properties.Resource.Str_ChangeManagerOfContractor;
				#endregion
				#region MediaPlanActions
				case Actions.ChangeSchedule: return Properties.Resource.Str_ChangeMediaPlanSchedule;
				case Actions.ChangeStatus: return Properties.Resource.Str_ChangeMediaPlanStatus;
				case Actions.ChangeTariffScale: return Properties.Resource.Str_ChangeMediaPlanTariffScale;
				case Actions.ChangeCost: return Properties.Resource.Str_ChangeMediaPlanCost;
				case Actions.ChangeSpotsCount: return Properties.Resource.Str_ChangeMediaPlanSpotsCount;
				#endregion
				#region BillActions
				case Actions.CreateBill: return Properties.Resource.Str_CreateBill;
				case Actions.ChangeBill: return Properties.Resource.Str_ChangeBill;
				case Actions.DeleteBill: return Properties.Resource.Str_DeleteBill;
				case Actions.ChangeBillNumber: return Properties.Resource.Str_ChangeBillNumber;
				case Actions.ChangeBillDate: return Properties.Resource.Str_ChangeBillDate;
				case Actions.ChangeBillContractor: return Properties.Resource.Str_ChangeBillContractor;
				case Actions.ChangeBillPayer: return Properties.Resource.Str_ChangeBillPayer;
				case Actions.ChangeMediaPlanBill: return Properties.Resource.Str_ChangeMediaPlanBill;
				case Actions.ChangeBillCost: return Properties.Resource.Str_ChangeBillCost;
				#endregion
				#region PaymentActions
				case Actions.CreatePayment: return Properties.Resource.Str_CreatePayment;
				case Actions.ChangePayment: return Properties.Resource.Str_ChangePayment;
				case Actions.DeletePayment: return Properties.Resource.Str_DeletePayment;
				case Actions.ChangePaymentNumber: return Properties.Resource.Str_ChangePaymentNumber;
				case Actions.ChangePaymentDate: return Properties.Resource.Str_ChangePaymentDate;
				case Actions.ChangePaymentCost: return Properties.Resource.Str_ChangePaymentCost;
				case Actions.ChangePaymentBill: return Properties.Resource.Str_ChangePaymentBill;
				#endregion
				#region SpotActions
				case Actions.CreateMediaPlan: return Properties.Resource.Str_CreateMediaPlan;
				case Actions.AddSpot: return Properties.Resource.Str_AddSpotToMediaPlan;
				case Actions.DeleteSpot: return Properties.Resource.Str_DeleteSpotFromMediaPlan;
				case Actions.DeleteMediaplan: return Properties.Resource.Str_DeleteMediaPlan;
				case Actions.ChangeSpotStatus: return Properties.Resource.Str_ChangeSpotStatus;
				case Actions.ChangeSpotLink: return Properties.Resource.Str_ChangeSpotLink;
				case Actions.ChangeSpotBonusState: return Properties.Resource.Str_ChangeSpotBonusState;
				case Actions.ChangeSpotDuration: return Properties.Resource.Str_ChangeSpotDuration;
				case Actions.ChangeSponsoringProps: return Properties.Resource.Str_ChangeSponsoringProps;
				case Actions.ChangeDirectInclusionProps: return Properties.Resource.Str_ChangeDirectIncludeProps;
				case Actions.SpotsReplaced: return Properties.Resource.Str_SpotsReplaced;
				case Actions.ChangeMediaPlanName: return Properties.Resource.Str_ChangeMediaPlanName;
				case Actions.ChangeDiscount: return Properties.Resource.Str_ChangeDiscount;
				case Actions.MoveSpot:
					return Properties.Resource.Str_MoveSpot;
				case Actions.MakeVersion:
					return Properties.Resource.Str_MakeVersion;
				case Actions.DeleteVersion:
					return Properties.Resource.Str_DeleteVersion;
				#endregion
				case Actions.CopyMediaPlan: return Properties.Resource.Str_CopyMediaPlan;
				case Actions.MoveMediaPlan: return Properties.Resource.Str_MoveMediaPlan;
				case Actions.TransformMediaPlan: return Properties.Resource.Str_TransformMediaPlan;
				case Actions.ExtractScheduleFromMediaPlan: return Properties.Resource.Str_ExtractScheduleFromMediaPlan;
				case Actions.ChangeNetwork: return Properties.Resource.Str_ChangeNetwork;
				case Actions.EditSchedulesInMediaplan:
					return Properties.Resource.Str_EditSchedulesInMediaplan;
				// Any value without a case falls back to its enum member name instead of failing,
				// so ActionName always returns some text.
				default: return ActionType.ToString();
			}
		}
        #endregion

        #region Other methods
       
        /// <summary>
        /// True only when the given action has both the same Actions value and the same Checked
        /// state as this one. The signature fits Predicate&lt;LogbookAction&gt;, so it can be
        /// passed directly to list searches.
        /// </summary>
        public bool ActionPredicate(LogbookAction action) {
            return action.Action == Action && action.Checked == Checked;
        }
        #endregion
    }

    #region LogWriter Class
    /// <summary>
    /// The action is fixed at construction, so every line a given writer produces carries the same
    /// action label; only the user, id and states vary per call.
    /// </summary>
    public class LogWriter {

        #region Internal variables
        private LogbookAction LogAction;
        private string LogPath;
        #endregion

        #region Constructors
        public LogWriter(LogbookAction action,string logPath){
            LogAction=action;
            LogPath=logPath;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// With user "u1", mpId "42", prev "A" and current "B", the line reads "&lt;long time&gt;,
        /// Action: &lt;label&gt;. UserName: u1 , Mp:42, PrevState: A, AfterState: B;". With a null
        /// or empty mpId the Mp part is dropped, but the space after the user name stays. The time
        /// uses the current culture's long time format.
        /// </summary>
        public void WriteLog(string user, string mpId, string prev, string current) {
            // Every exception, from creating the folder to writing the line, is caught and
            // dropped. A failed log write therefore never reaches the caller and leaves no trace.
            try {
                if (!(System.IO.Directory.Exists(LogPath))) {
                    System.IO.Directory.CreateDirectory(LogPath);
                }
                // {0} receives the local date formatted as yyyy.MM.dd, so all calls made on the
                // same day append to one file named MediaPlanner_yyyy.MM.dd.txt.
                string templateFile = "MediaPlanner_{0}.txt";
				string logFile;
                // The path is LogPath and the file name joined with a backslash. The writer opens
                // it in append mode, so lines written earlier that day are kept rather than
                // overwritten.
                System.IO.StreamWriter swLog;

                //generate the file name and replace all "/" to "."
                logFile = string.Format(templateFile, DateTime.Now.ToString("yyyy.MM.dd"));
                logFile = logFile.Replace('/', '.');

                //create/open a file; it is closed even when writing fails
                using (swLog = new System.IO.StreamWriter(string.Format("{0}\\{1}", LogPath, logFile), true)) {
                    //write log
                    swLog.WriteLine("{0}, Action: {1}. UserName: {2} {3}, PrevState: {4}, AfterState: {5};", DateTime.Now.ToLongTimeString(), LogAction.ActionName, user, (string.IsNullOrEmpty(mpId) ? "" : string.Format(", Mp:{0}", mpId)), prev, current);
                }
            } catch (Exception) {

            }
        }
        #endregion

    }
    #endregion
}
