namespace storm.controls
{
    using System;
    using storm.controls.planningGrid;

    /// <summary>
    /// Base class for all mouse actions.
    /// </summary>
    [Serializable]
    public class MouseAction
    {
    }
}
