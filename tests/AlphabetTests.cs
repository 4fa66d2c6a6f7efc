/*
 * Checks that the alphabet turns upper-case letters and space into five-bit patterns and back
 * again, with lower-case input coded like upper case.
 */
using Xunit;

namespace Faltungskodierer.Tests
{
    public class AlphabetTests
    {
        [Fact]
        public void CodesUpperCaseLettersAndSpaceBothWays()
        {
            Alphabet alphabet = new Alphabet();

            // Lower-case b and z take the codes of B and Z, and the codes are joined with no
            // separator.
            Assert.Equal("00001" + "00010" + "11011" + "11010", alphabet.charToBinary("Ab z"));

            // getChar reads the pattern-to-letter half of the same table.
            foreach (char letter in "ABCDEFGHIJKLMNOPQRSTUVWXYZ ")
            {
                string code = alphabet.charToBinary(letter.ToString());
                // A fixed width of five bits lets joined codes be cut apart in equal steps.
                Assert.Equal(5, code.Length);
                Assert.Equal(letter.ToString(), alphabet[code]);
            }
        }
    }
}
