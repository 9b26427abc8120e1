using System.Collections.Generic;
using System.Linq;
using storm.controls;
using storm.controls.PowerCollections;
using storm.controls.planningGrid;
using Xunit;

namespace MediaPlanner.Tests
{
    public class ControlLibraryTests
    {
        private static string Ranges(IEnumerable<ListRange> ranges)
        {
            return string.Join(" ", ranges.Select(r => r.Index + ":" + r.Count));
        }

        [Fact]
        public void RleArrayKeepsRunsCompressedAtItsIndexOffset()
        {
            var array = new RleArray<int>(10, 19);
            Assert.Equal("10:10", Ranges(array.AllRanges));

            array.Fill(5, 12, 3);
            Assert.Equal("10:2 12:3 15:5", Ranges(array.AllRanges));
            Assert.Equal(5, array[14]);
            Assert.Equal(0, array[15]);

            array[15] = 5;
            Assert.Equal("10:2 12:4 16:4", Ranges(array.AllRanges));
            Assert.Equal("12:4", Ranges(array.RangesOf(5)));
            Assert.Equal(new[] { 12, 13, 14, 15 }, array.IndicesOf(5));
            Assert.True(array.IsPlain(12, 4));
            Assert.False(array.IsPlain(11, 2));

            array[13] = 0;
            Assert.Equal("10:2 12:1 13:1 14:2 16:4", Ranges(array.AllRanges));
            Assert.Equal(new[] { 0, 5 }, array.GetDifferentValues().OrderBy(v => v));

            array.Convert(new ListRange(10, 4), v => 5);
            Assert.Equal("10:6 16:4", Ranges(array.AllRanges));
            Assert.Equal(new[] { true, true, true, true, true, true, false, false, false, false }, array.SetOf(5));
            Assert.Equal(19, array.LastIndex);
        }

        [Fact]
        public void RleArraysAreEqualOnlyAtTheSameOffset()
        {
            var a = new RleArray<int>(0, 4);
            var b = new RleArray<int>(new ListRange(0, 5));
            var c = new RleArray<int>(1, 5);
            a.Fill(3, 1, 2);
            b[1] = 3;
            b[2] = 3;
            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            c.Fill(3, 2, 2);
            Assert.False(a.Equals(c));
        }

        [Fact]
        public void ImmutableListKeepsItsOwnCopy()
        {
            var source = new List<int> { 1, 2, 3 };
            var list = new ImmutableList<int>(source);
            source.Add(4);
            list.ToArray()[0] = 9;
            Assert.Equal(new[] { 1, 2, 3 }, list);
        }
    }
}
