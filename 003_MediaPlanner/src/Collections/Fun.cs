namespace MediaPlanner.Collections
{
    /// <summary>
    /// Определяет функцию, которая вызывается без параметров.
    /// </summary>
    public delegate TResult Fun<TResult>();
    /// <summary>
    /// Определяет функцию, которая вызывается с одним параметром.
    /// </summary>
    public delegate TResult Fun<TArg, TResult>(TArg arg);
}
