namespace storm.controls.planningGrid
{
    /// <summary>
    /// A media placement position (hole) of a block to highlight, drawn with one of the grid's trailer styles.
    /// </summary>
    public sealed class TrailerInfo
    {
        /// <summary>
        /// Position of the placement in the block.
        /// </summary>
        public readonly int Position;

        /// <summary>
        /// Index of the trailer style to draw it with.
        /// </summary>
        public readonly int StyleIndex;

        public TrailerInfo(int position, int styleIndex)
        {
            this.Position = position;
            this.StyleIndex = styleIndex;
        }
    }
}
