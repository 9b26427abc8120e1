namespace MediaPlanner.Utilities
{
    /// <summary>
    /// The actions of the media plan editor that have a shortcut. The members from MoveBackward to
    /// MarkAsExportedAd are the spot positioning actions.
    /// </summary>
    public enum ShortCutType
    {
        SpotInsert,
        SpotReplace,
        SpotDelete,
        SpotsDelete,
        SpotPlay,
        SpotAsBonused,
        SpotAsUnBonused,
        SpotAsCommonState,
        SpotAsUnExitState,
        MoveBackward,
        SpotToFirstPosition,
        SpotToSecondPosition,
        SpotToThirdPosition,
        SpotToLastPosition,
        MarkAsExportedAd,
        ShowGridEmptyRows,
        HelpMenuItem
    }
}
