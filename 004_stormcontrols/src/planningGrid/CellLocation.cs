namespace storm.controls.planningGrid
{
    using System;

    /// <summary>
    /// Location of a planning grid cell: its row and its column.
    /// </summary>
    [Serializable]
    public struct CellLocation
    {
        /// <summary>
        /// No cell: row and column are both -1.
        /// </summary>
        public static readonly CellLocation Empty = new CellLocation(-1, -1);

        /// <summary>
        /// Row index.
        /// </summary>
        public readonly int Row;

        /// <summary>
        /// Column index.
        /// </summary>
        public readonly int Column;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="row">Row index.</param>
        /// <param name="column">Column index.</param>
        public CellLocation(int row, int column)
        {
            this.Row = row;
            this.Column = column;
        }

        public static bool operator ==(CellLocation a, CellLocation b)
        {
            return a.Row == b.Row && a.Column == b.Column;
        }

        public static bool operator !=(CellLocation a, CellLocation b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is CellLocation && this == (CellLocation)obj;
        }

        public override int GetHashCode()
        {
            return this.Row ^ (this.Column << 16);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", this.Row, this.Column);
        }
    }
}
