namespace storm.controls.planningGrid
{
    using System;

    /// <summary>
    /// Base class for the click actions of the planning grid.
    /// </summary>
    [Serializable]
    public class ClickAction
    {
    }
}
