/*
 * Builds, from a generator matrix of n rows and k columns, a table with one row per k-bit pattern
 * (2^k rows). The first k columns hold the pattern, the next k-1 repeat its first k-1 bits, and
 * the last n hold one parity bit per generator row. Setting generatorMatrix rebuilds the table, so
 * stateTable stays null until the first assignment.
 */
using System;

namespace Faltungskodierer
{
    public class ConvEncoder
    {
        // Generatormatrix, die eingegeben wurde
        private int[,] _generatorMatrix;

        // stateTable wird von der generateStateTable generiert (stateTable ist nicht das Trellis-Diagramm)
        private int[,] _stateTable;
        public int[,] generatorMatrix
        {
            get
            {
                return _generatorMatrix;
            }
            set
            {
                generateStateTable(value);
                _generatorMatrix = value;
            }
        }

        public int[,] stateTable
        {
            get
            {
                return _stateTable;
            }
        }
        // erstellt stateTable als Basis, damit das Trellis-Diagramm erstellt werden kann (Clk)
        public void generateStateTable(int[,] generatorMatrix)
        {
            // ----------- Zeilen und Spaltenanzahl vom GeneratorMatrix (soll für beliebige GeneratorMatrix gehen)
            int n = generatorMatrix.GetLength(0);
            int k = generatorMatrix.GetLength(1);
            // -----------      

            // Anzahl Zeilen vom StateTable
            int row = (int)Math.Pow(2, k);
            // Anzahl der Spalten
            int col = 1 + (k-1) * 2 + n;
            // Example: k = 3 and n = 2 give 8 rows and 1 + 4 + 2 = 7 columns.
            _stateTable = new int[row, col];

            // ----------- generiert Startzustände (linker Teil)
            int rows = 1;
            int col_current = 0;
            int col_end = 0;
            int step = 0;

            // Column c gets runs of length 2^c (rows), zeros first and then ones, so it equals bit
            // c of the row index: column 0 reads 0,1,0,1 and column 1 reads 0,0,1,1.
            for (col_current = 0; col_current < k; col_current++)
            {
                for (int row_current = 0; row_current < row; row_current++)
                {
                    if (step < rows)
                    { 
                        _stateTable[row_current, col_current] = 0;  
                        // col_end always equals col_current here, so only columns 0 to k-2 are
                        // copied into columns k to 2k-2; the last pattern column has no copy.
                        if (col_end < k-1)  
                            _stateTable[row_current, col_current+k] = 0;                            
                    }
                    else
                    {
                        _stateTable[row_current, col_current] = 1;               
                        if (col_end < k-1)   
                            _stateTable[row_current, col_current+k] = 1;             
                    }
                    step++;
                    step %= rows * 2;
                }
                col_end++;
                rows *= 2;
            }
            // -----------

            int offset = k + k - 1;

            // generiert Steuerzeichen (rechter Teil)
            for (col_current = 0; col_current < n; col_current++)
            {
                // Output columns start at 2k-1, right after the copied bits. Each output bit is
                // the sum mod 2 of those first k bits where the generator row holds 1, and any
                // other entry is ignored. Example: row 5 has bits 1,0,1, and generator row 1,1,1
                // gives 2 mod 2 = 0.
                for (int row_current = 0; row_current < row; row_current++)
                {
                    int count = 0;
                    for(int col_current2 = 0; col_current2 < k; col_current2++)
                    {
                        if (generatorMatrix[col_current, col_current2] == 1)
                        {
                            count += _stateTable[row_current, col_current2];
                        }
                    }
                    count %= 2;
                    _stateTable[row_current, offset + col_current] = count;
                }
            }
            // -----------
        }

    }
}
