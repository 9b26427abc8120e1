using System;

namespace MediaPlanner.Reports
{
    public partial class ScheduleReportForm
    {
        /// <summary>
        /// The media plan editor's grid report: the schedule of the view's plan over the editor's
        /// period.
        /// </summary>
        public void SelectMediaGridView(MediaGridView view, DateTime begin, DateTime end)
        {
            SelectedSchedule = view.MediaPlan.Schedule;
            SelectPeriod(begin, end);
        }
    }
}
