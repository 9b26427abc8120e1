using System;
using System.Drawing;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// How the planning grid draws a trailer (spot): its back colour and the font styles it sets;
    /// a null style leaves the grid's font as it is.
    /// </summary>
    [Serializable]
    public sealed class PlanningGridTrailerStyle
    {
        public readonly Color BackColor;
        public readonly bool? Bold;
        public readonly bool? Italic;
        public readonly bool? Strikeout;

        public PlanningGridTrailerStyle(Color backColor, bool? bold, bool? italic, bool? strikeout)
        {
            this.BackColor = backColor;
            this.Bold = bold;
            this.Italic = italic;
            this.Strikeout = strikeout;
        }
    }
}
