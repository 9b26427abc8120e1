namespace storm.controls.planningGrid
{
    /// <summary>
    /// How a media block is filled.
    /// </summary>
    public enum MediaBlockFillType
    {
        Empty,
        Partial,
        Full,
        Disabled
    }
}
