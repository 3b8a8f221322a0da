/*
 * Tests DatagramResolver: each datagram keeps its end tag, and the constructor refuses a null or
 * empty end tag.
 */
using System;
using Jalmera.Core.SocketHelper;
using Xunit;

namespace Jalmera.Core.Tests
{
    public class DatagramResolverTests
    {
        [Fact]
        public void ResolveSplitsByEndTagAndKeepsTheUnfinishedRest()
        {
            DatagramResolver resolver = new DatagramResolver("<EOF>");
            string raw = "HELLO<EOF>WORLD<EOF>PART";
            Assert.Equal(new[] { "HELLO<EOF>", "WORLD<EOF>" }, resolver.Resolve(ref raw));
            // The unfinished tail is written back into the ref string, so the next chunk is
            // appended to it; "PART" plus "IAL<EOF>" yields one datagram and leaves raw empty.
            Assert.Equal("PART", raw);

            raw += "IAL<EOF>";
            Assert.Equal(new[] { "PARTIAL<EOF>" }, resolver.Resolve(ref raw));
            Assert.Equal("", raw);
        }

        [Fact]
        public void NullOrEmptyEndTagThrows()
        {
            Assert.Throws<ArgumentNullException>(() => new DatagramResolver(null));
            Assert.Throws<ArgumentException>(() => new DatagramResolver(""));
        }
    }
}
