/*
 * Converts between text and five-bit strings through one Hashtable that holds both directions: 27
 * codes mapped to the letters A to Z and the space, and the same pairs reversed. charToBinary
 * upper-cases text and joins the codes of its characters. getChar returns the partner of any key;
 * on a missing key it writes a message to the first window's status bar and returns an empty
 * string.
 */
using System;
using System.Collections;

namespace Faltungskodierer
{
    public class Alphabet:Hashtable
    {
        /// <summary>
        /// Both directions share one table without clashing, because every code key has five
        /// characters and every character key has one. The codes run from 00001 for A to 11011 for
        /// the space, and 00000 is not assigned.
        /// </summary>
        public Alphabet()
        {
            //Erstelle 5-stellige Binärzeichen für jeden Buchstaben des Dt. Alphabets;
            this.Add("00001", "A");
            this.Add("00010", "B");
            this.Add("00011", "C");
            this.Add("00100", "D");
            this.Add("00101", "E");
            this.Add("00110", "F");
            this.Add("00111", "G");
            this.Add("01000", "H");
            this.Add("01001", "I");
            this.Add("01010", "J");
            this.Add("01011", "K");
            this.Add("01100", "L");
            this.Add("01101", "M");
            this.Add("01110", "N");
            this.Add("01111", "O");
            this.Add("10000", "P");
            this.Add("10001", "Q");
            this.Add("10010", "R");
            this.Add("10011", "S");
            this.Add("10100", "T");
            this.Add("10101", "U");
            this.Add("10110", "V");
            this.Add("10111", "W");
            this.Add("11000", "X");
            this.Add("11001", "Y");
            this.Add("11010", "Z");
            this.Add("11011", " ");
            //Alphabet
            this.Add("A", "00001");
            this.Add("B", "00010");
            this.Add("C", "00011");
            this.Add("D", "00100");
            this.Add("E", "00101");
            this.Add("F", "00110");
            this.Add("G", "00111");
            this.Add("H", "01000");
            this.Add("I", "01001");
            this.Add("J", "01010");
            this.Add("K", "01011");
            this.Add("L", "01100");
            this.Add("M", "01101");
            this.Add("N", "01110");
            this.Add("O", "01111");
            this.Add("P", "10000");
            this.Add("Q", "10001");
            this.Add("R", "10010");
            this.Add("S", "10011");
            this.Add("T", "10100");
            this.Add("U", "10101");
            this.Add("V", "10110");
            this.Add("W", "10111");
            this.Add("X", "11000");
            this.Add("Y", "11001");
            this.Add("Z", "11010");
            this.Add(" ", "11011");

        }

        //Rückgabe der ASCII-Zeichen passend zur Binärfolge
        public string getChar(string pattern)
        {
            // The window is fetched before the lookup, so even a successful call needs the running
            // App with a Window1 as its first window.
            App a = (App)App.Current;
            Window1 z = (Window1)a.Windows[0];
            try
            {
                // A key missing from the table makes the Hashtable indexer return null, so
                // ToString throws and the catch branch reports the input.
                return this[pattern].ToString();
            }
            catch (Exception)
            {
                z.sbText.Content = "Eingabefolge enthielt ungültige/nicht im Alphabet vereinbarte Zeichen";
                return "";
            }
        }

        //Rückgabe der Binärfolge passend zu den Eingabezeichen
        public string charToBinary(string chars)
        {
            // Upper-casing lets lowercase input match the keys, and each character adds five bits:
            // "Ab" becomes 00001 then 00010, giving 0000100010. A character with no entry makes
            // the indexer return null, so ToString throws out of this method.
            chars = chars.ToUpper();
            string strBinary = "";
            for (int i = 0; i < chars.Length; i++)
            {
                string pattern = chars[i] + "";
                strBinary += this[pattern].ToString();
            }
            return strBinary;
        }
    }
}
