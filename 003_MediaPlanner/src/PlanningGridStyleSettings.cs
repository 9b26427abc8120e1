namespace MediaPlanner
{
    /// <summary>
    /// Indices of the planning grid's trailer styles (PlanningGrid.TrailerStyles), one for each
    /// state of a placed spot.
    /// </summary>
    public static class PlanningGridStyleSettings
    {
        public const int Default = 0;
        public const int Released = 1;
        public const int NotReleased = 2;
        public const int Bonus = 3;
    }
}
