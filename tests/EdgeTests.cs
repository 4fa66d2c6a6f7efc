/*
 * Checks that an edge scores a received pattern by its number of differing bits and adds that
 * count to a running value.
 */
using System.Collections;
using Xunit;

namespace Faltungskodierer.Tests
{
    public class EdgeTests
    {
        [Fact]
        public void MatchPatternCountsDifferingBitsAndAddsThemToTheStartValue()
        {
            Edge edge = new Edge("01", "00", new ArrayList { 1, 0, 1 }, 0);

            // Patterns 101 and 000 differ twice, so 5+2=7.
            edge.matchPattern(new ArrayList { 0, 0, 0 }, 5);

            Assert.Equal(2, edge.getMatch());
            Assert.Equal(7, edge.getAktValue());
        }
    }
}
