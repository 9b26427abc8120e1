namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Member names are lower case, in the form of process names.
    /// </summary>
    public enum ApplicationTypes
    {
		/// <summary>
		/// Internet Explorer.
		/// </summary>
        iexplorer,
		/// <summary>
		/// Microsoft Office Excel.
		/// </summary>
        excel,
		/// <summary>
		/// Microsoft Office Word.
		/// </summary>
        word
    }
}
