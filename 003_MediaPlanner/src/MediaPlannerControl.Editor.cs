using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// What the media plan editor asks of the control: the shared broadcast grid of a schedule and
    /// opening another plan.
    /// </summary>
    public partial class MediaPlannerControl
    {
        /// <summary>
        /// One grid a schedule, shared by every view of it, so that the spots placed in one editor
        /// are seen by the others.
        /// </summary>
        private readonly Dictionary<int, MediaGrid> mediaGrids = new Dictionary<int, MediaGrid>();

        public MediaGrid GetMediaGrid(Schedule schedule)
        {
            MediaGrid grid;
            if (!mediaGrids.TryGetValue(schedule.Id, out grid))
            {
                grid = new MediaGrid(this, schedule);
                mediaGrids[schedule.Id] = grid;
            }
            return grid;
        }

        /// <summary>
        /// Opens a plan chosen in the editor (a spot of another plan in a cell) as the main window does.
        /// </summary>
        public void OpenMediaPlan(MediaPlan mediaPlan)
        {
            ShowMediaPlanForm(mediaPlan);
        }
    }
}
