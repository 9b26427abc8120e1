namespace storm.controls
{
    /// <summary>
    /// Status of a step button of a <see cref="ProgressControl"/>.
    /// </summary>
    public enum ProgressStatus
    {
        /// <summary>
        /// A step that is not the current one.
        /// </summary>
        Awaiting,

        /// <summary>
        /// The current step, drawn highlighted.
        /// </summary>
        Current
    }
}
