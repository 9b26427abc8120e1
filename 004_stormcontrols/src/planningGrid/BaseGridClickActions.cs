namespace storm.controls.planningGrid
{
    /// <summary>
    /// Click actions that every grid performs.
    /// </summary>
    public static class BaseGridClickActions
    {
        /// <summary>
        /// Shows the grid's context menu, or its spot context menu when a spot was clicked.
        /// </summary>
        public static readonly ClickAction ShowContextMenu = new ClickAction();
    }
}
