namespace storm.controls.planningGrid
{
    using System.Collections.Generic;

    /// <summary>
    /// Immutable information required for painting of media block.
    /// </summary>
    public sealed class MediaBlockInfo
    {
        /// <summary>
        /// A type of fill.
        /// </summary>
        public readonly MediaBlockFillType FillType;

        /// <summary>
        /// Indicates if media block position has conflicts with other blocks containing same media material(s).
        /// </summary>
        public readonly bool Conflicted;

        /// <summary>
        /// Highlighted media plan position.
        /// </summary>
        public readonly int HighLightPlacementPosition;

        /// <summary>
        /// Occupation relatively to parent infomration object.
        /// </summary>
        public readonly int Occupation;

        /// <summary>
        /// Length of unoccupied break in the block.
        /// </summary>
        public readonly int FreeSeconds;

        /// <summary>
        /// Media plan flighted duration.
        /// Calculated based on counts (of placements) of longest continuous break
        /// and total length of all media plan placements of all media plan breaks that containing this block.
        /// </summary>
        public readonly int RunTime;

        /// <summary>
        /// A type of occupancy.
        /// </summary>
        public readonly BlockOccupationType OccupationType;
        /// <summary>
        /// Kept private behind the read-only Trailers property, because a public readonly list
        /// would still let callers mutate its contents.
        /// </summary>
        private readonly List<TrailerInfo> trailers;

        /// <summary>
        /// Id of a media plan currently shown in Media block visual.
        /// </summary>
        public readonly int CurrentMediaPlanId;

        /// <summary>
        /// Indicates if there is at least one placement for media material in a visual.
        /// </summary>
        public readonly bool HasCurrentMediaPlanSpots;

        /// <summary>
        /// Horizontal scaling of display.
        /// </summary>
        public readonly float Scale;
        
        /// <summary>
        /// Media block info constructor.
        /// </summary>
        /// <param name="fillType">Fill type.</param>
        /// <param name="conflicted">Indicates if media block has media placements conflicts with other media blocks.</param>
        /// <param name="highLightPosition">Placement highlighting position.</param>
        /// <param name="occupation">Occupied length relatively to the parent.</param>
        /// <param name="freeSeconds">Free length relatively to the parent.</param>
        /// <param name="runTime">Media plan flighted duration.</param>
        /// <param name="occupationType">Occupation type.</param>
        /// <param name="trailers">Media placements positions (holes) to highlight.</param>
        /// <param name="currentMediaPlanId">Id of media plan to show.</param>
        /// <param name="hasCurrentMediaPlanSpots">Indicates if currently shown media plan has placements in the block.</param>
        /// <param name="scale">Horizontal display scaling.</param>
        public MediaBlockInfo(
            MediaBlockFillType fillType,
            bool conflicted,
            int highLightPosition,
            int occupation,
            int freeSeconds,
            int runTime,
            BlockOccupationType occupationType,
            IEnumerable<TrailerInfo> trailers,
            int currentMediaPlanId,
            bool hasCurrentMediaPlanSpots,
            float scale)
        {
            // Every field is readonly and set only here, which is what lets a block be painted
            // from this object without locking; add new state the same way.
            this.FillType = fillType;
            this.Conflicted = conflicted;
            this.HighLightPlacementPosition = highLightPosition;
            this.Occupation = occupation;
            this.FreeSeconds = freeSeconds;
            this.RunTime = runTime;
            this.OccupationType = occupationType;
            // The trailers sequence is copied into a private list, so later changes to the
            // caller's collection do not show in this object, and a null sequence throws here
            // rather than at paint time.
            this.trailers = new List<TrailerInfo>(trailers);
            this.CurrentMediaPlanId = currentMediaPlanId;
            this.HasCurrentMediaPlanSpots = hasCurrentMediaPlanSpots;
            this.Scale = scale;
        }

        /// <summary>
        /// Media placements positions (holes) that should be highlighted in a block.
        /// </summary>
        public IList<TrailerInfo> Trailers
        {
            get
            {
                // A read-only wrapper is returned so callers cannot add or remove trailers; the
                // wrapper itself is new on each call, so cache it in tight paint loops.
                return this.trailers.AsReadOnly();
            }
        }
    }
}
