/*
 * Checks the table that appears on the encoder once its generator matrix is set: one row per
 * register content, with that row's next state and two output bits.
 */
using Xunit;

namespace Faltungskodierer.Tests
{
    public class ConvEncoderTests
    {
        [Fact]
        public void PresetG2BuildsRegisterNextStateAndOutputColumns()
        {
            ConvEncoder encoder = new ConvEncoder();
            // Row 1 0 1 taps u and s2, and row 1 1 1 taps all three bits.
            encoder.generatorMatrix = new int[,] { { 1, 0, 1 }, { 1, 1, 1 } };

            // Columns: register bits u s1 s2, next state u s1, outputs u+s2 and u+s1+s2 (mod 2).
            int[,] expected =
            {
                { 0, 0, 0, 0, 0, 0, 0 },
                { 1, 0, 0, 1, 0, 1, 1 },
                { 0, 1, 0, 0, 1, 0, 1 },
                { 1, 1, 0, 1, 1, 1, 0 },
                { 0, 0, 1, 0, 0, 1, 1 },
                { 1, 0, 1, 1, 0, 0, 0 },
                { 0, 1, 1, 0, 1, 1, 0 },
                { 1, 1, 1, 1, 1, 0, 1 },
            };
            // For instance row u=1, s1=1, s2=0 moves to state 11 and outputs 1+0=1 and 1+1+0=0 mod
            // 2; rows count upward with u as the low bit.
            Assert.Equal(expected, encoder.stateTable);
        }
    }
}
