using storm.controls.planningGrid;

namespace MediaPlanner
{
    /// <summary>
    /// Click actions of the media plan editor beyond the grid's own: marking the spots of a cell
    /// as released or as not released.
    /// </summary>
    public static class SpecialClickActions
    {
        public static readonly ClickAction SetReleasedPhonograms = new ClickAction();
        public static readonly ClickAction SetNotReleasedPhonograms = new ClickAction();
    }
}
