namespace MediaPlanner.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс посредством такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MediaPlanner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add {
            get {
                object obj = ResourceManager.GetObject("add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add_c {
            get {
                object obj = ResourceManager.GetObject("add_c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add_mp {
            get {
                object obj = ResourceManager.GetObject("add_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add_payment {
            get {
                object obj = ResourceManager.GetObject("add_payment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap advertisment_ru {
            get {
                object obj = ResourceManager.GetObject("advertisment_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap air {
            get {
                object obj = ResourceManager.GetObject("air", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap air_refrence {
            get {
                object obj = ResourceManager.GetObject("air_refrence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bill_add {
            get {
                object obj = ResourceManager.GetObject("bill_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bill_delete {
            get {
                object obj = ResourceManager.GetObject("bill_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bill_edit {
            get {
                object obj = ResourceManager.GetObject("bill_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bill_filter {
            get {
                object obj = ResourceManager.GetObject("bill_filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bill_report {
            get {
                object obj = ResourceManager.GetObject("bill_report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap blab_ru {
            get {
                object obj = ResourceManager.GetObject("blab_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap change {
            get {
                object obj = ResourceManager.GetObject("change", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap copy_mp {
            get {
                object obj = ResourceManager.GetObject("copy_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap delete_mp {
            get {
                object obj = ResourceManager.GetObject("delete_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap edit_c {
            get {
                object obj = ResourceManager.GetObject("edit_c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap edit_mp {
            get {
                object obj = ResourceManager.GetObject("edit_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap edit_payment {
            get {
                object obj = ResourceManager.GetObject("edit_payment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap fill_columns {
            get {
                object obj = ResourceManager.GetObject("fill_columns", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap fill_strings {
            get {
                object obj = ResourceManager.GetObject("fill_strings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap filter {
            get {
                object obj = ResourceManager.GetObject("filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap filter1 {
            get {
                object obj = ResourceManager.GetObject("filter1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap filter2 {
            get {
                object obj = ResourceManager.GetObject("filter2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mediaplan_spots {
            get {
                object obj = ResourceManager.GetObject("mediaplan_spots", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap move_mp {
            get {
                object obj = ResourceManager.GetObject("move_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap movebegin {
            get {
                object obj = ResourceManager.GetObject("movebegin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap movedown {
            get {
                object obj = ResourceManager.GetObject("movedown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap moveend {
            get {
                object obj = ResourceManager.GetObject("moveend", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap moveup {
            get {
                object obj = ResourceManager.GetObject("moveup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap music_ru {
            get {
                object obj = ResourceManager.GetObject("music_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap newitem {
            get {
                object obj = ResourceManager.GetObject("newitem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap news_ru {
            get {
                object obj = ResourceManager.GetObject("news_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap other_ru {
            get {
                object obj = ResourceManager.GetObject("other_ru", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap paste {
            get {
                object obj = ResourceManager.GetObject("paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap play {
            get {
                object obj = ResourceManager.GetObject("play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap remove {
            get {
                object obj = ResourceManager.GetObject("remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap remove_black {
            get {
                object obj = ResourceManager.GetObject("remove_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap remove_c {
            get {
                object obj = ResourceManager.GetObject("remove_c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap remove_payment {
            get {
                object obj = ResourceManager.GetObject("remove_payment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap report_mp {
            get {
                object obj = ResourceManager.GetObject("report_mp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap show_filled_seconds {
            get {
                object obj = ResourceManager.GetObject("show_filled_seconds", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap show_numbers {
            get {
                object obj = ResourceManager.GetObject("show_numbers", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap show_seconds {
            get {
                object obj = ResourceManager.GetObject("show_seconds", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap spot_play {
            get {
                object obj = ResourceManager.GetObject("spot_play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap spot_status {
            get {
                object obj = ResourceManager.GetObject("spot_status", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск localized ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap spots_filter {
            get {
                object obj = ResourceManager.GetObject("spots_filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Str_AcceptChanges {
            get {
                return ResourceManager.GetString("Str_AcceptChanges", resourceCulture);
            }
        }
        
        internal static string Str_AccountDontRemoveUsedPayments {
            get {
                return ResourceManager.GetString("Str_AccountDontRemoveUsedPayments", resourceCulture);
            }
        }
        
        internal static string Str_AccountRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_AccountRemoveConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_Agency {
            get {
                return ResourceManager.GetString("Str_Agency", resourceCulture);
            }
        }
        
        internal static string Str_Alert {
            get {
                return ResourceManager.GetString("Str_Alert", resourceCulture);
            }
        }
        
        internal static string Str_AllItems {
            get {
                return ResourceManager.GetString("Str_AllItems", resourceCulture);
            }
        }
        
        internal static string Str_AmountDiscount {
            get {
                return ResourceManager.GetString("Str_AmountDiscount", resourceCulture);
            }
        }
        
        internal static string Str_AnyDay {
            get {
                return ResourceManager.GetString("Str_AnyDay", resourceCulture);
            }
        }
        
        internal static string Str_AreYouSureDoReplacement {
            get {
                return ResourceManager.GetString("Str_AreYouSureDoReplacement", resourceCulture);
            }
        }
        
        internal static string Str_AttributeConflict {
            get {
                return ResourceManager.GetString("Str_AttributeConflict", resourceCulture);
            }
        }
        
        internal static string Str_AttributeConflictFull {
            get {
                return ResourceManager.GetString("Str_AttributeConflictFull", resourceCulture);
            }
        }
        
        internal static string Str_BalanceOfTime {
            get {
                return ResourceManager.GetString("Str_BalanceOfTime", resourceCulture);
            }
        }
        
        internal static string Str_Barter {
            get {
                return ResourceManager.GetString("Str_Barter", resourceCulture);
            }
        }
        
        internal static string Str_BeginPeriodMoreThanLast {
            get {
                return ResourceManager.GetString("Str_BeginPeriodMoreThanLast", resourceCulture);
            }
        }
        
        internal static string Str_BlockLengthOverflow {
            get {
                return ResourceManager.GetString("Str_BlockLengthOverflow", resourceCulture);
            }
        }
        
        internal static string Str_BlockOccupiedMs {
            get {
                return ResourceManager.GetString("Str_BlockOccupiedMs", resourceCulture);
            }
        }
        
        internal static string Str_BlockTrailerCountOverflow {
            get {
                return ResourceManager.GetString("Str_BlockTrailerCountOverflow", resourceCulture);
            }
        }
        
        internal static string Str_BonusReleaseStyle {
            get {
                return ResourceManager.GetString("Str_BonusReleaseStyle", resourceCulture);
            }
        }
        
        internal static string Str_BothVersion {
            get {
                return ResourceManager.GetString("Str_BothVersion", resourceCulture);
            }
        }
        
        internal static string Str_CannotDeleteCovenanteeWithMediaPlans {
            get {
                return ResourceManager.GetString("Str_CannotDeleteCovenanteeWithMediaPlans", resourceCulture);
            }
        }
        
        internal static string Str_CannotDeleteVersion1 {
            get {
                return ResourceManager.GetString("Str_CannotDeleteVersion1", resourceCulture);
            }
        }
        
        internal static string Str_CheckRequisiteTitles {
            get {
                return ResourceManager.GetString("Str_CheckRequisiteTitles", resourceCulture);
            }
        }
        
        internal static string Str_ChooseLine {
            get {
                return ResourceManager.GetString("Str_ChooseLine", resourceCulture);
            }
        }
        
        internal static string Str_Clear {
            get {
                return ResourceManager.GetString("Str_Clear", resourceCulture);
            }
        }
        
        internal static string Str_ClockBound {
            get {
                return ResourceManager.GetString("Str_ClockBound", resourceCulture);
            }
        }
        
        internal static string Str_CommonOptions {
            get {
                return ResourceManager.GetString("Str_CommonOptions", resourceCulture);
            }
        }
        
        internal static string Str_Computer {
            get {
                return ResourceManager.GetString("Str_Computer", resourceCulture);
            }
        }
        
        internal static string Str_ConditionsUnit {
            get {
                return ResourceManager.GetString("Str_ConditionsUnit", resourceCulture);
            }
        }
        
        internal static string Str_Confirmation {
            get {
                return ResourceManager.GetString("Str_Confirmation", resourceCulture);
            }
        }
        
        internal static string Str_ConfirmCopyMediaPlan {
            get {
                return ResourceManager.GetString("Str_ConfirmCopyMediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_ConfirmToDeleteSpot_Text {
            get {
                return ResourceManager.GetString("Str_ConfirmToDeleteSpot_Text", resourceCulture);
            }
        }
        
        internal static string Str_ConfirmToDeleteSpot_Title {
            get {
                return ResourceManager.GetString("Str_ConfirmToDeleteSpot_Title", resourceCulture);
            }
        }
        
        internal static string Str_ConflictsFound {
            get {
                return ResourceManager.GetString("Str_ConflictsFound", resourceCulture);
            }
        }
        
        internal static string Str_Context_CopySpots {
            get {
                return ResourceManager.GetString("Str_Context_CopySpots", resourceCulture);
            }
        }
        
        internal static string Str_Context_PasteSpots {
            get {
                return ResourceManager.GetString("Str_Context_PasteSpots", resourceCulture);
            }
        }
        
        internal static string Str_Context_PasteSpotsWithAppend {
            get {
                return ResourceManager.GetString("Str_Context_PasteSpotsWithAppend", resourceCulture);
            }
        }
        
        internal static string Str_Context_PasteSpotsWithRewrite {
            get {
                return ResourceManager.GetString("Str_Context_PasteSpotsWithRewrite", resourceCulture);
            }
        }
        
        internal static string Str_Context_ReleasePhonograms {
            get {
                return ResourceManager.GetString("Str_Context_ReleasePhonograms", resourceCulture);
            }
        }
        
        internal static string Str_Continue {
            get {
                return ResourceManager.GetString("Str_Continue", resourceCulture);
            }
        }
        
        internal static string Str_CoordXSeconds {
            get {
                return ResourceManager.GetString("Str_CoordXSeconds", resourceCulture);
            }
        }
        
        internal static string Str_CoordYValueOfRatio {
            get {
                return ResourceManager.GetString("Str_CoordYValueOfRatio", resourceCulture);
            }
        }
        
        internal static string Str_CovenanteeDontRemove {
            get {
                return ResourceManager.GetString("Str_CovenanteeDontRemove", resourceCulture);
            }
        }
        
        internal static string Str_CovenanteeNotCreated {
            get {
                return ResourceManager.GetString("Str_CovenanteeNotCreated", resourceCulture);
            }
        }
        
        internal static string Str_CovenanteeProperties {
            get {
                return ResourceManager.GetString("Str_CovenanteeProperties", resourceCulture);
            }
        }
        
        internal static string Str_CovenanteeRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_CovenanteeRemoveConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_DatesOverlap {
            get {
                return ResourceManager.GetString("Str_DatesOverlap", resourceCulture);
            }
        }
        
        internal static string Str_DatesPeriodForSheduleIsIncorrect {
            get {
                return ResourceManager.GetString("Str_DatesPeriodForSheduleIsIncorrect", resourceCulture);
            }
        }
        
        internal static string Str_DatesPeriodIsIncorrect {
            get {
                return ResourceManager.GetString("Str_DatesPeriodIsIncorrect", resourceCulture);
            }
        }
        
        internal static string Str_DiffNumOfSpots {
            get {
                return ResourceManager.GetString("Str_DiffNumOfSpots", resourceCulture);
            }
        }
        
        internal static string Str_DirectSale {
            get {
                return ResourceManager.GetString("Str_DirectSale", resourceCulture);
            }
        }
        
        internal static string Str_DiscountApplyMethod_Auto {
            get {
                return ResourceManager.GetString("Str_DiscountApplyMethod_Auto", resourceCulture);
            }
        }
        
        internal static string Str_DiscountApplyMethod_Manual {
            get {
                return ResourceManager.GetString("Str_DiscountApplyMethod_Manual", resourceCulture);
            }
        }
        
        internal static string Str_DiscountApplyMethod_NotApply {
            get {
                return ResourceManager.GetString("Str_DiscountApplyMethod_NotApply", resourceCulture);
            }
        }
        
        internal static string Str_DiscountInUseInSchedule {
            get {
                return ResourceManager.GetString("Str_DiscountInUseInSchedule", resourceCulture);
            }
        }
        
        internal static string Str_DiscountValueInvalidRange {
            get {
                return ResourceManager.GetString("Str_DiscountValueInvalidRange", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem__PartialCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem__PartialCellColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_ClosedDayCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_ClosedDayCellColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_CommaColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_CommaColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_ConflictColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_ConflictColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_DisabledCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_DisabledCellColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_EmptyCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_EmptyCellColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_FullCellColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_FullCellColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_ManagerVersionColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_ManagerVersionColor", resourceCulture);
            }
        }
        
        internal static string Str_DisplayItem_TrafficManagerVersionColor {
            get {
                return ResourceManager.GetString("Str_DisplayItem_TrafficManagerVersionColor", resourceCulture);
            }
        }
        
        internal static string Str_DoubleClick {
            get {
                return ResourceManager.GetString("Str_DoubleClick", resourceCulture);
            }
        }
        
        internal static string Str_Duration {
            get {
                return ResourceManager.GetString("Str_Duration", resourceCulture);
            }
        }
        
        internal static string Str_EmptyAccountError {
            get {
                return ResourceManager.GetString("Str_EmptyAccountError", resourceCulture);
            }
        }
        
        internal static string Str_EmptyCovenanteeNameError {
            get {
                return ResourceManager.GetString("Str_EmptyCovenanteeNameError", resourceCulture);
            }
        }
        
        internal static string Str_EmptyDiscountNameError {
            get {
                return ResourceManager.GetString("Str_EmptyDiscountNameError", resourceCulture);
            }
        }
        
        internal static string Str_EmptyInputValue {
            get {
                return ResourceManager.GetString("Str_EmptyInputValue", resourceCulture);
            }
        }
        
        internal static string Str_EmptyOrganizationNameError {
            get {
                return ResourceManager.GetString("Str_EmptyOrganizationNameError", resourceCulture);
            }
        }
        
        internal static string Str_EmptyResponsableManagersList {
            get {
                return ResourceManager.GetString("Str_EmptyResponsableManagersList", resourceCulture);
            }
        }
        
        internal static string Str_EnterValue {
            get {
                return ResourceManager.GetString("Str_EnterValue", resourceCulture);
            }
        }
        
        internal static string Str_Error {
            get {
                return ResourceManager.GetString("Str_Error", resourceCulture);
            }
        }
        
        internal static string Str_Exception_Catched {
            get {
                return ResourceManager.GetString("Str_Exception_Catched", resourceCulture);
            }
        }
        
        internal static string Str_Exception_Unhandled {
            get {
                return ResourceManager.GetString("Str_Exception_Unhandled", resourceCulture);
            }
        }
        
        internal static string Str_Exception_UserLocked {
            get {
                return ResourceManager.GetString("Str_Exception_UserLocked", resourceCulture);
            }
        }
        
        internal static string Str_ExceptionHappen {
            get {
                return ResourceManager.GetString("Str_ExceptionHappen", resourceCulture);
            }
        }
        
        internal static string Str_ExistsCovenanteeNameError {
            get {
                return ResourceManager.GetString("Str_ExistsCovenanteeNameError", resourceCulture);
            }
        }
        
        internal static string Str_FirstInBlock {
            get {
                return ResourceManager.GetString("Str_FirstInBlock", resourceCulture);
            }
        }
        
        internal static string Str_FirstPositionMarkup {
            get {
                return ResourceManager.GetString("Str_FirstPositionMarkup", resourceCulture);
            }
        }
        
        internal static string Str_FreePositionDiscount {
            get {
                return ResourceManager.GetString("Str_FreePositionDiscount", resourceCulture);
            }
        }
        
        internal static string Str_GridBlockType_Advertisement {
            get {
                return ResourceManager.GetString("Str_GridBlockType_Advertisement", resourceCulture);
            }
        }
        
        internal static string Str_GridBlockType_Music {
            get {
                return ResourceManager.GetString("Str_GridBlockType_Music", resourceCulture);
            }
        }
        
        internal static string Str_GridBlockType_News {
            get {
                return ResourceManager.GetString("Str_GridBlockType_News", resourceCulture);
            }
        }
        
        internal static string Str_GridBlockType_Show {
            get {
                return ResourceManager.GetString("Str_GridBlockType_Show", resourceCulture);
            }
        }
        
        internal static string Str_GridBlockType_Undefined {
            get {
                return ResourceManager.GetString("Str_GridBlockType_Undefined", resourceCulture);
            }
        }
        
        internal static string Str_IncorrectSpotsState {
            get {
                return ResourceManager.GetString("Str_IncorrectSpotsState", resourceCulture);
            }
        }
        
        internal static string Str_IncorrentSpotNumberFormat {
            get {
                return ResourceManager.GetString("Str_IncorrentSpotNumberFormat", resourceCulture);
            }
        }
        
        internal static string Str_InFirstRequestMustSaved {
            get {
                return ResourceManager.GetString("Str_InFirstRequestMustSaved", resourceCulture);
            }
        }
        
        internal static string Str_InvalidInputValue {
            get {
                return ResourceManager.GetString("Str_InvalidInputValue", resourceCulture);
            }
        }
        
        internal static string Str_InvalidInputValueDiapozon7_30 {
            get {
                return ResourceManager.GetString("Str_InvalidInputValueDiapozon7_30", resourceCulture);
            }
        }
        
        internal static string Str_InvalidTariffScaleBeginDate {
            get {
                return ResourceManager.GetString("Str_InvalidTariffScaleBeginDate", resourceCulture);
            }
        }
        
        internal static string Str_LastInBlock {
            get {
                return ResourceManager.GetString("Str_LastInBlock", resourceCulture);
            }
        }
        
        internal static string Str_LastPositionMarkup {
            get {
                return ResourceManager.GetString("Str_LastPositionMarkup", resourceCulture);
            }
        }
        
        internal static string Str_LeftMouseButton {
            get {
                return ResourceManager.GetString("Str_LeftMouseButton", resourceCulture);
            }
        }
        
        internal static string Str_LocalOptions {
            get {
                return ResourceManager.GetString("Str_LocalOptions", resourceCulture);
            }
        }
        
        internal static string Str_ManagerVersion {
            get {
                return ResourceManager.GetString("Str_ManagerVersion", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlan {
            get {
                return ResourceManager.GetString("Str_MediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanAgreedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanAgreedStatus", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanApprovedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanApprovedStatus", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanBlockedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanBlockedStatus", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanClosedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanClosedStatus", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanDontRemoveUsedAccounts {
            get {
                return ResourceManager.GetString("Str_MediaPlanDontRemoveUsedAccounts", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanForm_MediaPlanCovenantee {
            get {
                return ResourceManager.GetString("Str_MediaPlanForm_MediaPlanCovenantee", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanNoneStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanNoneStatus", resourceCulture);
            }
        }
        
        internal static string Str_MediaplanNotChoose {
            get {
                return ResourceManager.GetString("Str_MediaplanNotChoose", resourceCulture);
            }
        }
        
        internal static string Str_MediaplanNotSaved {
            get {
                return ResourceManager.GetString("Str_MediaplanNotSaved", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_MediaPlanRemoveConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanReservedStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanReservedStatus", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanTitle {
            get {
                return ResourceManager.GetString("Str_MediaPlanTitle", resourceCulture);
            }
        }
        
        internal static string Str_MediaPlanToAirStatus {
            get {
                return ResourceManager.GetString("Str_MediaPlanToAirStatus", resourceCulture);
            }
        }
        
        internal static string Str_MiddleMouseButton {
            get {
                return ResourceManager.GetString("Str_MiddleMouseButton", resourceCulture);
            }
        }
        
        internal static string Str_MinRatioOfStepTarriffingItem {
            get {
                return ResourceManager.GetString("Str_MinRatioOfStepTarriffingItem", resourceCulture);
            }
        }
        
        internal static string Str_MoreThenOneFirstTrailer {
            get {
                return ResourceManager.GetString("Str_MoreThenOneFirstTrailer", resourceCulture);
            }
        }
        
        internal static string Str_MoreThenOneLastTrailer {
            get {
                return ResourceManager.GetString("Str_MoreThenOneLastTrailer", resourceCulture);
            }
        }
        
        internal static string Str_MoreThenOneSecondTrailer {
            get {
                return ResourceManager.GetString("Str_MoreThenOneSecondTrailer", resourceCulture);
            }
        }
        
        internal static string Str_MoreThenOneThirdTrailer {
            get {
                return ResourceManager.GetString("Str_MoreThenOneThirdTrailer", resourceCulture);
            }
        }
        
        internal static string Str_MoveMediaPlanWarning {
            get {
                return ResourceManager.GetString("Str_MoveMediaPlanWarning", resourceCulture);
            }
        }
        
        internal static string Str_MpCloseWithoutSave {
            get {
                return ResourceManager.GetString("Str_MpCloseWithoutSave", resourceCulture);
            }
        }
        
        internal static string Str_MpOnlyForReading {
            get {
                return ResourceManager.GetString("Str_MpOnlyForReading", resourceCulture);
            }
        }
        
        internal static string Str_MsgReport1 {
            get {
                return ResourceManager.GetString("Str_MsgReport1", resourceCulture);
            }
        }
        
        internal static string Str_NoPermission {
            get {
                return ResourceManager.GetString("Str_NoPermission", resourceCulture);
            }
        }
        
        internal static string Str_NoTariffScales {
            get {
                return ResourceManager.GetString("Str_NoTariffScales", resourceCulture);
            }
        }
        
        internal static string Str_NotReleasedTrailerStyle {
            get {
                return ResourceManager.GetString("Str_NotReleasedTrailerStyle", resourceCulture);
            }
        }
        
        internal static string Str_OnCloseDayNotification {
            get {
                return ResourceManager.GetString("Str_OnCloseDayNotification", resourceCulture);
            }
        }
        
        internal static string Str_OnCloseDayOpenedMediaPlansNotification {
            get {
                return ResourceManager.GetString("Str_OnCloseDayOpenedMediaPlansNotification", resourceCulture);
            }
        }
        
        internal static string Str_OnCloseDaysNotification {
            get {
                return ResourceManager.GetString("Str_OnCloseDaysNotification", resourceCulture);
            }
        }
        
        internal static string Str_PathIsNotExist {
            get {
                return ResourceManager.GetString("Str_PathIsNotExist", resourceCulture);
            }
        }
        
        internal static string Str_PaymentRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_PaymentRemoveConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_PaymentWay_Agency {
            get {
                return ResourceManager.GetString("Str_PaymentWay_Agency", resourceCulture);
            }
        }
        
        internal static string Str_PaymentWay_Barter {
            get {
                return ResourceManager.GetString("Str_PaymentWay_Barter", resourceCulture);
            }
        }
        
        internal static string Str_PaymentWay_DirectSale {
            get {
                return ResourceManager.GetString("Str_PaymentWay_DirectSale", resourceCulture);
            }
        }
        
        internal static string Str_PaymentWay_Promo {
            get {
                return ResourceManager.GetString("Str_PaymentWay_Promo", resourceCulture);
            }
        }
        
        internal static string Str_PaymentWay_RegionalSale {
            get {
                return ResourceManager.GetString("Str_PaymentWay_RegionalSale", resourceCulture);
            }
        }
        
        internal static string Str_PeriodFromOfStepTarriffingItem {
            get {
                return ResourceManager.GetString("Str_PeriodFromOfStepTarriffingItem", resourceCulture);
            }
        }
        
        internal static string Str_PeriodToOfStepTarriffingItem {
            get {
                return ResourceManager.GetString("Str_PeriodToOfStepTarriffingItem", resourceCulture);
            }
        }
        
        internal static string Str_PhItemName {
            get {
                return ResourceManager.GetString("Str_PhItemName", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramDeleted {
            get {
                return ResourceManager.GetString("Str_PhonogramDeleted", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramIsInUse {
            get {
                return ResourceManager.GetString("Str_PhonogramIsInUse", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramIsInUseDontChangeNumber {
            get {
                return ResourceManager.GetString("Str_PhonogramIsInUseDontChangeNumber", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramMarkedDeleted {
            get {
                return ResourceManager.GetString("Str_PhonogramMarkedDeleted", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramNotReleased {
            get {
                return ResourceManager.GetString("Str_PhonogramNotReleased", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramNotSelected {
            get {
                return ResourceManager.GetString("Str_PhonogramNotSelected", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramNotSet {
            get {
                return ResourceManager.GetString("Str_PhonogramNotSet", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramReleased {
            get {
                return ResourceManager.GetString("Str_PhonogramReleased", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_PhonogramRemoveConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_Phonograms {
            get {
                return ResourceManager.GetString("Str_Phonograms", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramsSummary {
            get {
                return ResourceManager.GetString("Str_PhonogramsSummary", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramType_BlockShow {
            get {
                return ResourceManager.GetString("Str_PhonogramType_BlockShow", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramType_DirectInclusion {
            get {
                return ResourceManager.GetString("Str_PhonogramType_DirectInclusion", resourceCulture);
            }
        }
        
        internal static string Str_PhonogramType_Sponsoring {
            get {
                return ResourceManager.GetString("Str_PhonogramType_Sponsoring", resourceCulture);
            }
        }
        
        internal static string Str_ProgressDone {
            get {
                return ResourceManager.GetString("Str_ProgressDone", resourceCulture);
            }
        }
        
        internal static string Str_Promo {
            get {
                return ResourceManager.GetString("Str_Promo", resourceCulture);
            }
        }
        
        internal static string Str_RatioOfStepTarriffingItem {
            get {
                return ResourceManager.GetString("Str_RatioOfStepTarriffingItem", resourceCulture);
            }
        }
        
        internal static string Str_ReadOnlyMark {
            get {
                return ResourceManager.GetString("Str_ReadOnlyMark", resourceCulture);
            }
        }
        
        internal static string Str_RegionalSale {
            get {
                return ResourceManager.GetString("Str_RegionalSale", resourceCulture);
            }
        }
        
        internal static string Str_ReleasedTrailerStyle {
            get {
                return ResourceManager.GetString("Str_ReleasedTrailerStyle", resourceCulture);
            }
        }
        
        internal static string Str_RelocatingSpots {
            get {
                return ResourceManager.GetString("Str_RelocatingSpots", resourceCulture);
            }
        }
        
        internal static string Str_Remaining {
            get {
                return ResourceManager.GetString("Str_Remaining", resourceCulture);
            }
        }
        
        internal static string Str_Replacement {
            get {
                return ResourceManager.GetString("Str_Replacement", resourceCulture);
            }
        }
        
        internal static string Str_Report_CovenanteeBalance {
            get {
                return ResourceManager.GetString("Str_Report_CovenanteeBalance", resourceCulture);
            }
        }
        
        internal static string Str_Report_MediaPlan {
            get {
                return ResourceManager.GetString("Str_Report_MediaPlan", resourceCulture);
            }
        }
        
        internal static string Str_Report_MediaPlanAirCertificate {
            get {
                return ResourceManager.GetString("Str_Report_MediaPlanAirCertificate", resourceCulture);
            }
        }
        
        internal static string Str_Report_OrdersForPeriod {
            get {
                return ResourceManager.GetString("Str_Report_OrdersForPeriod", resourceCulture);
            }
        }
        
        internal static string Str_Report_PlaceForPeriod {
            get {
                return ResourceManager.GetString("Str_Report_PlaceForPeriod", resourceCulture);
            }
        }
        
        internal static string Str_Report_PlaylistForPeriod {
            get {
                return ResourceManager.GetString("Str_Report_PlaylistForPeriod", resourceCulture);
            }
        }
        
        internal static string Str_Report_RequestOnAccount {
            get {
                return ResourceManager.GetString("Str_Report_RequestOnAccount", resourceCulture);
            }
        }
        
        internal static string Str_Report_Schedule {
            get {
                return ResourceManager.GetString("Str_Report_Schedule", resourceCulture);
            }
        }
        
        internal static string Str_Report_Technical {
            get {
                return ResourceManager.GetString("Str_Report_Technical", resourceCulture);
            }
        }
        
        internal static string Str_ReportCreateError {
            get {
                return ResourceManager.GetString("Str_ReportCreateError", resourceCulture);
            }
        }
        
        internal static string Str_ReportNotFormed_ChooseFrequency {
            get {
                return ResourceManager.GetString("Str_ReportNotFormed_ChooseFrequency", resourceCulture);
            }
        }
        
        internal static string Str_ReportNotFormed_MediaplanMissedOnThisFrequency {
            get {
                return ResourceManager.GetString("Str_ReportNotFormed_MediaplanMissedOnThisFrequency", resourceCulture);
            }
        }
        
        internal static string Str_ResourceNotFound {
            get {
                return ResourceManager.GetString("Str_ResourceNotFound", resourceCulture);
            }
        }
        
        internal static string Str_RightMouseButton {
            get {
                return ResourceManager.GetString("Str_RightMouseButton", resourceCulture);
            }
        }
        
        internal static string Str_SaveDataChangesQuestion {
            get {
                return ResourceManager.GetString("Str_SaveDataChangesQuestion", resourceCulture);
            }
        }
        
        internal static string Str_SeasonDiscount {
            get {
                return ResourceManager.GetString("Str_SeasonDiscount", resourceCulture);
            }
        }
        
        internal static string Str_SecondInBlock {
            get {
                return ResourceManager.GetString("Str_SecondInBlock", resourceCulture);
            }
        }
        
        internal static string Str_SecondPositionMarkup {
            get {
                return ResourceManager.GetString("Str_SecondPositionMarkup", resourceCulture);
            }
        }
        
        internal static string Str_Seconds {
            get {
                return ResourceManager.GetString("Str_Seconds", resourceCulture);
            }
        }
        
        internal static string Str_SelectCovenantee {
            get {
                return ResourceManager.GetString("Str_SelectCovenantee", resourceCulture);
            }
        }
        
        internal static string Str_SelectValue {
            get {
                return ResourceManager.GetString("Str_SelectValue", resourceCulture);
            }
        }
        
        internal static string Str_SetPhonogramNotReleased {
            get {
                return ResourceManager.GetString("Str_SetPhonogramNotReleased", resourceCulture);
            }
        }
        
        internal static string Str_SetPhonogramReleased {
            get {
                return ResourceManager.GetString("Str_SetPhonogramReleased", resourceCulture);
            }
        }
        
        internal static string Str_SingleClick {
            get {
                return ResourceManager.GetString("Str_SingleClick", resourceCulture);
            }
        }
        
        internal static string Str_SpotDoNotContainSectoring {
            get {
                return ResourceManager.GetString("Str_SpotDoNotContainSectoring", resourceCulture);
            }
        }
        
        internal static string Str_SpotIsAbsent {
            get {
                return ResourceManager.GetString("Str_SpotIsAbsent", resourceCulture);
            }
        }
        
        internal static string Str_SpotNotExist {
            get {
                return ResourceManager.GetString("Str_SpotNotExist", resourceCulture);
            }
        }
        
        internal static string Str_SpotPositioning {
            get {
                return ResourceManager.GetString("Str_SpotPositioning", resourceCulture);
            }
        }
        
        internal static string Str_StartDaySelectForm_OnSetDefaultNotification {
            get {
                return ResourceManager.GetString("Str_StartDaySelectForm_OnSetDefaultNotification", resourceCulture);
            }
        }
        
        internal static string Str_StatusChangeConfirmation {
            get {
                return ResourceManager.GetString("Str_StatusChangeConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_StatusRevertConfirmation {
            get {
                return ResourceManager.GetString("Str_StatusRevertConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_StepScaleMinBlockFound {
            get {
                return ResourceManager.GetString("Str_StepScaleMinBlockFound", resourceCulture);
            }
        }
        
        internal static string Str_StepScaleMinBlockSize {
            get {
                return ResourceManager.GetString("Str_StepScaleMinBlockSize", resourceCulture);
            }
        }
        
        internal static string Str_TariffScaleAbbr {
            get {
                return ResourceManager.GetString("Str_TariffScaleAbbr", resourceCulture);
            }
        }
        
        internal static string Str_TariffScaleChangeConfirmation {
            get {
                return ResourceManager.GetString("Str_TariffScaleChangeConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_TariffScaleForm_DefaultDiscountValueInvalidRange {
            get {
                return ResourceManager.GetString("Str_TariffScaleForm_DefaultDiscountValueInvalidRange", resourceCulture);
            }
        }
        
        internal static string Str_TariffScaleForm_MaxDiscountValueTooLess {
            get {
                return ResourceManager.GetString("Str_TariffScaleForm_MaxDiscountValueTooLess", resourceCulture);
            }
        }
        
        internal static string Str_TariffScaleForm_RemoveOtherDayMenuItem {
            get {
                return ResourceManager.GetString("Str_TariffScaleForm_RemoveOtherDayMenuItem", resourceCulture);
            }
        }
        
        internal static string Str_TariffScaleForm_SelectOtherDayMenuItem {
            get {
                return ResourceManager.GetString("Str_TariffScaleForm_SelectOtherDayMenuItem", resourceCulture);
            }
        }
        
        internal static string Str_TariffScaleRemoveConfirmation {
            get {
                return ResourceManager.GetString("Str_TariffScaleRemoveConfirmation", resourceCulture);
            }
        }
        
        internal static string Str_TarificationType_PerSecond {
            get {
                return ResourceManager.GetString("Str_TarificationType_PerSecond", resourceCulture);
            }
        }
        
        internal static string Str_TarificationType_PerShow {
            get {
                return ResourceManager.GetString("Str_TarificationType_PerShow", resourceCulture);
            }
        }
        
        internal static string Str_TarificationType_PerStep {
            get {
                return ResourceManager.GetString("Str_TarificationType_PerStep", resourceCulture);
            }
        }
        
        internal static string Str_TextItemName {
            get {
                return ResourceManager.GetString("Str_TextItemName", resourceCulture);
            }
        }
        
        internal static string Str_ThirdInBlock {
            get {
                return ResourceManager.GetString("Str_ThirdInBlock", resourceCulture);
            }
        }
        
        internal static string Str_ThirdPositionMarkup {
            get {
                return ResourceManager.GetString("Str_ThirdPositionMarkup", resourceCulture);
            }
        }
        
        internal static string Str_Time {
            get {
                return ResourceManager.GetString("Str_Time", resourceCulture);
            }
        }
        
        internal static string Str_TimeDate {
            get {
                return ResourceManager.GetString("Str_TimeDate", resourceCulture);
            }
        }
        
        internal static string Str_Today {
            get {
                return ResourceManager.GetString("Str_Today", resourceCulture);
            }
        }
        
        internal static string Str_Total {
            get {
                return ResourceManager.GetString("Str_Total", resourceCulture);
            }
        }
        
        internal static string Str_TotalDiscountOverflow {
            get {
                return ResourceManager.GetString("Str_TotalDiscountOverflow", resourceCulture);
            }
        }
        
        internal static string Str_TotalWithMaxDiscount {
            get {
                return ResourceManager.GetString("Str_TotalWithMaxDiscount", resourceCulture);
            }
        }
        
        internal static string Str_TotalWithoutVAT {
            get {
                return ResourceManager.GetString("Str_TotalWithoutVAT", resourceCulture);
            }
        }
        
        internal static string Str_TotalWithVAT {
            get {
                return ResourceManager.GetString("Str_TotalWithVAT", resourceCulture);
            }
        }
        
        internal static string Str_TrafficManagerVersion {
            get {
                return ResourceManager.GetString("Str_TrafficManagerVersion", resourceCulture);
            }
        }
        
        internal static string Str_TrailerNotAddMediaplanBlocked {
            get {
                return ResourceManager.GetString("Str_TrailerNotAddMediaplanBlocked", resourceCulture);
            }
        }
        
        internal static string Str_TrailersDuration {
            get {
                return ResourceManager.GetString("Str_TrailersDuration", resourceCulture);
            }
        }
        
        internal static string Str_TranslationCount {
            get {
                return ResourceManager.GetString("Str_TranslationCount", resourceCulture);
            }
        }
        
        internal static string Str_TranslationPrice {
            get {
                return ResourceManager.GetString("Str_TranslationPrice", resourceCulture);
            }
        }
        
        internal static string Str_Unbound {
            get {
                return ResourceManager.GetString("Str_Unbound", resourceCulture);
            }
        }
        
        internal static string Str_Unspecified {
            get {
                return ResourceManager.GetString("Str_Unspecified", resourceCulture);
            }
        }
        
        internal static string Str_UsedDiscounts {
            get {
                return ResourceManager.GetString("Str_UsedDiscounts", resourceCulture);
            }
        }
        
        internal static string Str_VAT {
            get {
                return ResourceManager.GetString("Str_VAT", resourceCulture);
            }
        }
        
        internal static string Str_VAT18 {
            get {
                return ResourceManager.GetString("Str_VAT18", resourceCulture);
            }
        }
        
        internal static string Str_VersionDeleteWarning {
            get {
                return ResourceManager.GetString("Str_VersionDeleteWarning", resourceCulture);
            }
        }
        
        internal static string Str_VerticalConflict {
            get {
                return ResourceManager.GetString("Str_VerticalConflict", resourceCulture);
            }
        }
        
        internal static string Str_ViewMode {
            get {
                return ResourceManager.GetString("Str_ViewMode", resourceCulture);
            }
        }
        
        internal static string Str_Warning {
            get {
                return ResourceManager.GetString("Str_Warning", resourceCulture);
            }
        }
        
        internal static string Str_Weekend {
            get {
                return ResourceManager.GetString("Str_Weekend", resourceCulture);
            }
        }
        
        internal static string Str_WeekendStyle {
            get {
                return ResourceManager.GetString("Str_WeekendStyle", resourceCulture);
            }
        }
        
        internal static string Str_WholenessViolation {
            get {
                return ResourceManager.GetString("Str_WholenessViolation", resourceCulture);
            }
        }
        
        internal static string Str_WorkDay {
            get {
                return ResourceManager.GetString("Str_WorkDay", resourceCulture);
            }
        }
    }
}
