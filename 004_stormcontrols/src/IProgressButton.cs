namespace storm.controls
{
    using System;

    /// <summary>
    /// A step button of a <see cref="ProgressControl"/>.
    /// </summary>
    public interface IProgressButton
    {
        /// <summary>
        /// Raised when the button is clicked; the sender is the button.
        /// </summary>
        event EventHandler Click;

        /// <summary>
        /// A disabled button cannot be clicked.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Caption.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Status of the step; a new button is <see cref="ProgressStatus.Awaiting"/>.
        /// </summary>
        ProgressStatus Status { get; set; }
    }
}
