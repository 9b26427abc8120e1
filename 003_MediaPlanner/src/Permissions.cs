/*
 * User rights numbered from 1 and rising by one, so EditOthersCovenantees is 2 and
 * SetMediaPlanSchedule is 24.
 */
namespace MediaPlanner
{
    /// <summary>
    /// Перечисление прав, предоставляемых пользователю системы.
    /// </summary>
    enum Permissions
    {
        /// <summary>
        /// Members such as Permission4, Permission12, Permission13 and Permission20 hold positions
        /// 4, 12, 13 and 20; removing or reordering any member would renumber every member after
        /// it.
        /// </summary>
        EditOwnCovenantees = 1,
        EditOthersCovenantees,
        BrowseOthersCovenantees,
        Permission4,
        ModifyVersion0OwnMediaPlan,
        BrowseOthersMediaPlans,
        ModifyVersion0OthersMediaPlan,
        ModifyVersion1MediaPlan,
        OpenScheduleGrid,
        ChangeMediaPlanStatus,
        CloseDay,
        Permission12,
        Permission13,
        ChangeTariffScale,
        EditSettings,
        CreateRequestOnAccount,
        ChangePayments,
        CreateAirCertificate,
        CreateOthersReports,
        Permission20,
        OpenDay,
        SetMediaPlanCovenantee,
        SetMediaPlanUser,
        SetMediaPlanSchedule
    }
}
