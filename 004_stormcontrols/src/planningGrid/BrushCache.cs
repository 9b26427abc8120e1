namespace storm.controls.planningGrid
{
    using System.Drawing;

    /// <summary>
    /// Solid brush cache.
    /// </summary>
    public class BrushCache : CacheBase<Color, Brush>
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="capacity">Number of items in the cache.</param>
        public BrushCache(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Returns SolidBrush object for color.
        /// </summary>
        /// <param name="key">Color.</param>
        /// <returns>Brush.</returns>
        protected override Brush GetValue(Color key)
        {
            // A new brush is created only when the key color is not already cached; callers must
            // not dispose the returned brush, since the cache owns it.
            return new SolidBrush(key);
        }

        /// <summary>
        /// Calls Brush.Dispose method.
        /// </summary>
        /// <param name="value">Brush.</param>
        protected override void DestroyValue(Brush value)
        {
            // Called by the base cache when an entry leaves it, which releases the native brush
            // handle.
            value.Dispose();
        }
    }
}
