namespace storm.controls.planningGrid
{
    using System;

    /// <summary>
    /// Event arguments for click action event.
    /// </summary>
    public class ClickActionEventArgs : EventArgs
    {
        /// <summary>
        /// Click action. Gives information about what action triggered the event.
        /// </summary>
        public readonly ClickAction Action;

        /// <summary>
        /// The clicked cell, in grid (shown) coordinates; <see cref="CellLocation.Empty"/> when the
        /// click was outside the cells.
        /// </summary>
        public readonly CellLocation Location;

        /// <summary>
        /// Indicates if event was handled; a handled action skips the grid's own processing.
        /// </summary>
        public bool Handled;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="action">Click action.</param>
        /// <param name="location">Clicked cell.</param>
        public ClickActionEventArgs(ClickAction action, CellLocation location)
        {
            this.Action = action;
            this.Location = location;
        }
    }
}
