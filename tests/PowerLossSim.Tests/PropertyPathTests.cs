/*
 * Checks that a PropertyChangedEventArgs starts its path with the changed property's own name and
 * that outer names can be put in front, giving slash-joined paths. Each element reports the path
 * up to itself and its index. The second test checks that PropertyPathElement refuses null, empty
 * or slash-bearing names, an index of -2 and a null list.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Job 16: the path of a changed property.
    /// </summary>
    public class PropertyPathTests
    {
        [Fact]
        public void PropertyChangedEventArgs_BuildsPathFromInnerName()
        {
            // The path starts with the innermost name C at index 2. AppendFirst puts outer names
            // in front, so B and then A give A/B/C.
            var args = new PropertyChangedEventArgs("C", 2);
            args.Path.AppendFirst("B");
            args.Path.AppendFirst("A", 0);

            Assert.Equal("A/B/C", args.Path.Value);
            // Element 1 is B, whose path covers A/B. A lookup by path returns the element ending
            // at that point. An element added without an index reports -1.
            Assert.Equal("A/B", args.Path[1].Path);
            Assert.Equal(2, args.Path["A/B/C"].Index);
            Assert.Equal("B", args.Path["A/B"].PropertyName);
            Assert.Equal(-1, args.Path["A/B"].Index);
            // A partial path that does not start at the outermost name, such as B alone, finds
            // nothing.
            Assert.Null(args.Path["B"]);
            Assert.Equal(string.Empty, new PropertyPath().Value);

            var path = new PropertyPath();
            path.AppendLast("X");
            // AppendLast adds at the inner end, the reverse of AppendFirst, so X then Y gives X/Y.
            path.AppendLast("Y", 3);
            Assert.Equal("X/Y", path.Value);
        }

        [Fact]
        public void PropertyPathElement_RefusesInvalidNamesAndIndexes()
        {
            var elements = new List<PropertyPathElement>();

            Assert.Throws<ArgumentNullException>(() => new PropertyChangedEventArgs(null));
            Assert.Throws<ArgumentException>(() => new PropertyChangedEventArgs(string.Empty));
            Assert.Throws<ArgumentException>(() => new PropertyPathElement(elements, "A/B"));
            // -1 is the value an element gets without an index, while -2 is refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => new PropertyPathElement(elements, "A", -2));
            Assert.Throws<ArgumentNullException>(() => new PropertyPathElement(null, "A"));
            // An element built over an empty list reports an empty path, since nothing is joined
            // before it.
            Assert.Equal(string.Empty, new PropertyPathElement(elements, "A").Path);
        }
    }
}
