namespace storm.controls
{
    /// <summary>
    /// How a column's header filters the rows of its grid.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// The column has no filter.
        /// </summary>
        None,

        /// <summary>
        /// Rows whose cell text holds the typed text, in any letter case, are shown.
        /// </summary>
        Text,

        /// <summary>
        /// Rows whose cell text equals the value picked from the column's values are shown.
        /// </summary>
        List
    }
}
