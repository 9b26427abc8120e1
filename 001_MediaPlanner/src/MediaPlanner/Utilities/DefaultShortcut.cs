/*
 * Supplies the default key chord and the caption for each editor action. Get looks the type up in
 * a fixed map and wraps the chord in a new MpShortcut. GetName maps each type to a resource
 * caption. The two lookups are independent: ShowGridEmptyRows has a caption but no entry in the
 * map, so Get returns null for it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Utilities
{
    using Properties = global::Utils.Properties;

    /// <summary>
    /// The shortcut each type has before the user changes it, and its caption.
    /// </summary>
    public static class DefaultShortcut
    {
        /// <summary>
        /// There are 16 entries, one for each type except ShowGridEmptyRows. Modifier flags are
        /// ORed into the key code, so Control | Shift | B for SpotAsUnBonused is one value. Nothing
        /// shown writes to the map after it is built.
        /// </summary>
        private static readonly Dictionary<ShortCutType, Keys> keys = new Dictionary<ShortCutType, Keys> {
            { ShortCutType.SpotInsert, Keys.Insert },
            { ShortCutType.SpotReplace, Keys.Control | Keys.R },
            { ShortCutType.SpotDelete, Keys.Delete },
            { ShortCutType.SpotsDelete, Keys.Shift | Keys.Delete },
            { ShortCutType.SpotPlay, Keys.Control | Keys.P },
            { ShortCutType.SpotAsBonused, Keys.Control | Keys.B },
            { ShortCutType.SpotAsUnBonused, Keys.Control | Keys.Shift | Keys.B },
            { ShortCutType.SpotAsCommonState, Keys.Control | Keys.N },
            { ShortCutType.SpotAsUnExitState, Keys.Control | Keys.Shift | Keys.E },
            { ShortCutType.MoveBackward, Keys.Control | Keys.Left },
            { ShortCutType.SpotToFirstPosition, Keys.Control | Keys.D1 },
            { ShortCutType.SpotToSecondPosition, Keys.Control | Keys.D2 },
            { ShortCutType.SpotToThirdPosition, Keys.Control | Keys.D3 },
            { ShortCutType.SpotToLastPosition, Keys.Control | Keys.D0 },
            { ShortCutType.MarkAsExportedAd, Keys.Control | Keys.E },
            { ShortCutType.HelpMenuItem, Keys.F1 },
        };

        /// <summary>
        /// Returns the default shortcut of the type, or null when the type has none.
        /// </summary>
        public static MpShortcut Get(ShortCutType type)
        {
            // TryGetValue leaves key at its default when the type is missing, and the null branch
            // then ignores it.
            Keys key;
            // Each call builds a new MpShortcut, so no instance is shared between callers. The int
            // cast keeps the modifier bits together with the key code.
            return keys.TryGetValue(type, out key) ? new MpShortcut((int)key, type) : null;
        }

        /// <summary>
        /// Returns the caption of the type; a type with no resource string gets its member name.
        /// </summary>
        public static string GetName(ShortCutType type)
        {
            // Every declared member has a case, so the default branch runs only for a value cast
            // from an int outside the enum; ToString then yields the number as text.
            switch (type)
            {
                case ShortCutType.SpotInsert: return Properties.Resource.Str_SCSpotInsert;
                case ShortCutType.SpotReplace: return Properties.Resource.Str_SCSpotReplace;
                case ShortCutType.SpotDelete: return Properties.Resource.Str_SCSpotDelete;
                case ShortCutType.SpotsDelete: return Properties.Resource.Str_SCSpotsDelete;
                case ShortCutType.SpotPlay: return Properties.Resource.Str_SCSpotPlay;
                case ShortCutType.SpotAsBonused: return Properties.Resource.Str_SCSpotAsBonused;
                case ShortCutType.SpotAsUnBonused: return Properties.Resource.Str_SCSpotAsUnBonused;
                case ShortCutType.SpotAsCommonState: return Properties.Resource.Str_SCSpotAsCommonState;
                case ShortCutType.SpotAsUnExitState: return Properties.Resource.Str_SCSpotAsUnExitState;
                // MoveBackward shares the caption Str_ChangeSpotPosition instead of a Str_SC
                // resource of its own.
                case ShortCutType.MoveBackward: return Properties.Resource.Str_ChangeSpotPosition;
                case ShortCutType.SpotToFirstPosition: return Properties.Resource.Str_SCSpotToFirstPosition;
                case ShortCutType.SpotToSecondPosition: return Properties.Resource.Str_SCSpotToSecondPosition;
                case ShortCutType.SpotToThirdPosition: return Properties.Resource.Str_SCSpotToThirdPosition;
                case ShortCutType.SpotToLastPosition: return Properties.Resource.Str_SCSpotToLastPosition;
                // MarkAsExportedAd takes the caption Str_SCSpotAsExitState.
                case ShortCutType.MarkAsExportedAd: return Properties.Resource.Str_SCSpotAsExitState;
                case ShortCutType.ShowGridEmptyRows: return Properties.Resource.Str_ShowGridEmptyRows;
                // The help caption is a literal, not a resource, so it reads the same in every
                // language.
                case ShortCutType.HelpMenuItem: return "Help";
                default: return type.ToString();
            }
        }
    }
}
