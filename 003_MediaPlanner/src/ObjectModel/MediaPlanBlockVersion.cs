namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Versions of a media plan's placements (mp_positions.version): the manager's working
    /// version and the formal version that goes to air from the ToAir status on.
    /// </summary>
    public static class MediaPlanBlockVersion
    {
        public const int VERSION_MANAGER = 0;
        public const int VERSION_FORMAL = 1;
    }
}
