namespace storm.controls
{
    using storm.controls.planningGrid;

    /// <summary>
    /// Binds a mouse action to the mouse button and modifier keys that start it.
    /// </summary>
    public sealed class MouseActionBinding
    {
        /// <summary>
        /// The action.
        /// </summary>
        public readonly MouseAction Action;

        /// <summary>
        /// The button and the modifier keys that start the action.
        /// </summary>
        public readonly MouseButtonInfo Button;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="action">Mouse action.</param>
        /// <param name="button">Mouse button and modifier keys.</param>
        public MouseActionBinding(MouseAction action, MouseButtonInfo button)
        {
            this.Action = action;
            this.Button = button;
        }
    }
}
