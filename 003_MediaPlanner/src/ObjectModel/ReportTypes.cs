/*
 * Report kinds with explicit values 0 to 8, so each name maps to a fixed integer code.
 */
namespace MediaPlanner.ObjectModel
{
    public enum ReportTypes
    {
        AirCertificate = 0,
        RequestOnAccount = 1,
        CovenanteeBalance = 2,
        Technical = 3,
        MediaPlan = 4,
        Schedule = 5,
        OrdersForPeriod = 6,
        PlaylistForPeriod = 7,
        PlaceForPeriod = 8
    }
}
