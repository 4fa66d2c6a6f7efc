using System;
using System.Collections;

namespace Faltungskodierer
{
    // erweitert die Hashtable Klasse
    public class Clk : Hashtable    // Clk-Klasse ist eine Hashtable, in der Werte des Typs Node sind
    {                               // key ist der Zustand eines Nodes (z.B. 111)
        private int step;
        private int[,] states;
        private int row;
        private int column;

        private int wDist;  // Abstand zwischen den Punkten im Trellis-Diagramm
        private int hDist;

        /// <summary>
        /// Nodes are created in the constructor, so the state table must already be filled.
        /// </summary>
        public Clk(int step, int[,] stateTable, int row, int column)
        {
            this.step = step;
            this.states = stateTable;
            this.row = row;
            this.column = column;

            // Must match the spacing used by TrellisWindow for the canvas size, 80 wide and 27
            // high.
            this.wDist = 80;
            this.hDist = 27;

            createNodes();
        }

        // generiert die Knoten im Clk-Objekt (wird einmal pro Clk-Objekt erstellt)
        public void createNodes()
        {
            // Only every second row is used, so each node name comes from a row whose first column
            // is 0 in the generated table.
            for (int i = 0; i < states.GetLength(0); i+=2)
            {
                string nodeName = "";
                // The name uses columns 1 to column-1 and leaves out column 0; two rows with the
                // same name would make Add throw on the duplicate key.
                for(int j = 1; j < this.column; j++) // generiert den Zustandsnamen aus dem StateTable
                {
                    nodeName += states[i, j].ToString();
                }
                // Key zeigt auf Node
                // Die Knoten haben vorallem geometrische Bedeutung (graphisches Problem)
                this.Add(nodeName, new Node(this.step, nodeName, this.step*this.wDist + 40, i*this.hDist + 60));
            }
        }

        // gibt die Zustände der Knoten als String aus
        // zur Kontrolle (ob Clk richtig erstellt wurde)
        public string toString()
        {
            string str = "";
            foreach(var node in this.Keys)
            {
                Node n = (Node) this[node];     // man zeigt auf einen bestimmten Key (Zustand), deshalb {(Node)this[node]}
                str += n.getState() + "\n";
            }
            return str;
        }

        public int getStep()
        {
            return step;
        }
    }
}
