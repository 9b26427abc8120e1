/*
 * Checks the utility types on their own, without a database or a control. The tests cover the
 * default keys and descriptions of MpShortcut per ShortCutType, what a shortcut keeps through
 * BinaryFormatter, the names and matching rule of LogbookAction, and the line format and dated
 * file name of LogWriter.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using MediaPlanner.Utilities;
using Xunit;

namespace MediaPlanner.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void ShortcutStartsWithTheDefaultOfItsType()
        {
            Assert.Equal("Delete", new MpShortcut(ShortCutType.SpotDelete).ShortCut);
            Assert.Equal("Ctrl + Shift + B", new MpShortcut(ShortCutType.SpotAsUnBonused).ShortCut);
            Assert.Equal("Ctrl + 1", new MpShortcut(ShortCutType.SpotToFirstPosition).ShortCut);
            // ShowGridEmptyRows has no default key, so its code is 0 and its text reads "None".
            var none = new MpShortcut(ShortCutType.ShowGridEmptyRows);
            Assert.Equal(0, none.ShortCutCode);
            Assert.Equal("None", none.ShortCut);
            Assert.Equal("Show grid empty rows", none.Description);
        }

        [Fact]
        public void OnlyCodeAndTypeSurviveSerialization()
        {
            // The object id is set to 7 only to show below that it does not come back.
            var shortcut = new MpShortcut(ShortCutType.SpotPlay) { ShortCutObjectId = 7 };
            int calls = 0;
            shortcut.OnCallEvent += delegate { calls++; };
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, shortcut);
            // The stream is rewound so that Deserialize reads from the start of what Serialize
            // wrote.
            stream.Position = 0;
            var copy = (MpShortcut)formatter.Deserialize(stream);
            Assert.Equal(shortcut.ShortCutCode, copy.ShortCutCode);
            Assert.Equal(ShortCutType.SpotPlay, copy.ShortCutType);
            // The copy's object id is 0, its default, so the 7 was not serialized.
            Assert.Equal(0, copy.ShortCutObjectId);
            copy.CallEvent();
            // The handler added to the original was not carried to the copy, so calls stays 0.
            Assert.Equal(0, calls);
            // The copy still matches the original both by key code and by shortcut type.
            Assert.True(copy.ShortcutByCode(shortcut) && copy.ShortcutByType(shortcut));

            // A shortcut made plain calls its handlers once.
            var plain = new MpShortcut();
            plain.OnCallEvent += delegate { calls++; };
            plain.CallEvent();
            // calls was 0 before, so 1 means the handler ran once.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void LogbookActionNamesAndPredicate()
        {
            var action = new LogbookAction(Actions.ChangeBillNumber, true);
            Assert.Equal("Change bill number", action.ActionName);
            Assert.Equal("UnReserv", new LogbookAction(Actions.UnReserv, true).ActionName);
            // The three cases show the predicate is true only when both the action and the enabled
            // flag match.
            Assert.True(action.ActionPredicate(new LogbookAction(Actions.ChangeBillNumber, true)));
            Assert.False(action.ActionPredicate(new LogbookAction(Actions.ChangeBillNumber, false)));
            Assert.False(action.ActionPredicate(new LogbookAction(Actions.ChangeBillDate, true)));
        }

        [Fact]
        public void LogWriterAppendsOneLinePerCallToTheDaysFile()
        {
            // The nested "logbook" folder is never created here, so the successful read below
            // shows that LogWriter created it.
            string folder = Path.Combine(Path.GetTempPath(), "mp-log-" + Guid.NewGuid().ToString("N"), "logbook");
            var writer = new LogWriter(new LogbookAction(Actions.CreateBill, true), folder);
            writer.WriteLog("sales", "7", "", "bill 1");
            // With a null media plan id the line has no "Mp:" part, as the last assert checks.
            writer.WriteLog("sales", null, "bill 1", "bill 2");
            // The file name uses the current local date in year.month.day form, so both calls land
            // in the same file.
            string file = Path.Combine(folder, string.Format("MediaPlanner_{0}.txt", DateTime.Now.ToString("yyyy.MM.dd")));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            Assert.Contains("Action: Create bill. UserName: sales , Mp:7, PrevState: , AfterState: bill 1;", lines[0]);
            Assert.DoesNotContain("Mp:", lines[1]);
        }
    }
}
