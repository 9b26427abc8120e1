namespace Utils.Properties {
    
    
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Utils.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Str_AddSpotToMediaPlan {
            get {
                return ResourceManager.GetString("Str_AddSpotToMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_ChangeBill {
            get {
                return ResourceManager.GetString("Str_ChangeBill", resourceCulture);
            }
        }
        
        internal static string Str_ChangeBillContractor {
            get {
                return ResourceManager.GetString("Str_ChangeBillContractor", resourceCulture);
            }
        }
        
        internal static string Str_ChangeBillCost {
            get {
                return ResourceManager.GetString("Str_ChangeBillCost", resourceCulture);
            }
        }
        
        internal static string Str_ChangeBillDate {
            get {
                return ResourceManager.GetString("Str_ChangeBillDate", resourceCulture);
            }
        }
        
        internal static string Str_ChangeBillNumber {
            get {
                return ResourceManager.GetString("Str_ChangeBillNumber", resourceCulture);
            }
        }
        
        internal static string Str_ChangeBillPayer {
            get {
                return ResourceManager.GetString("Str_ChangeBillPayer", resourceCulture);
            }
        }
        
        internal static string Str_ChangeContractor {
            get {
                return ResourceManager.GetString("Str_ChangeContractor", resourceCulture);
            }
        }
        
        internal static string Str_ChangeContractorProperties {
            get {
                return ResourceManager.GetString("Str_ChangeContractorProperties", resourceCulture);
            }
        }
        
        internal static string Str_ChangeDirectIncludeProps {
            get {
                return ResourceManager.GetString("Str_ChangeDirectIncludeProps", resourceCulture);
            }
        }
        
        internal static string Str_ChangeDiscount {
            get {
                return ResourceManager.GetString("Str_ChangeDiscount", resourceCulture);
            }
        }
        
        internal static string Str_ChangeManagerOfContractor {
            get {
                return ResourceManager.GetString("Str_ChangeManagerOfContractor", resourceCulture);
            }
        }
        
        internal static string Str_ChangeMediaPlanBill {
            get {
                return ResourceManager.GetString("Str_ChangeMediaPlanBill", resourceCulture);
            }
        }
        
        internal static string Str_ChangeMediaPlanCost {
            get {
                return ResourceManager.GetString("Str_ChangeMediaPlanCost", resourceCulture);
            }
        }
        
        internal static string Str_ChangeMediaPlanName {
            get {
                return ResourceManager.GetString("Str_ChangeMediaPlanName", resourceCulture);
            }
        }
        
        internal static string Str_ChangeMediaPlanSchedule {
            get {
                return ResourceManager.GetString("Str_ChangeMediaPlanSchedule", resourceCulture);
            }
        }
        
        internal static string Str_ChangeMediaPlanSpotsCount {
            get {
                return ResourceManager.GetString("Str_ChangeMediaPlanSpotsCount", resourceCulture);
            }
        }
        
        internal static string Str_ChangeMediaPlanStatus {
            get {
                return ResourceManager.GetString("Str_ChangeMediaPlanStatus", resourceCulture);
            }
        }
        
        internal static string Str_ChangeMediaPlanTariffScale {
            get {
                return ResourceManager.GetString("Str_ChangeMediaPlanTariffScale", resourceCulture);
            }
        }
        
        internal static string Str_ChangeNetwork {
            get {
                return ResourceManager.GetString("Str_ChangeNetwork", resourceCulture);
            }
        }
        
        internal static string Str_ChangePayment {
            get {
                return ResourceManager.GetString("Str_ChangePayment", resourceCulture);
            }
        }
        
        internal static string Str_ChangePaymentBill {
            get {
                return ResourceManager.GetString("Str_ChangePaymentBill", resourceCulture);
            }
        }
        
        internal static string Str_ChangePaymentCost {
            get {
                return ResourceManager.GetString("Str_ChangePaymentCost", resourceCulture);
            }
        }
        
        internal static string Str_ChangePaymentDate {
            get {
                return ResourceManager.GetString("Str_ChangePaymentDate", resourceCulture);
            }
        }
        
        internal static string Str_ChangePaymentNumber {
            get {
                return ResourceManager.GetString("Str_ChangePaymentNumber", resourceCulture);
            }
        }
        
        internal static string Str_ChangeSponsoringProps {
            get {
                return ResourceManager.GetString("Str_ChangeSponsoringProps", resourceCulture);
            }
        }
        
        internal static string Str_ChangeSpotBonusState {
            get {
                return ResourceManager.GetString("Str_ChangeSpotBonusState", resourceCulture);
            }
        }
        
        internal static string Str_ChangeSpotDuration {
            get {
                return ResourceManager.GetString("Str_ChangeSpotDuration", resourceCulture);
            }
        }
        
        internal static string Str_ChangeSpotLink {
            get {
                return ResourceManager.GetString("Str_ChangeSpotLink", resourceCulture);
            }
        }
        
        internal static string Str_ChangeSpotPosition {
            get {
                return ResourceManager.GetString("Str_ChangeSpotPosition", resourceCulture);
            }
        }
        
        internal static string Str_ChangeSpotStatus {
            get {
                return ResourceManager.GetString("Str_ChangeSpotStatus", resourceCulture);
            }
        }
        
        internal static string Str_CopyMediaPlan {
            get {
                return ResourceManager.GetString("Str_CopyMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_CreateBill {
            get {
                return ResourceManager.GetString("Str_CreateBill", resourceCulture);
            }
        }
        
        internal static string Str_CreateContractor {
            get {
                return ResourceManager.GetString("Str_CreateContractor", resourceCulture);
            }
        }
        
        internal static string Str_CreateMediaPlan {
            get {
                return ResourceManager.GetString("Str_CreateMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_CreatePayment {
            get {
                return ResourceManager.GetString("Str_CreatePayment", resourceCulture);
            }
        }
        
        internal static string Str_CustomAction {
            get {
                return ResourceManager.GetString("Str_CustomAction", resourceCulture);
            }
        }
        
        internal static string Str_DeleteBill {
            get {
                return ResourceManager.GetString("Str_DeleteBill", resourceCulture);
            }
        }
        
        internal static string Str_DeleteContractor {
            get {
                return ResourceManager.GetString("Str_DeleteContractor", resourceCulture);
            }
        }
        
        internal static string Str_DeleteMediaPlan {
            get {
                return ResourceManager.GetString("Str_DeleteMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_DeletePayment {
            get {
                return ResourceManager.GetString("Str_DeletePayment", resourceCulture);
            }
        }
        
        internal static string Str_DeleteSpotFromMediaPlan {
            get {
                return ResourceManager.GetString("Str_DeleteSpotFromMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_DeleteVersion {
            get {
                return ResourceManager.GetString("Str_DeleteVersion", resourceCulture);
            }
        }
        
        internal static string Str_EditSchedulesInMediaplan {
            get {
                return ResourceManager.GetString("Str_EditSchedulesInMediaplan", resourceCulture);
            }
        }
        
        internal static string Str_EditSpotOnMediaPlan {
            get {
                return ResourceManager.GetString("Str_EditSpotOnMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_ExtractScheduleFromMediaPlan {
            get {
                return ResourceManager.GetString("Str_ExtractScheduleFromMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_HorizontalViewType1 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType1", resourceCulture);
            }
        }
        
        internal static string Str_HorizontalViewType2 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType2", resourceCulture);
            }
        }
        
        internal static string Str_HorizontalViewType3 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType3", resourceCulture);
            }
        }
        
        internal static string Str_HorizontalViewType4 {
            get {
                return ResourceManager.GetString("Str_HorizontalViewType4", resourceCulture);
            }
        }
        
        internal static string Str_MakeVersion {
            get {
                return ResourceManager.GetString("Str_MakeVersion", resourceCulture);
            }
        }
        
        internal static string Str_MoveMediaPlan {
            get {
                return ResourceManager.GetString("Str_MoveMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_MoveSpot {
            get {
                return ResourceManager.GetString("Str_MoveSpot", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotAsBonused {
            get {
                return ResourceManager.GetString("Str_SCSpotAsBonused", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotAsCommonState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsCommonState", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotAsExitState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsExitState", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotAsUnBonused {
            get {
                return ResourceManager.GetString("Str_SCSpotAsUnBonused", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotAsUnExitState {
            get {
                return ResourceManager.GetString("Str_SCSpotAsUnExitState", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotDelete {
            get {
                return ResourceManager.GetString("Str_SCSpotDelete", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotInsert {
            get {
                return ResourceManager.GetString("Str_SCSpotInsert", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotPlay {
            get {
                return ResourceManager.GetString("Str_SCSpotPlay", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotReplace {
            get {
                return ResourceManager.GetString("Str_SCSpotReplace", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotsDelete {
            get {
                return ResourceManager.GetString("Str_SCSpotsDelete", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotToAllPositionInDay {
            get {
                return ResourceManager.GetString("Str_SCSpotToAllPositionInDay", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotToAllPositionInHour {
            get {
                return ResourceManager.GetString("Str_SCSpotToAllPositionInHour", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotToFirstPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToFirstPosition", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotToLastPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToLastPosition", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotToSecondPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToSecondPosition", resourceCulture);
            }
        }
        
        internal static string Str_SCSpotToThirdPosition {
            get {
                return ResourceManager.GetString("Str_SCSpotToThirdPosition", resourceCulture);
            }
        }
        
        internal static string Str_SelectAllHorizontalSpots {
            get {
                return ResourceManager.GetString("Str_SelectAllHorizontalSpots", resourceCulture);
            }
        }
        
        internal static string Str_ShowGridConflictRows {
            get {
                return ResourceManager.GetString("Str_ShowGridConflictRows", resourceCulture);
            }
        }
        
        internal static string Str_ShowGridEmptyRows {
            get {
                return ResourceManager.GetString("Str_ShowGridEmptyRows", resourceCulture);
            }
        }
        
        internal static string Str_SpotsReplaced {
            get {
                return ResourceManager.GetString("Str_SpotsReplaced", resourceCulture);
            }
        }
        
        internal static string Str_TransformMediaPlan {
            get {
                return ResourceManager.GetString("Str_TransformMediaPlan", resourceCulture);
            }
        }
    }
}
