/*
 * Encodes a bit string by table lookup. The constructor turns each row of the shared encoder's
 * state table into a hashtable entry keyed by the input bit plus the current state. encode then
 * walks the input from the all-zero state, appending each row's output bits and moving to that
 * row's next state. The lookup is a snapshot, so it has to be rebuilt after the shared table
 * changes.
 */
using System.Collections;
using System.Text;

namespace Faltungskodierer
{
    class Encoding
    {
        private Hashtable stateHashTable;       //s||u k -> [x,s']
        private App a;

        public Encoding()
        {
            a = (App)System.Windows.Application.Current;
            stateHashTable = new Hashtable();
            convertStateTableToHashTable();
        }

        public void convertStateTableToHashTable()
        {
            // Clearing first lets this run again on the same instance without duplicate-key
            // errors.
            stateHashTable.Clear();
               // With column as the generator matrix width and row as its height, a table row [u,
               // s1, s2, s1', s2', x1, x2] (column 3, row 2) yields the key "us1s2", the next
               // state "s1's2'" and the output "x1x2". Keys must be unique, because Hashtable.Add
               // throws on a duplicate.
               for (int i = 0; i < a.encoder.stateTable.GetLength(0); i++)
               {
                   string s1_sb = "";
                   for (int j = 0; j < a.encoder.generatorMatrix.GetLength(1); j++)
                   {
                       s1_sb += a.encoder.stateTable[i, j];
                   }
                   string s1_sPre = "";
                   for (int j = a.encoder.generatorMatrix.GetLength(1); j < a.encoder.generatorMatrix.GetLength(1) + (a.encoder.generatorMatrix.GetLength(1) - 1); j++)
                   {
                       s1_sPre += a.encoder.stateTable[i, j];
                   }
                   string s2 = "";
                   for (int j = a.encoder.stateTable.GetLength(1) - a.encoder.generatorMatrix.GetLength(0); j < a.encoder.stateTable.GetLength(1); j++)
                   {
                       s2 += a.encoder.stateTable[i, j];
                   }
                   string[] returnArray = { s1_sPre, s2};
                   stateHashTable.Add(s1_sb, returnArray);
               }
        }
        public string encode(string input)
        {
            string returnString = "";
            int len = input.Length;

            string sPres = "";

            // The register starts all zero, with column - 1 digits, one for each memory cell.
            for (int i = 0; i < a.encoder.generatorMatrix.GetLength(1)-1; i++)
            {
                sPres += "0";
            }


            string[] leftRight;
            for (int i = 0; i < len; i++)
            {
                // The key is the current input character followed by the state, and that key must
                // exist in the table. The output is therefore input length times row bits long.
                leftRight = (string[])stateHashTable[input[i] + sPres];
                sPres = leftRight[0];
                returnString += leftRight[1];
            }

            return returnString;
        }
    }
}
