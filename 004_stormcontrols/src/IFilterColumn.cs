namespace storm.controls
{
    /// <summary>
    /// A grid column whose header filters the rows of its grid.
    /// </summary>
    public interface IFilterColumn
    {
        /// <summary>
        /// True while the column's filter is set.
        /// </summary>
        bool IsFilter { get; }

        /// <summary>
        /// Clears the column's filter, showing the rows it hid.
        /// </summary>
        void ClearFilter();

        /// <summary>
        /// How the column filters; <see cref="storm.controls.FilterType.None"/> for no filter.
        /// </summary>
        FilterType FilterType { get; set; }
    }
}
