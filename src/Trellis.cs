/*
 * Builds the trellis graph used by Viterbi decoding: a Hashtable from step index 0..steps to a
 * Clk, each read as a Hashtable from state string to Node. Nodes are created first, and edges are
 * then added phase by phase from the rows of the shared encoder's state table. The opening steps
 * add edges only from states already reachable from the all-zero start, the middle steps add every
 * row, and with termination the last column - 1 steps add only input-0 edges out of nodes that
 * were reached. Each edge is hooked into its source node's 0 or 1 slot and its target node's A or
 * B slot.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Faltungskodierer
{
    public class Trellis : Hashtable
    {
        int steps = 0;  //Anzahl Schritte
        /// <summary>
        /// Number of output bits per step, which is the generator matrix height.
        /// </summary>
        int row;
        /// <summary>
        /// Generator matrix width; column - 1 is the number of memory cells and the length of each
        /// state string.
        /// </summary>
        int column;
        bool termination;

        App a;

        public Trellis(int steps, int [,] stateTable, int row, int column, bool termination)
        {
            this.steps = steps;
            this.row = row;
            this.column = column;
            this.termination = termination;
            a  = (App)System.Windows.Application.Current;

            // Steps must exist before edges, because edge building looks up both end nodes in the
            // step tables.
            initializeViterbiSteps();
            initializeViterbiEdges();
        }

        public void initializeViterbiSteps()
        {
            // Creates steps + 1 clocks, since each transition joins two adjacent clocks.
            for (int i = 0; i <= steps; i++)
            {
                Add(i, new Clk(i, a.encoder.stateTable, row, column));
            }
        }

        public void initializeViterbiEdges()
        {
            // The phases split the steps: transient covers steps 0 to column-1 (fewer for a
            // shorter message), full covers up to steps minus the tail, and termination covers
            // the last column-1 steps.
            transientOscillation();
            fullTrellisSteps();
            if (termination) terminationOscillation();
        }

        /*
         * Ist for the first Trellis part essential.
         * Builds the Trellis for outgoing states which contain 0's
         * 
         */
        public void transientOscillation()
        {
            Hashtable matchState = new Hashtable();         //contains all states that sould found(0,00, 0,01, 0,10, 0,11 when column = 3 for example)         

            // Only the all-zero start state is reachable at step 0.
            string startState = "";
            for (int i = 0; i < column - 1; i++)
            {
                startState += "0";
            }
            matchState.Add(startState, null);

               // Stops early when the message is shorter than the encoder memory; a termination
               // tail builds its own steps.
               for (int i = 0; i < column - 1 && i < steps - (termination ? column - 1 : 0); i++)
               {
                   Hashtable prevHashtable = (Hashtable)this[i];
                   Hashtable lastHashtable = (Hashtable)this[i + 1];

                   Hashtable pointFound = new Hashtable();

                   // Every row is scanned, but only rows whose start state is already reachable
                   // add an edge.
                   for (int j = 0; j < a.encoder.stateTable.GetLength(0); j++)
                   {
                       ArrayList edgePattern = getPattern(j);
                       string startPoint = getStartpoint(j);
                       string endPoint = getEndpoint(j);
                       Edge addEdge = new Edge(startPoint, endPoint, edgePattern, a.encoder.stateTable[j, 0]);

                       if (matchState.ContainsKey(startPoint))      //for the first edges only a few state exists => make the best out of it.
                       {
                           // New end states are gathered separately and merged after the step, so
                           // states first reached in this step do not start edges in the same
                           // step.
                           if (!matchState.ContainsKey(endPoint)) pointFound.Add(endPoint, null);

                           Node prevNode = (Node)prevHashtable[startPoint];
                           Node nextNode = (Node)lastHashtable[endPoint];

                           setPrevAndDrawPoints(addEdge, prevNode, nextNode);

                           //set a connection between the two Nodes
                           if (a.encoder.stateTable[j, 0] == 0) prevNode.setNextEdge_0(addEdge);
                           else prevNode.setNextEdge_1(addEdge);

                           // A node's first incoming edge goes to slot A, and the next one goes to
                           // slot B.
                           Edge connectionTo = nextNode.getPrevEdge_A();
                           if (connectionTo == null) nextNode.setPrevEdge_A(addEdge);
                           else nextNode.setPrevEdge_B(addEdge);
                       }

                   }

                   foreach (string s in pointFound.Keys)
                   {
                       if (!matchState.ContainsKey(s)) matchState.Add(s, null);    //add state
                   }
               }
        }

        public void fullTrellisSteps()
        {
            int termShift = 0;
            if (termination) termShift = column - 1;

            // Every state is reachable by now, so each table row adds an edge without checks.
            // Example: column 3 and 20 steps with termination run steps 2 through 17, leaving 18
            // and 19 to the tail.
            for (int i = column - 1; i < steps - termShift; i++)
            {
                Hashtable prevHashtable = (Hashtable)this[i];
                Hashtable lastHashtable = (Hashtable)this[i + 1];

                for (int j = 0; j < a.encoder.stateTable.GetLength(0); j++)
                {
                    ArrayList edgePattern = getPattern(j);
                    string startPoint = getStartpoint(j);
                    string endPoint = getEndpoint(j);
                    Edge addEdge = new Edge(startPoint, endPoint, edgePattern, a.encoder.stateTable[j, 0]);

                    Node prevNode = (Node)prevHashtable[startPoint];
                    Node nextNode = (Node)lastHashtable[endPoint];

                    setPrevAndDrawPoints(addEdge, prevNode, nextNode);

                    //set a connection between the two Nodes
                    if (a.encoder.stateTable[j, 0] == 0) prevNode.setNextEdge_0(addEdge);
                    else prevNode.setNextEdge_1(addEdge);

                    Edge connectionTo = nextNode.getPrevEdge_A();
                    if (connectionTo == null) nextNode.setPrevEdge_A(addEdge);
                    else nextNode.setPrevEdge_B(addEdge);
                }
            }
        }

        public void terminationOscillation()
        {
            // Covers the last column - 1 steps, which are 18 and 19 in that example.
            for (int i = steps - (column - 1); i < steps; i++)
            {
                Hashtable prevHashtable = (Hashtable)this[i];
                Hashtable lastHashtable = (Hashtable)this[i + 1];

                for (int j = 0; j < a.encoder.stateTable.GetLength(0); j++)
                {
                    ArrayList edgePattern = getPattern(j);
                    string startPoint = getStartpoint(j);
                    string endPoint = getEndpoint(j);
                    Edge addEdge = new Edge(startPoint, endPoint, edgePattern, a.encoder.stateTable[j, 0]);

                    Node prevNode = (Node)prevHashtable[startPoint];
                    Node nextNode = (Node)lastHashtable[endPoint];

                    setPrevAndDrawPoints(addEdge, prevNode, nextNode);

                    // Links only input-0 edges, and only from nodes that already have an incoming
                    // edge, so tail paths continue from reached states while the tail zeros are
                    // fed in. Other edges are built and given coordinates but stay unlinked.
                    if (a.encoder.stateTable[j, 0] == 0)
                    {
                        if (prevNode.getPrevEdge_A() != null)
                        {
                            prevNode.setNextEdge_0(addEdge);
                            //set a connection between the two Nodes
                            Edge connectionTo = nextNode.getPrevEdge_A();
                            if (connectionTo == null) nextNode.setPrevEdge_A(addEdge);
                            else
                                nextNode.setPrevEdge_B(addEdge);
                        }
                    }
                }
            }
        }

        public int getStepsCount()
        {
            return steps;
        }

        public ArrayList getPattern(int j)
        {
            ArrayList pattern = new ArrayList();
            // The output bits sit after the input bit and both state fields, starting at column
            // 2*column-1 and running for row entries. For column 3 and row 2, a row [u, s1, s2,
            // s1', s2', x1, x2] gives the pattern [x1, x2].
            for (int i = 2 * column - 1; i < (2 * column - 1)+row; i++) pattern.Add(a.encoder.stateTable[j, i]);

            return pattern;
        }
        public string getStartpoint(int j)
        {
            string startPoint = "";

            // Columns 1 to column - 1 hold the current state, "s1s2" in that example.
            for (int i = 1; i < column; i++) startPoint += a.encoder.stateTable[j, i].ToString();

            return startPoint;
        }

        public string getEndpoint(int j)
        {
            string endPoint = "";

            // Columns column to 2*column-2 hold the next state, "s1's2'" in that example.
            for (int i = column; i < (2 * column - 1); i++) endPoint += a.encoder.stateTable[j, i].ToString();

            return endPoint;
        }

        public void setPrevAndDrawPoints(Edge e, Node currentNode, Node nextNode)
        {
            // Node positions are copied at build time, so the edge keeps whatever coordinates the
            // nodes have now. The source node is also recorded on the edge.
            e.setX1(currentNode.getX());
            e.setY1(currentNode.getY());
            e.setX2(nextNode.getX());
            e.setY2(nextNode.getY());
            e.setPrevNode(currentNode);
        }
    }
}
