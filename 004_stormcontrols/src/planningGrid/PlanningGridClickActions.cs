namespace storm.controls.planningGrid
{
    /// <summary>
    /// Mouse Actions available for <see cref="MediaBlockVisual"/>s.
    /// </summary>
    public static class PlanningGridClickActions
    {
        /// <summary>
        /// A new trailer should be added when clicked on a visual.
        /// </summary>
        public static readonly ClickAction AddTrailer = new ClickAction();
    }
}
