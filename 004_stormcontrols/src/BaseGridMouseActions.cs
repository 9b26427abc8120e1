namespace storm.controls
{
    /// <summary>
    /// Mouse actions that every grid performs on a mouse press.
    /// </summary>
    public static class BaseGridMouseActions
    {
        /// <summary>
        /// Drops the selection and makes the pressed cell active; dragging selects the cells
        /// from it to the mouse.
        /// </summary>
        public static readonly MouseAction NewSelection = new MouseAction();

        /// <summary>
        /// Keeps the selection and adds the pressed cell to it; dragging adds the cells from it
        /// to the mouse.
        /// </summary>
        public static readonly MouseAction AddSelection = new MouseAction();

        /// <summary>
        /// Dragging the mouse from the pressed cell begins drag and drop of the selected cells.
        /// </summary>
        public static readonly MouseAction BeginDragDrop = new MouseAction();
    }
}
