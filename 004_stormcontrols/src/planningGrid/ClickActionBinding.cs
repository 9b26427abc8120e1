namespace storm.controls.planningGrid
{
    /// <summary>
    /// Binds a click action to the click that performs it.
    /// </summary>
    public sealed class ClickActionBinding
    {
        /// <summary>
        /// The action.
        /// </summary>
        public readonly ClickAction Action;

        /// <summary>
        /// The click: single or double, mouse button and modifier keys.
        /// </summary>
        public readonly MouseClickInfo Click;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="action">Click action.</param>
        /// <param name="click">The click that performs the action.</param>
        public ClickActionBinding(ClickAction action, MouseClickInfo click)
        {
            this.Action = action;
            this.Click = click;
        }
    }
}
