using System;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Held by the media plan editor while it is open and disposed when it closes.
    /// </summary>
    internal class DecrementTrailers : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
