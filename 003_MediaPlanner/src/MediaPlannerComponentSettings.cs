/*
 * Holds the media planner's configuration and moves it between two stores: a database reached
 * through MediaPlanDBAccessor and a settings node whose keys are paths under
 * "MediaPlanLocalSettings". The constructor builds every setting with an id of -1 and with its
 * starting values. Load starts from such a fresh instance, swaps in any database rows and falls
 * back to a static table of defaults. It then reads the node-only values, the status filters and
 * the grouped settings. Save writes the same split back. The grouped settings (colors, mouse
 * buttons, clicks, trailer styles, shortcuts) sit in SettingGroup dictionaries keyed by name and
 * are kept in the node as base64 text of BinaryFormatter output. Changes to settings that went
 * through LoadSetting are forwarded through the Changed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using MediaPlanner.DataAccess;
using MediaPlanner.ObjectModel;
using storm.controls;
using storm.controls.planningGrid;
using MediaPlanner.Utilities;
using Dspot_Plugin;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace MediaPlanner
{
    /// <summary>
    /// Component configuration parameters.
    /// </summary>
    public class MediaPlannerComponentSettings
    {
        /// <summary>
        /// Setting name for default period view.
        /// </summary>
        private const string MediaPlanDefaultPeriodViewStr = "defaultPeriodView";
        /// <summary>
        /// Setting name for category activity check control state.
        /// </summary>
        private const string ActivityCategoryCheckStr = "activityCategoryCheck";
        /// <summary>
        /// Setting name for block with several spots control state.
        /// </summary>
        private const string SeveralSpotsInBlockCheckStr = "SeveralSpotsInBlockCheck";
        /// <summary>
        /// Setting name for block with some static spots control state.
        /// </summary>
        private const string UseStaticSpotsInBlockCheckStr = "UseStaticSpotsInBlockCheck";
        /// <summary>
        /// Setting name for checking static spot in a block.
        /// </summary>
        private const string StaticSpotsInBlockStr = "StaticSpotsInBlock";
        /// <summary>
        /// Setting name for currency name.
        /// </summary>
        private const string CurrencyNameStr = "currencyName";
        /// <summary>
        /// Setting name for last closed day.
        /// </summary>
        private const string LastClosedDayStr = "lastClosedDay";
        /// <summary>
        /// Setting name for length overflow control state.
        /// </summary>
        private const string LengthOverflowCheckStr = "lengthOverflowCheck";
        /// <summary>
        /// Setting name for non repeatable trailer interval.
        /// </summary>
        private const string MinNonRepeatIntervalStr = "minNonRepeatInterval";
        /// <summary>
        /// Setting name for simplified media plan state control state.
        /// </summary>
        private const string SimplifiedMediaPlanStateControlStr = "simplifiedMediaPlanStateControl";
        /// <summary>
        /// Setting name for trailer count overflow control state.
        /// </summary>
        private const string TrailerCountOverflowCheckStr = "phCountOverflowCheck";
        /// <summary>
        /// Setting name for voice repeat control state.
        /// </summary>
        private const string VoiceRepeatCheckStr = "voiceRepeatCheck";
        /// <summary>
        /// Setting name for default phonogram duration.
        /// </summary>
        private const string DefaultPhonogramDurationStr = "defaultPhonogramDuration";
        /// <summary>
        /// Setting name for default direct-inclusion duration.
        /// </summary>
        private const string DefaultDirectInclusionDurationStr = "defaultDirectInclusionDuration";
        /// <summary>
        /// Setting name for default inner phonogram duration.
        /// </summary>
        private const string DefaultInnerPhonogramDurationStr = "defaultInnerPhonogramDuration";
        /// <summary>
        /// Setting name for calculation method of block state.
        /// </summary>
        private const string CalculationMethodOfBlockStateStr = "calculationMethodOfBlockState";
        /// <summary>
        /// Calculation method by time remainder of block.
        /// </summary>
        public const int CalculationMethod_ByTimeRemainder = 0;
        /// <summary>
        /// Calculation method by phonogram remainder of block.
        /// </summary>
        public const int CalculationMethod_ByPhonogramRemainder = 1;
        /// <summary>
        /// Setting name for full cell color.
        /// </summary>
        private const string FullCellColorStr = "fullCellColor";
        /// <summary>
        /// Setting name for full cell's outline color.
        /// </summary>
        private const string FullCellOutlineColorStr = "fullCellOutlineColor";
        /// <summary>
        /// Setting name for empty cell color.
        /// </summary>
        private const string EmptyCellColorStr = "emptyCellColor";
        /// <summary>
        /// Setting name for partial cell color.
        /// </summary>
        private const string PartialCellColorStr = "partialCellColor";
        /// <summary>
        /// Setting name for disabled cell color.
        /// </summary>
        private const string DisabledCellColorStr = "disabledCellColor";
        /// <summary>
        /// Setting name for conflict color.
        /// </summary>
        private const string ConflictColorStr = "conflictColor";
        /// <summary>
        /// Setting name for conflict vertical selection border color.
        /// </summary>
        private const string ConflictVerticalSectionColorStr = "conflictVerticalSectionColor";
        /// <summary>
        /// Setting name for conflict vertical selection background color.
        /// </summary>
        private const string ConflictVerticalSectionBackColorStr = "conflictVerticalSectionBackColor";
        /// <summary>
        /// Setting name for comma conflict color.
        /// </summary>
        private const string CommaColorStr = "commaColor";
        /// <summary>
        /// Setting name for manager version color.
        /// </summary>
        private const string ManagerVersionColorStr = "managerVersionColor";
        /// <summary>
        /// Setting name for traffic manager version color.
        /// </summary>
        private const string TrafficManagerVersionColorStr = "trafficManagerVersionColor";
        /// <summary>
        /// Setting name for closed days color.
        /// </summary>
        private const string ClosedDayColorStr = "closedDayColor";
        /// <summary>
        /// Setting name for mouse button for creating new selection.
        /// </summary>
        private const string NewSelectionButtonStr = "newSelectionButton";
        /// <summary>
        /// Setting name for mouse button for adding selection.
        /// </summary>
        private const string AddSelectionButtonStr = "addSelectionButton";
        /// <summary>
        /// Setting name for mouse button for beginning drag and drop in grid.
        /// </summary>
        private const string BeginDragDropButtonStr = "beginDragDropButton";
        /// <summary>
        /// Setting name for mouse button for context menu.
        /// </summary>
        private const string ContextMenuClickStr = "contextMenuClick";
        /// <summary>
        /// Setting name for mouse click for adding a new trailer.
        /// </summary>
        private const string AddTrailerClickStr = "addTrailerClick";
        /// <summary>
        /// Setting name for mouse click for setting new phonogram release date.
        /// </summary>
        private const string SetPhonogramReleasedClickStr = "setPhonogramReleasedClick";
        /// <summary>
        /// Setting name for mouse click for stroking out released date.
        /// </summary>
        private const string SetPhonogramNotReleasedClickStr = "setPhonogramNotReleasedClick";
        /// <summary>
        /// Setting name for default trailer style.
        /// </summary>
        private const string DefaultTrailerStyleStr = "defaultTrailerStyle";
        /// <summary>
        /// Setting name for released trailer style.
        /// </summary>
        private const string ReleasedTrailerStyleStr = "releasedTrailerStyle";
        /// <summary>
        /// Setting name for not released trailer style.
        /// </summary>
        private const string NotReleasedTrailerStyleStr = "notReleasedTrailerStyle";
        /// <summary>
        /// Setting name for bonus release trailer style.
        /// </summary>
        private const string BonusReleaseStyleStr = "bonusReleaseStyle";
        /// <summary>
        /// Setting name for weekend cell color. 
        /// </summary>
        private const string WeekendCellColorStr = "weekendCellColorStr";
        /// <summary>
        /// Setting name for attributes, which could be exist in trailer conflict with broadcasted planned program.
        /// </summary>
        private const string CheckedAttributesConflictsStr = "checkedAttributesConflicts";
        /// <summary>
        /// Setting name for conflicts for closed days.
        /// </summary>
        private const string ClosedDayPossibleConflictsStr = "closedDayPossibleConflicts";
        /// <summary>
        /// Setting name for log file availability.
        /// </summary>
        private const string LogbookEnableStr = "LogbookEnable";
        /// <summary>
        /// Setting name of path for storing of MediaPlan Logbook.
        /// </summary>
        private const string LogbookPathStr = "LogbookPath";
        /// <summary>
        /// Setting name for action registration in logbook.
        /// </summary>
        private const string LogbookActionsStr = "LogbookActions";
        /// <summary>
        /// Setting name for shortcuts.
        /// </summary>
        private const string ShortCutsStr = "ShortCuts";
        /// <summary>
        /// Setting path for MediaPlan Local settings.
        /// </summary>
        private const string SettingsPath = "MediaPlanLocalSettings";
        /// <summary>
        /// Setting name for alpha identifier availability.
        /// </summary>
        private const string AlphaIdentifierStr = "alphaIdentifierStr";
        /// <summary>
        /// One filter flag per MediaPlanStatus value. The constructor sets every value to true,
        /// Load overwrites entries found under "Status" in the settings node, and Save writes each
        /// flag back as 0 or 1.
        /// </summary>
        private Dictionary<MediaPlanStatus, bool> mediaPlanStatuses;
        /// <summary>
        /// Collection of the filtered plan statuses.
        /// </summary>
        public Dictionary<MediaPlanStatus, bool> MediaPlanStatuses
        {
            // Returns the live dictionary, not a snapshot, so a caller that flips an entry changes
            // what the next Save writes to the node.
            get { return mediaPlanStatuses; }
        }
        /// <summary>
        /// A plain int rather than a Setting, so it never touches the database. It lives only in
        /// the settings node, and the constructor starts it at 7.
        /// </summary>
        private int defaultPeriodView;
        /// <summary>
        /// No range check is made here; any int written goes to the node unchanged on Save.
        /// </summary>
        public int MediaPlanDefaultPeriodView
        {
            get { return defaultPeriodView; }
            set { defaultPeriodView = value; }
        }
        /// <summary>
        /// Default values of component settings.
        /// </summary>
        private static Dictionary<string, object> defaultSettingsValues;
        /// <summary>
        /// Database-backed. Load gives it the current culture's currency symbol from the static
        /// defaults only when no stored row replaces the constructor's setting, which keeps an id
        /// of -1.
        /// </summary>
        private Setting<string> currencyName;
        /// <summary>
        /// This field and the next three come in through the constructor's parameters. They start
        /// disabled with value 0 and have no entry in the defaults table, so they stay 0 when the
        /// database holds nothing for them.
        /// </summary>
        private Setting<int> minNonRepeatableInterval;
        private Setting<int> voiceRepeatCheck;
        private Setting<int> trailerCountOverflowCheck;
        private Setting<int> lengthOverflowCheck;
        /// <summary>
        /// These bool checks start enabled and false and have no default entries, so only a stored
        /// database row changes them during Load.
        /// </summary>
        private Setting<bool> severalSpotsInBlockCheck;
        private Setting<bool> useStaticSpotsInBlockCheck;
        private Setting<bool> activityCategoryCheck;
        private Setting<bool> simplifiedMediaPlanStateCheck;
        /// <summary>
        /// Starts at DateTime.MinValue and has no default entry, so that value survives Load
        /// whenever the database holds no row for it.
        /// </summary>
        private Setting<DateTime> lastClosedDay;
        /// <summary>
        /// The three duration settings get no Value in the constructor. Load applies the defaults
        /// table's 30000 to each one only when the setting it ends up with still has an id of -1.
        /// </summary>
        private Setting<int> defaultPhonogramDuration;
        private Setting<int> defaultDirectInclusionDuration;
        private Setting<int> defaultInnerPhonogramDuration;
        /// <summary>
        /// Meant to hold CalculationMethod_ByTimeRemainder (0) or
        /// CalculationMethod_ByPhonogramRemainder (1). It has no entry in the defaults table, and
        /// the constructor assigns it no value.
        /// </summary>
        private Setting<int> calculationMethodOfBlockState;
        private Setting<bool> logbookEnableCheck;
        /// <summary>
        /// Stored only in the settings node, never in the database. The constructor fills it with a
        /// folder under the application base directory.
        /// </summary>
        private Setting<string> logbookPath;
        /// <summary>
        /// Node-only as well. It starts true and is saved as the raw bool value.
        /// </summary>
        private Setting<bool> alphaIdentifierCheck;
        /// <summary>
        /// Each group maps setting names to Setting objects. A group is read from and written to
        /// the node as a whole, one base64 entry per member.
        /// </summary>
        private SettingGroup<Color> colorSettings;
        private SettingGroup<ImmutableList<MouseButtonInfo>> mouseSettings;
        private SettingGroup<ImmutableList<MouseClickInfo>> clickSettings;
        private SettingGroup<PlanningGridTrailerStyle> trailerStyleSettings;
        private SettingGroup<ImmutableList<MpShortcut>> shortCuts;
        /// <summary>
        /// These list settings are database-backed. Among them, only closedDayPossibleConflicts and
        /// logbookActions get list values in the constructor.
        /// </summary>
        private Setting<ImmutableList<int>> checkedAttributesConflictsSetting;
        private Setting<ImmutableList<ConflictValue>> closedDayPossibleConflicts;
        private Setting<ImmutableList<LogbookAction>> logbookActions;
        private Setting<ImmutableList<StaticBlock>> staticSpotsInBlock;
        /// <summary>
        /// Init of static constructor.
        /// </summary>
        static MediaPlannerComponentSettings()
        {
            // Runs once before the type is first used. Both LoadSetting and SettingGroup look
            // defaults up by setting.Name and cast them with (T). So each key must match a
            // setting's name, and each value must be of that setting's type, or the cast throws
            // InvalidCastException.
            defaultSettingsValues = new Dictionary<string, object>();
            // The symbol comes from the culture of the thread that triggers the static
            // constructor, and it is fixed for the rest of the process.
            defaultSettingsValues.Add(CurrencyNameStr, System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
            // Black with alpha 32 out of 255, about 12.5 percent opaque, so the cell background
            // mostly shows through. The partial and full colors below use alpha 64, about 25
            // percent.
            defaultSettingsValues.Add(DisabledCellColorStr, Color.FromArgb(32, Color.Black));
            defaultSettingsValues.Add(EmptyCellColorStr, Color.White);
            defaultSettingsValues.Add(PartialCellColorStr, Color.FromArgb(64, Color.Green));
            defaultSettingsValues.Add(FullCellColorStr, Color.FromArgb(64, Color.Blue));
            defaultSettingsValues.Add(FullCellOutlineColorStr, Color.Black);
            defaultSettingsValues.Add(ConflictColorStr, Color.Red);
            defaultSettingsValues.Add(ConflictVerticalSectionColorStr, Color.DarkRed);
            defaultSettingsValues.Add(ConflictVerticalSectionBackColorStr, Color.IndianRed);
            defaultSettingsValues.Add(CommaColorStr, SystemColors.WindowText);
            defaultSettingsValues.Add(ManagerVersionColorStr, Color.Black);
            defaultSettingsValues.Add(TrafficManagerVersionColorStr, Color.Blue);
            // Green at alpha 25, about 10 percent opaque, which gives the lightest tint in the
            // table.
            defaultSettingsValues.Add(WeekendCellColorStr, Color.FromArgb(25, Color.Green));
            // The three-argument overload sets alpha to 255, so this default is an opaque grey
            // with each channel at 200.
            defaultSettingsValues.Add(ClosedDayColorStr, Color.FromArgb(200, 200, 200));
            // The three default durations share 30000. They reach a setting only through
            // LoadSetting, when the setting's id is still -1.
            defaultSettingsValues.Add(DefaultPhonogramDurationStr, 30000);
            defaultSettingsValues.Add(DefaultDirectInclusionDurationStr, 30000);
            defaultSettingsValues.Add(DefaultInnerPhonogramDurationStr, 30000);
            // The indexer assignments here behave like Add because each key is new. Indexer
            // assignment would overwrite an existing key, whereas Dictionary.Add would throw
            // ArgumentException.
            defaultSettingsValues[NewSelectionButtonStr] = MakeButtonsList(new MouseButtonInfo(MouseButtons.Left, Keys.None));
            defaultSettingsValues[AddSelectionButtonStr] = MakeButtonsList(new MouseButtonInfo(MouseButtons.Left, Keys.Control));
            defaultSettingsValues[BeginDragDropButtonStr] = MakeButtonsList(new MouseButtonInfo(MouseButtons.Right, Keys.None));
            defaultSettingsValues[ContextMenuClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Right, Keys.None));
            // This default holds two click descriptions, while each of the other click and button
            // defaults holds exactly one.
            defaultSettingsValues[AddTrailerClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Left, Keys.Alt),
                new MouseClickInfo(true, MouseButtons.Left, Keys.None));
            defaultSettingsValues[SetPhonogramReleasedClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Right, Keys.Alt));
            defaultSettingsValues[SetPhonogramNotReleasedClickStr] = MakeClicksList(new MouseClickInfo(false, MouseButtons.Right, Keys.Control));
            // The four trailer styles are separate instances. The released and bonus defaults are
            // built from identical arguments, so they start equal without sharing one object.
            defaultSettingsValues[DefaultTrailerStyleStr] = new PlanningGridTrailerStyle(Color.Transparent, null, null, null);
            defaultSettingsValues[ReleasedTrailerStyleStr] = new PlanningGridTrailerStyle(Color.Transparent, true, null, null);
            defaultSettingsValues[NotReleasedTrailerStyleStr] = new PlanningGridTrailerStyle(Color.Red, null, null, null);
            defaultSettingsValues[BonusReleaseStyleStr] = new PlanningGridTrailerStyle(Color.Transparent, true, null, null);
        }

        private static bool ReadBoolValue(XmlDocument doc, string nodePath, string propertyName)
        {
            return true;
        }

        private static XmlNode FindNode(XmlDocument doc, string nodePath)
        {
            XmlNode curNode = doc;
            string[] nodePathArr = nodePath.Split('.');
            for (int i = 0; i < nodePathArr.Length; i++)
            {
                bool isChildFound = false;
                foreach (XmlNode node in curNode.ChildNodes)
                {
                    if (node.Name == nodePathArr[i])
                    {
                        curNode = node;
                        isChildFound = true;
                        break;
                    }
                }
                if (!isChildFound)
                    return null;
            }
            return curNode;
        }

        private static string FindValue(XmlDocument doc, string nodePath, string propertyName)
        {
            XmlNode curNode = doc;
            string[] nodePathArr = nodePath.Split('.');
            for (int i = 0; i < nodePathArr.Length; i++)
            {
                bool isChildFound = false;
                foreach (XmlNode node in curNode.ChildNodes)
                {
                    if (node.Name == nodePathArr[i])
                    {
                        curNode = node;
                        isChildFound = true;
                        break;
                    }
                }
                if (!isChildFound)
                    throw new Exception(Properties.Resources.Str_ResourceNotFound + nodePath);
            }
            return curNode.Attributes[propertyName].InnerXml;
        }

        /// <summary>
        /// Constructor of <see cref="MediaPlannerComponentSettings"/> that initializes all setting to default values.
        /// </summary>
        public MediaPlannerComponentSettings()
            : this(new Setting<int>(-1, MinNonRepeatIntervalStr),
                   new Setting<int>(-1, VoiceRepeatCheckStr),
                   new Setting<int>(-1, TrailerCountOverflowCheckStr),
                   new Setting<int>(-1, LengthOverflowCheckStr))
        {
        }

        /// <summary>
        /// Constructor of <see cref="MediaPlannerComponentSettings"/> from parameters of component.
        /// </summary>
        /// <param name="minNonRepeatableInterval">The minimum interval (in seconds) between the repetitions of one trailer.</param>
        /// <param name="voiceRepeatCheck"> The voice repeat flag.</param>
        /// <param name="trailerCountOverflowCheck">The plan realization overflow percentage.</param>
        /// <param name="lengthOverflowCheck">The flag of percentage calculation method.</param>
        public MediaPlannerComponentSettings(Setting<int> minNonRepeatableInterval, Setting<int> voiceRepeatCheck,
            Setting<int> trailerCountOverflowCheck, Setting<int> lengthOverflowCheck)
        {
            // The caller's setting objects are kept, but whatever Value they carried is replaced
            // by 0 and they are disabled. Only a database row found by Load gives these four
            // settings other values.
            this.minNonRepeatableInterval = minNonRepeatableInterval;
            this.minNonRepeatableInterval.Enabled = false;
            this.minNonRepeatableInterval.Value = 0;
            this.voiceRepeatCheck = voiceRepeatCheck;
            this.voiceRepeatCheck.Enabled = false;
            this.voiceRepeatCheck.Value = 0;
            this.trailerCountOverflowCheck = trailerCountOverflowCheck;
            this.trailerCountOverflowCheck.Enabled = false;
            this.trailerCountOverflowCheck.Value = 0;
            this.lengthOverflowCheck = lengthOverflowCheck;
            this.lengthOverflowCheck.Enabled = false;
            this.lengthOverflowCheck.Value = 0;
            // Each Setting built here gets id -1. Through LoadSetting, that is what lets the
            // static defaults apply when the database has no row.
            this.severalSpotsInBlockCheck = new Setting<bool>(-1, SeveralSpotsInBlockCheckStr);
            this.severalSpotsInBlockCheck.Enabled = true;
            this.severalSpotsInBlockCheck.Value = false;
            this.useStaticSpotsInBlockCheck = new Setting<bool>(-1, UseStaticSpotsInBlockCheckStr);
            this.useStaticSpotsInBlockCheck.Enabled = true;
            this.useStaticSpotsInBlockCheck.Value = false;
            this.activityCategoryCheck = new Setting<bool>(-1, ActivityCategoryCheckStr);
            this.activityCategoryCheck.Enabled = true;
            this.activityCategoryCheck.Value = false;
            this.currencyName = new Setting<string>(-1, CurrencyNameStr);
            this.currencyName.Enabled = true;
            // Starts empty. The culture's currency symbol arrives only through Load, when no
            // stored row replaces this setting.
            this.currencyName.Value = string.Empty;
            this.defaultPhonogramDuration = new Setting<int>(-1, DefaultPhonogramDurationStr);
            this.defaultPhonogramDuration.Enabled = true;
            this.defaultDirectInclusionDuration = new Setting<int>(-1, DefaultDirectInclusionDurationStr);
            this.defaultDirectInclusionDuration.Enabled = true;
            this.defaultInnerPhonogramDuration = new Setting<int>(-1, DefaultInnerPhonogramDurationStr);
            this.defaultInnerPhonogramDuration.Enabled = true;
            this.calculationMethodOfBlockState = new Setting<int>(-1, CalculationMethodOfBlockStateStr);
            this.calculationMethodOfBlockState.Enabled = true;
            this.lastClosedDay = new Setting<DateTime>(-1, LastClosedDayStr);
            this.lastClosedDay.Enabled = true;
            this.lastClosedDay.Value = DateTime.MinValue;
            this.simplifiedMediaPlanStateCheck = new Setting<bool>(-1, SimplifiedMediaPlanStateControlStr);
            this.simplifiedMediaPlanStateCheck.Enabled = true;
            // Unlike the other bool checks, this one starts true, so a settings object with no
            // stored row treats the simplified state control as on.
            this.simplifiedMediaPlanStateCheck.Value = true;
            
            // Thirteen color names go into one group. No Value is assigned here; Load fills each
            // member from the node, or from the defaults table when the node has no entry for it.
            this.colorSettings = new SettingGroup<Color>(this);
            string[] colorSettingNames =
                new string[] { FullCellColorStr, FullCellOutlineColorStr, EmptyCellColorStr, PartialCellColorStr, 
                DisabledCellColorStr, ConflictColorStr, ConflictVerticalSectionColorStr, ConflictVerticalSectionBackColorStr, CommaColorStr,
                ManagerVersionColorStr, TrafficManagerVersionColorStr, WeekendCellColorStr, ClosedDayColorStr };
            // SettingGroup.Add uses Dictionary.Add, so a name repeated in the array would throw
            // ArgumentException when the instance is constructed.
            foreach (string settingName in colorSettingNames)
            {
                Setting<Color> setting = new Setting<Color>(-1, settingName);
                setting.Enabled = true;
                this.colorSettings.Add(setting);
            }
            // Mouse-button settings are created with Enabled already true and no value. The
            // matching defaults come in only through SettingGroup's node Load.
            this.mouseSettings = new SettingGroup<ImmutableList<MouseButtonInfo>>(this);
            this.mouseSettings.Add(this.MakeButtonSetting(NewSelectionButtonStr));
            this.mouseSettings.Add(this.MakeButtonSetting(AddSelectionButtonStr));
            this.mouseSettings.Add(this.MakeButtonSetting(BeginDragDropButtonStr));
            // The click group is filled in the same way, through the static helper
            // MakeClickSetting.
            this.clickSettings = new SettingGroup<ImmutableList<MouseClickInfo>>(this);
            this.clickSettings.Add(MakeClickSetting(ContextMenuClickStr));
            this.clickSettings.Add(MakeClickSetting(AddTrailerClickStr));
            this.clickSettings.Add(MakeClickSetting(SetPhonogramReleasedClickStr));
            this.clickSettings.Add(MakeClickSetting(SetPhonogramNotReleasedClickStr));
            // Each trailer style setting is built, enabled and added in two statements per style.
            // The value comes later, from the node or the defaults table.
            this.trailerStyleSettings = new SettingGroup<PlanningGridTrailerStyle>(this);
            Setting<PlanningGridTrailerStyle> setting_DefaultTrailerStyle
                = new Setting<PlanningGridTrailerStyle>(-1, DefaultTrailerStyleStr);
            setting_DefaultTrailerStyle.Enabled = true; this.trailerStyleSettings.Add(setting_DefaultTrailerStyle);
            Setting<PlanningGridTrailerStyle> setting_ReleasedTrailerStyle
                = new Setting<PlanningGridTrailerStyle>(-1, ReleasedTrailerStyleStr);
            setting_ReleasedTrailerStyle.Enabled = true; this.trailerStyleSettings.Add(setting_ReleasedTrailerStyle);
            Setting<PlanningGridTrailerStyle> setting_NotReleasedTrailerStyle
                = new Setting<PlanningGridTrailerStyle>(-1, NotReleasedTrailerStyleStr);
            setting_NotReleasedTrailerStyle.Enabled = true; this.trailerStyleSettings.Add(setting_NotReleasedTrailerStyle);
            Setting<PlanningGridTrailerStyle> setting_BonusReleaseStyle
                = new Setting<PlanningGridTrailerStyle>(-1, BonusReleaseStyleStr);
            setting_BonusReleaseStyle.Enabled = true; this.trailerStyleSettings.Add(setting_BonusReleaseStyle);
            // No value is assigned, and the defaults table has no entry for this name, so only a
            // database row gives it a list.
            this.checkedAttributesConflictsSetting = new Setting<ImmutableList<int>>(-1, CheckedAttributesConflictsStr);
            this.checkedAttributesConflictsSetting.Enabled = true;
            this.closedDayPossibleConflicts = new Setting<ImmutableList<ConflictValue>>(-1, ClosedDayPossibleConflictsStr);
            this.closedDayPossibleConflicts.Enabled = true;
            // Starts with eight conflict kinds, each paired with false. This list survives Load
            // when the database has no row, because the defaults table has no entry for this name.
            List<ConflictValue> list = new List<ConflictValue>();
            list.Add(new ConflictValue(Conflicts.CrossedTrailer, false));
            list.Add(new ConflictValue(Conflicts.IncorrectOrder, false));
            list.Add(new ConflictValue(Conflicts.CutPhonogram, false));
            list.Add(new ConflictValue(Conflicts.IdenticalPhonogram, false));
            list.Add(new ConflictValue(Conflicts.BreakTime, false));
            list.Add(new ConflictValue(Conflicts.InnerOrderConflict, false));
            list.Add(new ConflictValue(Conflicts.StaticSpotInBlock, false));
            list.Add(new ConflictValue(Conflicts.OverplanVisualDiscr, false));
            this.closedDayPossibleConflicts.Value = new ImmutableList<ConflictValue>(list);
            // Every MediaPlanStatus value starts as true, so a fresh instance filters no status
            // out until the node says otherwise.
            this.mediaPlanStatuses = new Dictionary<MediaPlanStatus, bool>();
            this.defaultPeriodView = 7;
            foreach (MediaPlanStatus status in Enum.GetValues(typeof(MediaPlanStatus)))
                this.MediaPlanStatuses[status] = true;

            //log file
            this.logbookEnableCheck = new Setting<bool>(-1, LogbookEnableStr);
            this.logbookEnableCheck.Enabled = true;
            this.logbookEnableCheck.Value = true;
            this.logbookPath = new Setting<string>(-1, LogbookPathStr);
            this.logbookPath.Enabled = true;
            // AppDomain.BaseDirectory normally ends with a directory separator, so the format
            // yields a folder named MP_LOGS directly inside the application directory.
            this.logbookPath.Value = string.Format("{0}MP_LOGS", AppDomain.CurrentDomain.BaseDirectory);
            // Each construction touches the disk, and Load constructs one too, so this folder is
            // created even when the node later supplies another path. CreateDirectory throws if
            // the location cannot be written.
            if (!Directory.Exists(logbookPath.Value))
                Directory.CreateDirectory(logbookPath.Value);
            this.logbookActions = new Setting<ImmutableList<LogbookAction>>(-1, LogbookActionsStr);
            this.logbookActions.Enabled = true;

            // Every Actions value is registered as true here. Load, by contrast, appends actions
            // missing from a stored list as false.
            List<LogbookAction> listLogbookActions = new List<LogbookAction>();
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
                listLogbookActions.Add(new LogbookAction(action, true));

            this.logbookActions.Value = new ImmutableList<LogbookAction>(listLogbookActions);

            // The shortcut group holds a single setting named ShortCuts. It carries the whole list
            // of MpShortcut entries rather than one setting per shortcut.
            this.shortCuts = new SettingGroup<ImmutableList<MpShortcut>>(this);
            Setting<ImmutableList<MpShortcut>> setting_ShortCuts = new Setting<ImmutableList<MpShortcut>>(-1, ShortCutsStr);
            setting_ShortCuts.Enabled = true;
            List<MpShortcut> listShortCuts = new List<MpShortcut>();
            // One default MpShortcut is created per ShortCutType value, in the enum's order.
            foreach (ShortCutType shortCutType in Enum.GetValues(typeof(ShortCutType)))
                listShortCuts.Add(new MpShortcut(shortCutType));
            setting_ShortCuts.Value = new ImmutableList<MpShortcut>(listShortCuts);
            shortCuts.Add(setting_ShortCuts);

            this.alphaIdentifierCheck = new Setting<bool>(-1, AlphaIdentifierStr);
            this.alphaIdentifierCheck.Enabled = true;
            this.alphaIdentifierCheck.Value = true;
            // Left without a value. Load replaces a null value with an empty list, so readers
            // after Load never see null.
            this.staticSpotsInBlock = new Setting<ImmutableList<StaticBlock>>(-1, StaticSpotsInBlockStr);
            this.staticSpotsInBlock.Enabled = true;
        }
        /// <summary>
        /// Makes setting for button.
        /// </summary>
        /// <param name="name">Sets setting name.</param>
        /// <returns>Returns setting for button.</returns>
        private Setting<ImmutableList<MouseButtonInfo>> MakeButtonSetting(string name)
        {
            // Same shape as MakeClickSetting: id -1, enabled, and no value, so LoadSetting or a
            // group Load can still apply a default.
            return new Setting<ImmutableList<MouseButtonInfo>>(-1, name) { Enabled = true };
        }
        /// <summary>
        /// Makes list of buttons.
        /// </summary>
        /// <param name="buttons">List of buttons.</param>
        /// <returns>Returns list of buttons.</returns>
        private static ImmutableList<MouseButtonInfo> MakeButtonsList(params MouseButtonInfo[] buttons)
        {
            // The params array becomes the list as given. For example, one MouseButtonInfo
            // argument yields a one-element list.
            return new ImmutableList<MouseButtonInfo>(buttons);
        }
        /// <summary>
        /// Makes setting for click.
        /// </summary>
        /// <param name="name">Sets setting name.</param>
        /// <returns>Returns setting for click</returns>
        private static Setting<ImmutableList<MouseClickInfo>> MakeClickSetting(string name)
        {
            return new Setting<ImmutableList<MouseClickInfo>>(-1, name) { Enabled = true };
        }
        /// <summary>
        /// Makes list of clicks.
        /// </summary>
        /// <param name="buttons">List of clicks.</param>
        /// <returns>Returns list of clicks.</returns>
        private static ImmutableList<MouseClickInfo> MakeClicksList(params MouseClickInfo[] buttons)
        {
            // Used only by the static constructor, to turn one or more click descriptions into a
            // default list.
            return new ImmutableList<MouseClickInfo>(buttons);
        }

        /// <summary>
        /// Raised only through OnChange, which is wired up in LoadSetting. An instance built with a
        /// constructor alone, or a grouped setting, never raises it.
        /// </summary>
        public event EventHandler Changed;
        /// <summary>
        /// Reads and writes the Value of whichever Setting object the field holds. After Load, that
        /// may be the object returned by the database, and it is the one Save writes.
        /// </summary>
        public bool ActivityCategoryCheck
        {
            get
            {
                return this.activityCategoryCheck.Value;
            }
            set
            {
                activityCategoryCheck.Value = value;
            }
        }
        public bool SeveralSpotsInBlockCheck
        {
            get
            {
                return this.severalSpotsInBlockCheck.Value;
            }
            set
            {
                severalSpotsInBlockCheck.Value = value;
            }
        }
        public bool UseStaticSpotsInBlockCheck
        {
            get
            {
                return this.useStaticSpotsInBlockCheck.Value;
            }
            set
            {
                useStaticSpotsInBlockCheck.Value = value;
            }
        }
        /// <summary>
        /// Currency name.
        /// </summary>
        public string CurrencyName
        {
            get
            {
                return currencyName.Value;
            }
            set
            {
                currencyName.Value = value;
            }
        }
        /// <summary>
        /// Last closed day.
        /// </summary>
        public DateTime LastClosedDay
        {
            get
            {
                return lastClosedDay.Value;
            }
            set
            {
                lastClosedDay.Value = value;
            }
        }
        /// <summary>
        /// Exposes the Setting object itself rather than its value, so callers can change Enabled
        /// and Value. Save passes this same object to the database.
        /// </summary>
        public Setting<int> LengthOverflowCheck
        {
            get { return this.lengthOverflowCheck; }
        }
        public Setting<int> MinNonRepeatableInterval
        {
            get { return this.minNonRepeatableInterval; }
        }
        public Setting<int> TrailerCountOverflowCheck
        {
            get { return this.trailerCountOverflowCheck; }
        }
        public bool SimplifiedMediaPlanStateCheck
        {
            get
            {
                return this.simplifiedMediaPlanStateCheck.Value;
            }
            set
            {
                simplifiedMediaPlanStateCheck.Value = value;
            }
        }
        public Setting<int> VoiceRepeatCheck
        {
            get { return this.voiceRepeatCheck; }
        }
        /// <summary>
        /// Database-backed, unlike LogbookPath below. It starts true.
        /// </summary>
        public bool LogbookEnableCheck
        {
            get
            {
                return this.logbookEnableCheck.Value;
            }
            set
            {
                this.logbookEnableCheck.Value = value;
            }
        }
        /// <summary>
        /// The setter only stores the text. The directory is created only in the constructor, for
        /// its own default path, and never for a value set here.
        /// </summary>
        public string LogbookPath
        {
            get
            {
                return this.logbookPath.Value;
            }
            set
            {
                this.logbookPath.Value = value;
            }
        }
        public int DefaultPhonogramDuration
        {
            get
            {
                return this.defaultPhonogramDuration.Value;
            }
            set
            {
                this.defaultPhonogramDuration.Value = value;
            }
        }
        public int DefaultDirectInclusionDuration
        {
            get
            {
                return this.defaultDirectInclusionDuration.Value;
            }
            set
            {
                this.defaultDirectInclusionDuration.Value = value;
            }
        }
        public int DefaultInnerPhonogramDuration
        {
            get
            {
                return this.defaultInnerPhonogramDuration.Value;
            }
            set
            {
                this.defaultInnerPhonogramDuration.Value = value;
            }
        }
        /// <summary>
        /// The setter accepts any int; nothing here checks it against the two CalculationMethod_
        /// constants.
        /// </summary>
        public int CalculationMethodOfBlockState
        {
            get
            {
                return calculationMethodOfBlockState.Value;
            }
            set
            {
                this.calculationMethodOfBlockState.Value = value;
            }
        }
        public bool AlphaIdentifierCheck
        {
            get
            {
                return alphaIdentifierCheck.Value;
            }
            set
            {
                alphaIdentifierCheck.Value = value;
            }
        }
        /// <summary>
        /// Each color property goes through the group indexer, which throws KeyNotFoundException
        /// for a name not added in the constructor. All thirteen names used here are added there.
        /// </summary>
        public Color FullCellColor
        {
            get { return this.colorSettings[FullCellColorStr].Value; }
            set { this.colorSettings[FullCellColorStr].Value = value; }
        }
        public Color FullCellOutlineColor
        {
            get { return this.colorSettings[FullCellOutlineColorStr].Value; }
            set { this.colorSettings[FullCellOutlineColorStr].Value = value; }
        }
        public Color EmptyCellColor
        {
            get { return this.colorSettings[EmptyCellColorStr].Value; }
            set { this.colorSettings[EmptyCellColorStr].Value = value; }
        }
        public Color PartialCellColor
        {
            get { return this.colorSettings[PartialCellColorStr].Value; }
            set { this.colorSettings[PartialCellColorStr].Value = value; }
        }
        public Color DisabledCellColor
        {
            get { return this.colorSettings[DisabledCellColorStr].Value; }
            set { this.colorSettings[DisabledCellColorStr].Value = value; }
        }
        public Color ConflictColor
        {
            get { return this.colorSettings[ConflictColorStr].Value; }
            set { this.colorSettings[ConflictColorStr].Value = value; }
        }
        public Color ConflictVerticalSectionColor
        {
            get { return this.colorSettings[ConflictVerticalSectionColorStr].Value; }
            set { this.colorSettings[ConflictVerticalSectionColorStr].Value = value; }
        }
        public Color ConflictVerticalSectionBackColor
        {
            get { return this.colorSettings[ConflictVerticalSectionBackColorStr].Value; }
            set { this.colorSettings[ConflictVerticalSectionBackColorStr].Value = value; }
        }
        public Color CommaColor
        {
            get { return this.colorSettings[CommaColorStr].Value; }
            set { this.colorSettings[CommaColorStr].Value = value; }
        }
        public Color ManagerVersionColor
        {
            get { return this.colorSettings[ManagerVersionColorStr].Value; }
            set { this.colorSettings[ManagerVersionColorStr].Value = value; }
        }
        public Color TrafficManagerVersionColor
        {
            get { return this.colorSettings[TrafficManagerVersionColorStr].Value; }
            set { this.colorSettings[TrafficManagerVersionColorStr].Value = value; }
        }
        public Color WeekendCellColor
        {
            get { return this.colorSettings[WeekendCellColorStr].Value; }
            set { this.colorSettings[WeekendCellColorStr].Value = value; }
        }
        public Color ClosedDayCellColor
        {
            get { return this.colorSettings[ClosedDayColorStr].Value; }
            set { this.colorSettings[ClosedDayColorStr].Value = value; }
        }
        /// <summary>
        /// The Default* properties read the static table, not the current setting. Unboxing with
        /// (Color) needs the stored object to be exactly a Color, which each entry under these keys
        /// is.
        /// </summary>
        public Color DefaultFullCellColor
        {
            get { return (Color)defaultSettingsValues[FullCellColorStr] ; }
        }
        public Color DefaultFullCellOutlineColor
        {
            get { return (Color)defaultSettingsValues[FullCellOutlineColorStr]; }
        }
        public Color DefaultPartialCellColor
        {
            get { return (Color)defaultSettingsValues[PartialCellColorStr]; }
        }
        public Color DefaultEmptyCellColor
        {
            get { return (Color)defaultSettingsValues[EmptyCellColorStr]; }
        }
        public Color DefaultDisabledCellColor
        {
            get { return (Color)defaultSettingsValues[DisabledCellColorStr]; }
        }
        public Color DefaultConflictColor
        {
            get { return (Color)defaultSettingsValues[ConflictColorStr]; }
        }
        public Color DefaultConflictVerticalSelectionColor
        {
            get { return (Color)defaultSettingsValues[ConflictVerticalSectionColorStr]; }
        }
        public Color DefaultConflictVerticalSelectionBackColor
        {
            get { return (Color)defaultSettingsValues[ConflictVerticalSectionBackColorStr]; }
        }
        public Color DefaultCommaColor
        {
            get { return (Color)defaultSettingsValues[CommaColorStr]; }
        }
        public Color DefaultManagerVersionColor
        {
            get { return (Color)defaultSettingsValues[ManagerVersionColorStr]; }
        }
        public Color DefaultTrafficManagerVersionColor
        {
            get { return (Color)defaultSettingsValues[TrafficManagerVersionColorStr]; }
        }
        public Color DefaultWeekendCellColor
        {
            get { return (Color)defaultSettingsValues[WeekendCellColorStr]; }
        }
        public Color DefaultClosedDayCellColor
        {
            get { return (Color)defaultSettingsValues[ClosedDayColorStr]; }
        }
        /// <summary>
        /// Trailer default style.
        /// </summary>
        public PlanningGridTrailerStyle DefaultTrailerStyle
        {
            // Both accessors go to the group entry added in the constructor. The setter replaces
            // its Value, which the group's Save later serializes.
            get { return trailerStyleSettings[DefaultTrailerStyleStr].Value; }
            set { trailerStyleSettings[DefaultTrailerStyleStr].Value = value; }
        }
        /// <summary>
        /// Phonogram released default style.
        /// </summary>
        public PlanningGridTrailerStyle ReleasedTrailerStyle
        {
            get { return trailerStyleSettings[ReleasedTrailerStyleStr].Value; }
            set { trailerStyleSettings[ReleasedTrailerStyleStr].Value = value; }
        }
        /// <summary>
        /// Returns the shared static instance from the defaults table, so every settings object
        /// gets the same PlanningGridTrailerStyle reference.
        /// </summary>
        public PlanningGridTrailerStyle DefaultReleasedTrailerStyle
        {
            get { return (PlanningGridTrailerStyle)defaultSettingsValues[ReleasedTrailerStyleStr]; }
        }
        /// <summary>
        /// Phonogram not released default style.
        /// </summary>
        public PlanningGridTrailerStyle NotReleasedTrailerStyle
        {
            get { return trailerStyleSettings[NotReleasedTrailerStyleStr].Value; }
            set { trailerStyleSettings[NotReleasedTrailerStyleStr].Value = value; }
        }
        public PlanningGridTrailerStyle DefaultNotReleasedTrailerStyle
        {
            get { return (PlanningGridTrailerStyle) defaultSettingsValues[NotReleasedTrailerStyleStr]; }
        }
        /// <summary>
        /// Bonus trailer default style.
        /// </summary>
        public PlanningGridTrailerStyle BonusReleaseStyle
        {
            get { return trailerStyleSettings[BonusReleaseStyleStr].Value; }
            set { trailerStyleSettings[BonusReleaseStyleStr].Value = value; }
        }
        public PlanningGridTrailerStyle DefaultBonusReleaseStyle
        {
            get { return (PlanningGridTrailerStyle) defaultSettingsValues[BonusReleaseStyleStr]; }
        }
        /// <summary>
        /// Mouse buttons for additional selections.
        /// </summary>
        public ImmutableList<MouseButtonInfo> AddSelectionButtons
        {
            get
            {
                // The mouse-button lists have no Default* counterparts here. Their defaults reach
                // the settings only through the group's node Load.
                return mouseSettings[AddSelectionButtonStr].Value;
            }
            set
            {
                mouseSettings[AddSelectionButtonStr].Value = value;
            }
        }
        /// <summary>
        /// Mouse buttons for new selections.
        /// </summary>
        public ImmutableList<MouseButtonInfo> NewSelectionButtons
        {
            get
            {
                return mouseSettings[NewSelectionButtonStr].Value;
            }
            set
            {
                mouseSettings[NewSelectionButtonStr].Value = value;
            }
        }
        /// <summary>
        /// Mouse buttons for starting drag and drop.
        /// </summary>
        public ImmutableList<MouseButtonInfo> BeginDragDropButtons
        {
            get
            {
                return mouseSettings[BeginDragDropButtonStr].Value;
            }
            set
            {
                mouseSettings[BeginDragDropButtonStr].Value = value;
            }
        }
        /// <summary>
        /// Context menu mouse clicks.
        /// </summary>
        public ImmutableList<MouseClickInfo> ContextMenuButtons
        {
            get
            {
                return this.clickSettings[ContextMenuClickStr].Value;
            }
            set
            {
                this.clickSettings[ContextMenuClickStr].Value = value;
            }
        }
        /// <summary>
        /// Mouse clicks for adding trailers.
        /// </summary>
        public ImmutableList<MouseClickInfo> AddTrailerButtons
        {
            get
            {
                return this.clickSettings[AddTrailerClickStr].Value;
            }
            set
            {
                this.clickSettings[AddTrailerClickStr].Value = value;
            }
        }
        /// <summary>
        /// Mouse clicks for setting 'released' status of phonogram.
        /// </summary>
        public ImmutableList<MouseClickInfo> SetPhonogramReleasedClick
        {
            get
            {
                return this.clickSettings[SetPhonogramReleasedClickStr].Value;
            }
            set
            {
                this.clickSettings[SetPhonogramReleasedClickStr].Value = value;
            }
        }
        /// <summary>
        /// Returns the shared default list stored in the static table under the same key the group
        /// uses.
        /// </summary>
        public ImmutableList<MouseClickInfo> DefaultSetPhonogramReleasedClick
        {
            get { return (ImmutableList<MouseClickInfo>) defaultSettingsValues[SetPhonogramReleasedClickStr]; }
        }
        /// <summary>
        /// Mouse clicks for setting 'not released' status of phonogram.
        /// </summary>
        public ImmutableList<MouseClickInfo> SetPhonogramNotReleasedClick
        {
            get
            {
                return this.clickSettings[SetPhonogramNotReleasedClickStr].Value;
            }
            set
            {
                this.clickSettings[SetPhonogramNotReleasedClickStr].Value = value;
            }
        }
        public ImmutableList<MouseClickInfo> DefaultSetPhonogramNotReleasedClick
        {
            get { return (ImmutableList<MouseClickInfo>)defaultSettingsValues[SetPhonogramNotReleasedClickStr]; }
        }
        /// <summary>
        /// Collection of attributes network trailer, which check for conflicts.
        /// </summary>
        public ImmutableList<int> CheckedAttributesConflicts
        {
            // May be null after Load if the database has no row, since neither the constructor nor
            // the defaults table gives it a value.
            get { return this.checkedAttributesConflictsSetting.Value; }
            set { this.checkedAttributesConflictsSetting.Value = value; }
        }
        /// <summary>
        /// Conflicts for closed day.
        /// </summary>
        public ImmutableList<ConflictValue> ClosedDayPossibleConflicts
        {
            get { return this.closedDayPossibleConflicts.Value; }
            set
            {
                // Writing null is ignored and leaves the previous list in place, so this property
                // keeps whatever value it already had.
                if (value == null)
                    return;
                this.closedDayPossibleConflicts.Value = value;
            }
        }
        /// <summary>
        /// Action register.
        /// </summary>
        public ImmutableList<LogbookAction> LogbookActions
        {
            get { return logbookActions.Value; }
            set
            {
                // The same null guard as above: a null assignment keeps the current action list.
                if (value == null)
                    return;
                logbookActions.Value = value;
            }
        }
        /// <summary>
        /// List of static blocks.
        /// </summary>
        public ImmutableList<StaticBlock> StaticSpotsInBlock
        {
            get { return staticSpotsInBlock.Value; }
            set
            {
                // With this guard, the empty list that Load supplies cannot be replaced by null
                // through the property.
                if (value == null)
                    return;
                staticSpotsInBlock.Value = value;
            }
        }
        /// <summary>
        /// List of shortcuts.
        /// </summary>
        public ImmutableList<MpShortcut> ShortCuts
        {
            // Reads the single ShortCuts entry of the shortcut group. A null assignment is
            // ignored, as in the list properties above.
            get { return shortCuts[ShortCutsStr].Value; }
            set
            {
                if (value == null)
                    return;
                shortCuts[ShortCutsStr].Value = value; }
        }

        /// <summary>
        /// Loads <see cref="MediaPlannerComponentSettings"/> from database and settings node.
        /// </summary>
        /// <param name="dbAccessor">Database Accessor.</param>
        /// <param name="settingsNode">Settings node.</param>
        /// <returns><see cref="MediaPlannerComponentSettings"/>.</returns>
        public static MediaPlannerComponentSettings Load( MediaPlanDBAccessor dbAccessor, IDSSettingsNode settingsNode)
        {
            // Starting from the parameterless constructor means every setting the stores lack
            // keeps its constructor value. It also means the default log folder is created on each
            // Load.
            MediaPlannerComponentSettings result = new MediaPlannerComponentSettings();
            // Each call may swap the field for the object the database returns, which is why the
            // field is passed by ref.
            result.LoadSetting<int>(ref result.minNonRepeatableInterval, dbAccessor);
            result.LoadSetting<int>(ref result.voiceRepeatCheck, dbAccessor);
            result.LoadSetting<int>(ref result.trailerCountOverflowCheck, dbAccessor);
            result.LoadSetting<int>(ref result.lengthOverflowCheck, dbAccessor);
            result.LoadSetting<int>(ref result.lengthOverflowCheck, dbAccessor);
            result.LoadSetting<string>(ref result.currencyName, dbAccessor);
            result.LoadSetting<bool>(ref result.severalSpotsInBlockCheck, dbAccessor);
            result.LoadSetting<bool>(ref result.useStaticSpotsInBlockCheck, dbAccessor);
            result.LoadSetting<bool>(ref result.activityCategoryCheck, dbAccessor);
            result.LoadSetting<bool>(ref result.simplifiedMediaPlanStateCheck, dbAccessor);
            result.LoadSetting<DateTime>(ref result.lastClosedDay, dbAccessor);
            result.LoadSetting<int>(ref result.defaultPhonogramDuration, dbAccessor);
            result.LoadSetting<int>(ref result.defaultDirectInclusionDuration, dbAccessor);
            result.LoadSetting<int>(ref result.defaultInnerPhonogramDuration, dbAccessor);
            result.LoadSetting<int>(ref result.calculationMethodOfBlockState, dbAccessor);

            // The list settings have no entries in the defaults table. When no row exists, they
            // keep the constructor state: eight false conflicts, all actions true, and no value
            // for the other two.
            result.LoadSetting<ImmutableList<int>>(ref result.checkedAttributesConflictsSetting, dbAccessor);
            result.LoadSetting<ImmutableList<ConflictValue>>(ref result.closedDayPossibleConflicts, dbAccessor);
            result.LoadSetting<bool>(ref result.logbookEnableCheck, dbAccessor);
            result.LoadSetting< ImmutableList<LogbookAction>>(ref result.logbookActions, dbAccessor);
            result.LoadSetting<ImmutableList<StaticBlock>>(ref result.staticSpotsInBlock, dbAccessor);

            // Node-only values and all grouped settings are read only when a node is given.
            // Without one, the groups keep the constructor's state, with no value assigned.
            if (settingsNode != null)
            {
                // Keys join the path parts with backslashes. For example, the logbook path is read
                // from "MediaPlanLocalSettings\LogbookPath".
                object val = settingsNode.GetValue(string.Format(@"{0}\{1}", SettingsPath, LogbookPathStr));
                if (val != null)
                    result.logbookPath.Value = Convert.ToString(val);
                val = settingsNode.GetValue(string.Format(@"{0}\{1}", SettingsPath, MediaPlanDefaultPeriodViewStr));
                if (val != null)
                    result.defaultPeriodView = Convert.ToInt32(val);
                val = settingsNode.GetValue(string.Format(@"{0}\{1}", SettingsPath, AlphaIdentifierStr));
                // Goes through the public property, so it lands in alphaIdentifierCheck.Value.
                // Convert.ToBoolean maps a numeric value to true when it is non-zero and accepts
                // the strings "True" and "False".
                if (val != null)
                    result.AlphaIdentifierCheck = Convert.ToBoolean(val);

                // Each status is read from "MediaPlanLocalSettings\Status\<status name>". A status
                // with no stored entry keeps the true set by the constructor.
                foreach (MediaPlanStatus status in Enum.GetValues(typeof(MediaPlanStatus)))
                {
                    val = settingsNode.GetValue(string.Format(@"{0}\{1}\{2}", SettingsPath, "Status", status.ToString()));
                    if (val != null)
                        result.MediaPlanStatuses[status] = Convert.ToBoolean(val);
                }


                // Each group reads its members from the node, or falls back to the defaults table,
                // member by member.
                result.colorSettings.Load(settingsNode);
                result.mouseSettings.Load(settingsNode);
                result.clickSettings.Load(settingsNode);
                result.trailerStyleSettings.Load(settingsNode);
                result.shortCuts.Load(settingsNode);
                // Merges the stored shortcut list with the ShortCutType enum. Any type with no
                // matching entry gets a fresh MpShortcut appended. For example, if the stored
                // entries cover types A and B and the enum has A, B and C, the result is A, B and
                // a new C. ShortcutByType of a probe shortcut acts as the Find predicate.
                List<MpShortcut> listShortCuts = new List<MpShortcut>(result.shortCuts[ShortCutsStr].Value.ToArray());
                foreach (ShortCutType shortCutType in Enum.GetValues(typeof(ShortCutType)))
                {
                    if (listShortCuts.Find(new MpShortcut(shortCutType).ShortcutByType) == null)
                        listShortCuts.Add(new MpShortcut(shortCutType));
                }
                // The merged list is wrapped in a new ImmutableList and written back to the group.
                // Save therefore stores the completed list.
                result.shortCuts[ShortCutsStr].Value = new ImmutableList<MpShortcut>(listShortCuts);
            }
            // Runs whether or not a node was given. Any Actions value not in the loaded list is
            // appended as false. For example, a stored list covering two of three actions gains
            // the third as disabled, while a fresh constructor list would have it enabled.
            List<LogbookAction> listLogbookActions = new List<LogbookAction>(result.logbookActions.Value.ToArray());
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
            {
                if (listLogbookActions.Exists(compareAction => compareAction.Action == action) == false)
                    listLogbookActions.Add(new LogbookAction(action, false));
            }
            result.logbookActions.Value = new ImmutableList<LogbookAction>(listLogbookActions);
            // Ensures StaticSpotsInBlock returns an empty list rather than null when the database
            // holds no row for it.
            if (result.staticSpotsInBlock.Value == null)
                result.staticSpotsInBlock.Value = new ImmutableList<StaticBlock>(new List<StaticBlock>());
            return result;
        }

        /// <summary>
        /// Saves component settings in database and settings node.
        /// </summary>
        /// <param name="dbAccessor">Database Accessor.</param>
        /// <param name="settingsNode">Settings node.</param> 
        public void Save(MediaPlanDBAccessor dbAccessor, IDSSettingsNode settingsNode)
        {
            // The database part repeats the set of settings Load reads from the database. The
            // path, alpha flag, period view, status flags and groups go only to the node.
            dbAccessor.UpdateSetting<int>(this.MinNonRepeatableInterval);
            dbAccessor.UpdateSetting<int>(this.VoiceRepeatCheck);
            dbAccessor.UpdateSetting<int>(this.TrailerCountOverflowCheck);
            dbAccessor.UpdateSetting<int>(this.LengthOverflowCheck);
            dbAccessor.UpdateSetting<string>(this.currencyName);
            dbAccessor.UpdateSetting<bool>(this.severalSpotsInBlockCheck);
            dbAccessor.UpdateSetting<bool>(this.useStaticSpotsInBlockCheck);
            dbAccessor.UpdateSetting<bool>(this.activityCategoryCheck);
            dbAccessor.UpdateSetting<bool>(this.simplifiedMediaPlanStateCheck);
            dbAccessor.UpdateSetting<DateTime>(this.lastClosedDay);
            dbAccessor.UpdateSetting<int>(this.defaultPhonogramDuration);
            dbAccessor.UpdateSetting<int>(this.defaultDirectInclusionDuration);
            dbAccessor.UpdateSetting<int>(this.defaultInnerPhonogramDuration);
            dbAccessor.UpdateSetting<int>(this.calculationMethodOfBlockState);
            dbAccessor.UpdateSetting<ImmutableList<int>>(this.checkedAttributesConflictsSetting);
            dbAccessor.UpdateSetting<ImmutableList<ConflictValue>>(this.closedDayPossibleConflicts);
            dbAccessor.UpdateSetting<bool>(this.logbookEnableCheck);
            dbAccessor.UpdateSetting<ImmutableList<LogbookAction>>(this.logbookActions);
            dbAccessor.UpdateSetting<ImmutableList<StaticBlock>>(this.staticSpotsInBlock);
            // With no node, the database values are still written; only the node-only values and
            // the groups are skipped.
            if (settingsNode == null)
                return;
            settingsNode.SetValue(string.Format(@"{0}\{1}", SettingsPath, MediaPlanDefaultPeriodViewStr), this.defaultPeriodView);
            settingsNode.SetValue(string.Format(@"{0}\{1}", SettingsPath, LogbookPathStr), logbookPath.Value);
            // The alpha flag is written as its bool value, while the status flags below are
            // converted to int first.
            settingsNode.SetValue(string.Format(@"{0}\{1}", SettingsPath, AlphaIdentifierStr), this.alphaIdentifierCheck.Value);
            foreach (MediaPlanStatus status in Enum.GetValues(typeof(MediaPlanStatus)))
                settingsNode.SetValue(string.Format(@"{0}\{1}\{2}", SettingsPath, "Status", status.ToString()), Convert.ToInt32(this.MediaPlanStatuses[status]));


            // Each group serializes its members to base64 under the same keys its Load reads.
            this.colorSettings.Save(settingsNode);
            this.mouseSettings.Save(settingsNode);
            this.clickSettings.Save(settingsNode);
            this.trailerStyleSettings.Save(settingsNode);
            this.shortCuts.Save(settingsNode);
        }

        /// <summary>
        /// Loads setting value.
        /// </summary>
        /// <typeparam name="T">Type of setting.</typeparam>
        /// <param name="setting">Specifies setting.</param>
        /// <param name="dbAccessor">Database Accessor.</param>
        private void LoadSetting<T>(ref Setting<T> setting, MediaPlanDBAccessor dbAccessor)
        {
            // The database is looked up by the setting's name. A null result leaves the caller's
            // object in place, and any other result replaces it through ref.
            Setting<T> loadedSetting = dbAccessor.GetSetting<T>(setting.Name);
            if (loadedSetting != null)
                setting = loadedSetting;
            object defaultValue;
            // Defaults apply only while the kept setting still has id -1. For example, with no
            // currency row the constructor's setting remains and gets the culture symbol;
            // lastClosedDay has no table entry and keeps DateTime.MinValue.
            if (setting.Id == -1 && defaultSettingsValues.TryGetValue(setting.Name, out defaultValue))
                setting.Value = (T) defaultValue;
            // The handler is attached after the swap, so it watches the object actually held in
            // the field. It turns any change into this instance's Changed event with
            // EventArgs.Empty.
            setting.Changed += new EventHandler(delegate { OnChange(EventArgs.Empty); });
        }
        /// <summary>
        /// Raising the OnChange event.
        /// </summary>
        /// <param name="e">Event data source.</param>
        private void OnChange(EventArgs e)
        {
            // Does nothing when no handler is subscribed; otherwise it passes this settings object
            // as the sender.
            if (Changed != null)
                Changed(this, e);
        }
        /// <summary>
        /// Group of settings of a particular type.
        /// </summary>
        /// <typeparam name="T">The type of setting.</typeparam>
        private class SettingGroup<T>
        {
            /// <summary>
            /// Container for setting.
            /// </summary>
            private readonly Dictionary<string, Setting<T>> settings; 
            /// <summary>
            /// Owner object MediaPlannerComponentSettings.
            /// </summary>
            private readonly MediaPlannerComponentSettings owner;
            /// <summary>
            /// Constructor of a class of group of similar objects.
            /// </summary>
            /// <param name="owner">The owner of the group.</param>
            public SettingGroup(MediaPlannerComponentSettings owner)
            {
                // Keys are setting names. They are used for the indexer lookups and to build each
                // member's node path.
                this.settings = new Dictionary<string, Setting<T>>();
                // The owner gives the group access to the outer class's LoadSetting.
                this.owner = owner;
            }
            /// <summary>
            /// Adds an object to the group.
            /// </summary>
            /// <param name="setting">The object added to the group.</param>
            public void Add(Setting<T> setting)
            {
                // Dictionary.Add throws ArgumentException if a setting with the same name is
                // already in the group.
                settings.Add(setting.Name, setting);
            }
            /// <summary>
            /// An indexer to settings of group by name.
            /// </summary>
            /// <param name="settingName">The name setting of group.</param>
            /// <returns>Returns setting by name.</returns>
            public Setting<T> this[string settingName]
            {
                get
                {
                    // Throws KeyNotFoundException for a name that was never added; no default or
                    // null is returned.
                    return settings[settingName];
                }
            }
            /// <summary>
            /// Loading of the group of settings from database to component settings.
            /// </summary>
            /// <param name="dbAccessor">Database Accessor.</param>
            public void Load(MediaPlanDBAccessor dbAccessor)
            {
                List<string> settingNames = new List<string>(settings.Keys);
                foreach (string name in settingNames)
                {
                    Setting<T> setting = settings[name];
                    owner.LoadSetting<T>(ref setting, dbAccessor);
                    settings[name] = setting;
                }
            }
            /// <summary>
            /// Loading of the group of settings from setting node to component settings.
            /// </summary>
            /// <param name="settingsNode">Settings node</param>
            public void Load(IDSSettingsNode settingsNode)
            {
                // Works over a copy of the keys. Deserialize receives the local variable by ref
                // but only sets its Value, so the object stored in the dictionary is the one
                // changed.
                List<string> settingNames = new List<string>(settings.Keys);
                foreach (string name in settingNames)
                {
                    Setting<T> setting = settings[name];
                    // For example, the full cell color is read from
                    // "MediaPlanLocalSettings\fullCellColor".
                    object serializeValue = settingsNode.GetValue(string.Format(@"{0}\{1}", MediaPlannerComponentSettings.SettingsPath, setting.Name));
                    if (serializeValue != null)
                    {
                        // A member is forced to enabled only when the node holds a value for it;
                        // otherwise Enabled stays as the constructor left it.
                        setting.Enabled = true;
                        Deserialize(ref setting, serializeValue);
                    }
                    else
                    {
                        object val;
                        // When the node has nothing for this member, the default is used if one
                        // exists. Members without a table entry, such as ShortCuts, keep their
                        // constructor value.
                        if (MediaPlannerComponentSettings.defaultSettingsValues.TryGetValue(setting.Name, out val))
                            setting.Value = (T)val;
                    }
                    
                }
            }
            /// <summary>
            /// Deserialization of setting.
            /// </summary>
            /// <param name="setting">The setting.</param>
            /// <param name="serializeValue">Setting property value.</param>
            private void Deserialize(ref Setting<T> setting, object serializeValue)
            {
                // Stays null when the conversion fails, which sends the member to the default
                // branch below.
                byte[] bytes = null;
                try 
                {
                    string base64 = Convert.ToString(serializeValue);
                    // Text that is not valid base64 makes FromBase64String throw. The empty catch
                    // swallows that, so bad text is treated like a missing value.
                    bytes = Convert.FromBase64String(base64);
                }
                catch
                { 
                }
                // An empty string decodes to a zero-length array and is handled the same way as
                // text that could not be decoded.
                if (bytes == null || bytes.Length == 0)
                {
                    object val;
                    if (MediaPlannerComponentSettings.defaultSettingsValues.TryGetValue(setting.Name, out val))
                        setting.Value = (T)val;
                    return;
                }
                // The stream wraps the decoded bytes and is disposed when the block ends, whether
                // or not deserialization succeeds.
                using (MemoryStream str = new MemoryStream(bytes))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    try
                    {
                        // The cast requires the stored object to be exactly of type T. A stored
                        // object of another type throws InvalidCastException, which the handler
                        // below catches.
                        setting.Value = (T)bf.Deserialize(str);
                    }
                    catch (Exception exc) when (exc is SerializationException || exc is InvalidCastException)
                    {
                        // A corrupt value, or one of another type, leaves the default as an empty one does.
                        object val;
                        // In the catch branch the default is applied only when the table has one.
                        // Otherwise the member keeps its earlier value.
                        if (MediaPlannerComponentSettings.defaultSettingsValues.TryGetValue(setting.Name, out val))
                            setting.Value = (T)val;
                    }

                }
            }
            /// <summary>
            /// Saves the group of settings to the database.
            /// </summary>
            /// <param name="dbAccessor">Database Accessor.</param>
            public void Save(MediaPlanDBAccessor dbAccessor)
            {
                foreach (Setting<T> setting in settings.Values)
                {
                    dbAccessor.UpdateSetting<T>(setting);
                }
            }
            /// <summary>
            /// Saves the group of settings to the setting node.
            /// </summary>
            /// <param name="settingsNode">Settings node</param>
            public void Save(IDSSettingsNode settingsNode)
            {
                // Each member is written independently. A serialization exception for one member
                // stops the loop, so later members are not written.
                foreach (Setting<T> setting in settings.Values)
                {
                    MemoryStream ms = new MemoryStream();
                    try
                    {
                        BinaryFormatter bs = new BinaryFormatter();
                        bs.Serialize(ms, setting.Value);
                        // Base64 turns the binary serializer output into text that the node can
                        // store. Deserialize reverses this step.
                        string serialize = Convert.ToBase64String(ms.ToArray());
                        // Uses the same "MediaPlanLocalSettings\<name>" key that
                        // Load(IDSSettingsNode) reads, so a saved member is found again on the
                        // next Load.
                        settingsNode.SetValue(string.Format(@"{0}\{1}", MediaPlannerComponentSettings.SettingsPath, setting.Name), serialize);
                    }
                    finally
                    {
                        if (ms != null)
                            ms.Dispose();
                    }
                }
            }
        }
    }
}
