/*
 * Writes logbook entries for the actions enabled in the settings, and keeps per-object copies of
 * the configured keyboard shortcuts, each bound to one handler. A caller registers a handler with
 * CreateShortcutEvent, which copies the base shortcut of that type from the settings, tags it with
 * the object id and stores it in ShortCutsEvent. CallShortcutEvent later finds a stored copy by
 * object id and key code and fires it. RemoveShortcutEvent detaches the handler and drops the
 * copy.
 */
using System;
using System.Collections.Generic;
using Dspot_Plugin;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using MediaPlanner.Properties;

namespace MediaPlanner
{
    public partial class MediaPlannerControl
    {
        /// <summary>
        /// The shortcuts bound to the objects (media plans) of the open editors.
        /// </summary>
        private readonly List<MpShortcut> ShortCutsEvent = new List<MpShortcut>();

        public void WriteLog(string mpId, string prevState, string currentState, MediaPlanner.Utilities.Actions action)
        {
            // A disabled logbook skips every check below, including the directory test.
            if (!settings.LogbookEnableCheck) return;

            // A missing directory is reported, and the settings then point at the application's
            // base directory, so later calls use that directory without reporting again.
            if (!System.IO.Directory.Exists(settings.LogbookPath))
            {
                SendMessage(PluginMessageType.Error, string.Format(Resources.Str_PathIsNotExist, settings.LogbookPath));
                settings.LogbookPath = AppDomain.CurrentDomain.BaseDirectory;
            }

            // The search below runs over a copy of the configured actions.
            List<LogbookAction> preferences = new List<LogbookAction>(settings.LogbookActions.ToArray());

            LogbookAction logbookAction = preferences.Find(new LogbookAction(action, true).ActionPredicate);

            // An action with no matching entry in the preferences is not logged.
            if (logbookAction == null) { return;  }

            
            User curUser = GetCurrentUser();

            LogWriter log = new LogWriter(logbookAction, settings.LogbookPath);
            // Falls back to the numeric user id when no user record was loaded.
            log.WriteLog(curUser != null ? curUser.Login :UserId.ToString(), mpId, prevState, currentState);
        }

        public MpShortcut GetShortcutByKeyCode(int objectId, int keyCode)
        {
            // Returns the first stored copy for this object and key code, or null when none
            // matches.
            return ShortCutsEvent.Find(
                delegate(MpShortcut curShortcut)
                {
                    return curShortcut.ShortCutObjectId == objectId
                        && curShortcut.ShortCutCode == keyCode;
                });
        }

        public MpShortcut GetBaseShortcutByType(ShortCutType type)
        {
            List<MpShortcut> preferences = new List<MpShortcut>(settings.ShortCuts.ToArray());
            // Only the settings' base shortcuts are searched here, not the per-object copies in
            // ShortCutsEvent.
            return preferences.Find(new MpShortcut(type).ShortcutByType);
        }

        public void CreateShortcutEvent(int Id, ShortCutType type, EventHandler shortcutEvent)
        {
            MpShortcut baseShortcut = GetBaseShortcutByType(type);
            // A type with no configured shortcut registers nothing.
            if (baseShortcut == null)
                return;

            MpShortcut copiedShortcut = baseShortcut.CreateCopy();

            // Only one copy per object and type is kept; a second call for the same pair returns
            // here without attaching its handler.
            if (ShortCutsEvent.Exists(
               delegate(MpShortcut curShortcut)
               {
                   return curShortcut.ShortCutObjectId == Id
                       && curShortcut.ShortCutType == type;
               }))
            {
                return;
            }
            copiedShortcut.ShortCutObjectId = Id;
            copiedShortcut.OnCallEvent += shortcutEvent;
            ShortCutsEvent.Add(copiedShortcut);
        }

        public void RemoveShortcutEvent(int Id, ShortCutType type, EventHandler shortcutEvent)
        {
            // The first copy for this object and type is dropped whatever handler it carries; the
            // handler passed in is only detached from it.
            MpShortcut toRemove = ShortCutsEvent.Find(
                  delegate(MpShortcut curShortcut)
                  {
                      return curShortcut.ShortCutObjectId == Id
                          && curShortcut.ShortCutType == type;
                  });

            if (toRemove == null)
                return;

            toRemove.OnCallEvent -= shortcutEvent;
            ShortCutsEvent.Remove(toRemove);
        }

        public void CallShortcutEvent(int objectId, int keyCode)
        {
            MpShortcut shortcut = GetShortcutByKeyCode(objectId, keyCode);
            if (shortcut == null)
                return;
            shortcut.CallEvent();
        }
    }
}
