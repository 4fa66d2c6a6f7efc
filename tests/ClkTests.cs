/*
 * Checks that a Clk made from the state table of a two-row, three-column generator holds one node
 * per state, each found by its state string and placed at fixed drawing coordinates.
 */
using Xunit;

namespace Faltungskodierer.Tests
{
    public class ClkTests
    {
        [Fact]
        public void NodesAreNamedByStateAtTheDrawnPositions()
        {
            ConvEncoder encoder = new ConvEncoder();
            encoder.generatorMatrix = new int[,] { { 1, 0, 1 }, { 1, 1, 1 } };

            Clk clk = new Clk(2, encoder.stateTable, 2, 3);

            // Two memory bits give four states.
            Assert.Equal(4, clk.Count);
            // Rows list states with the first bit changing fastest.
            string[] states = { "00", "10", "01", "11" };
            for (int row = 0; row < states.Length; row++)
            {
                Node node = (Node)clk[states[row]];
                Assert.Equal(states[row], node.getState());
                Assert.Equal(2, node.getStep());
                // x = 2*80+40 = 200 for every node of this step.
                Assert.Equal(2 * 80 + 40, node.getX());
                // Rows 00, 10, 01, 11 land at y = 60, 114, 168, 222.
                Assert.Equal(2 * row * 27 + 60, node.getY());
            }
        }
    }
}
