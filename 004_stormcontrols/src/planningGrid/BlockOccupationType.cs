namespace storm.controls.planningGrid
{
    /// <summary>
    /// What a media block shows of its occupation: the number of spots or the occupied seconds.
    /// </summary>
    public enum BlockOccupationType
    {
        Numbers,
        Seconds
    }
}
