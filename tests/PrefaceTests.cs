/*
 * Exercises the Preface comparer with List.Sort, which orders Info items by a property named at
 * run time. The class is given as a Type, an instance or an assembly-qualified name, and an
 * unknown class name must raise a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wpf_App;
using Xunit;

namespace Wpf_App.Tests
{
    public class PrefaceTests
    {
        static List<Info> Items()
        {
            return new List<Info>
            {
                new Info { ID = 2, Content = "b tea" },
                new Info { ID = 3, Content = "C paper" },
                new Info { ID = 1, Content = "A coffee" },
            };
        }

        [Fact]
        public void SortsByNamedPropertyAscendingWithNoneAndReversedOtherwise()
        {
            List<Info> list = Items();
            // IDs 2, 3, 1 come out as 1, 2, 3 with Direction.none.
            list.Sort(new Preface<Info>(typeof(Info), "ID", PrefaceInfo.Direction.none));
            Assert.Equal(new[] { 1, 2, 3 }, list.Select(i => i.ID));

            // An instance stands in for the Type here, and desc must give 3, 2, 1.
            list.Sort(new Preface<Info>(list[0], "ID", PrefaceInfo.Direction.desc));
            Assert.Equal(new[] { 3, 2, 1 }, list.Select(i => i.ID));
        }

        [Fact]
        public void ComparesStringsWithoutCase()
        {
            List<Info> list = Items();
            list.Sort(new Preface<Info>("Wpf_App.Info, Wpf_App", "Content", PrefaceInfo.Direction.none));
            // A case-insensitive order puts "b tea" between "A coffee" and "C paper", whereas an
            // ordinal comparison would put it last.
            Assert.Equal(new[] { "A coffee", "b tea", "C paper" }, list.Select(i => i.Content));
        }

        [Fact]
        public void UnknownClassNameThrowsPlainException()
        {
            Exception e = Assert.Throws<Exception>(() => new Preface<Info>("Wpf_App.NoSuchClass", "ID", PrefaceInfo.Direction.none));
            // The message must name the class that could not be found.
            Assert.Contains("NoSuchClass", e.Message);
        }
    }
}
