namespace storm.controls.planningGrid
{
    using System;

    /// <summary>
    /// Event arguments for mouse action event.
    /// </summary>
    public class MouseActionEventArgs : EventArgs
    {
        /// <summary>
        /// Mouse action. Gives information about what action triggered the event.
        /// </summary>
        public readonly MouseAction Action;

        /// <summary>
        /// Indicates if event was handled.
        /// </summary>
        public bool Handled;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="action">Mouse action.</param>
        public MouseActionEventArgs(MouseAction action)
        {
            // Action is fixed at construction, while Handled stays writable so that a handler can
            // tell the raiser to skip its default processing.
            this.Action = action;
        }
    }
}
