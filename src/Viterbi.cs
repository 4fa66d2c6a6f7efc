/*
 * Decodes received bits with the Viterbi algorithm over a prebuilt trellis and turns the surviving
 * path into five-bit groups. execute must run first: it walks the steps in order, keeps the
 * cheaper incoming edge at each node, disables the other, and passes each node's minimum forward
 * to its outgoing edges. getCodeWord then picks the final node with getBestNode, follows the
 * enabled edges back with getprevStep into codeWord, and formats the result with getAlphabetCodes.
 * The group size per step is the row count of the shared encoder's generator matrix, and its
 * column count sets the length of node keys.
 */
using System;
using System.Collections;
namespace Faltungskodierer
{
    public class Viterbi
    {
        private Trellis trellis;
        /// <summary>
        /// Received bits, read one group per trellis step, each group as long as the generator
        /// matrix has rows.
        /// </summary>
        private ArrayList inputBits;
        /// <summary>
        /// Count of leading codeWord entries that getAlphabetCodes skips when termination is on.
        /// </summary>
        private int oscillationTime;
        private bool termination;
        /// <summary>
        /// Edge types collected by getprevStep, from the last trellis step back to the first;
        /// nothing here clears it, so each backtrack appends to what is already there.
        /// </summary>
        private ArrayList codeWord;
        private App a;
        /// <summary>
        /// While true, getAlphabetCodes tries to write a status message into the first application
        /// window; one failure switches this off for later groups.
        /// </summary>
        private bool conv = true;
        public Viterbi(Trellis trellis,ArrayList inputBits, int oscillationTime, bool termination)
        {
            this.trellis = trellis;
            this.inputBits = inputBits;
            this.oscillationTime = oscillationTime;
            this.termination = termination;
            codeWord = new ArrayList();
             a = (App) App.Current;
            
        }
        public void setConv(bool conv)
        {
            this.conv = conv;
        }
        /// <summary>
        /// Runs the add-compare-select pass; steps go in ascending order because a node's incoming
        /// edge values are set while the previous step is processed.
        /// </summary>
        public void execute()
        {
            //Für alle Steps
            for (int i = 0; i <= trellis.getStepsCount(); i++)
            {
                //Für alle Nodes
                foreach (Object o in ((Hashtable)trellis[i]).Keys)
                {
                    // Each node keeps at most one enabled incoming edge after this pass, which
                    // getprevStep relies on when it walks back.
                    Node node = (Node)((Hashtable)trellis[i])[o];
                    Edge edge_A = node.getPrevEdge_A();
                    Edge edge_B = node.getPrevEdge_B();
                    //Wenn Edges nicht null sind
                    if ((edge_A != null) && (edge_B != null))
                    {
                        int val_A = edge_A.getAktValue();
                        int val_B = edge_B.getAktValue();
                        //Setze Node Minwert auf den Kleineren
                        if (val_A < val_B)
                        {
                            node.setMinValue(val_A);
                            //Lösche Edge mit größerem AktWert
                            edge_B.SetEnable(false);
                        }
                        else
                        {
                            // Equal values land here, so on a tie edge B survives and edge A is
                            // disabled.
                            node.setMinValue(val_B);
                            //Lösche Edge mit größerem AktWert
                            edge_A.SetEnable(false);
                        }
                    }
                    //Wenn nur A Edge nicht null
                    else if ((edge_A != null) && (edge_B == null))
                    {
                        int val_A = edge_A.getAktValue();
                        node.setMinValue(val_A);
                    }
                    //Wenn nur B Edge nicht null
                    else if ((edge_B != null) && (edge_A == null))
                    {
                        int val_B = edge_B.getAktValue();
                        node.setMinValue(val_B);
                    }
                    //Wenn beide Edges null -> Startnode
                    else node.setMinValue(0);

                    // Only steps before the last push values forward; nodes of the last step only
                    // receive them.
                    if (i < trellis.getStepsCount())
                    {
                        //Erstelle Pattern
                        ArrayList list = new ArrayList();
                        // The group for step i starts at i times the row count: with a 3-row
                        // matrix, step 2 reads inputBits[6], [7] and [8].
                        for (int k = i * (a.encoder.generatorMatrix.GetLength(0)); k < (i * (a.encoder.generatorMatrix.GetLength(0))) + a.encoder.generatorMatrix.GetLength(0); k++)
                        {
                            list.Add(inputBits[k]);
                        }
                        int minvalue = node.getMinValue();
                        Edge out_edge0 = node.getNextEdge_0();
                        Edge out_edge1 = node.getNextEdge_1();
                        //Prüfe auf Übereinstimmung
                        if (out_edge0 != null)
                        {
                            // Both outgoing edges get the same group and this node's minimum;
                            // nodes of the next step read the result back through getAktValue.
                            out_edge0.matchPattern(list, minvalue);
                        }
                        if (out_edge1 != null)
                        {
                            out_edge1.matchPattern(list, minvalue);
                        }
                    }




                }
            }

        }

        /// <summary>
        /// Splits codeWord into five-entry groups; since codeWord runs backwards, the first group
        /// holds the last decoded bits.
        /// </summary>
        public ArrayList getAlphabetCodes()
        {
            int start = 0;
            if (termination)
                start = oscillationTime;

            ArrayList ret = new ArrayList();
            // A tail shorter than five entries throws on indexing and is dropped by the outer
            // catch: with 12 entries, groups start at 0 and 5, and the one at 10 is lost.
            for (int i = start; i < codeWord.Count; i += 5)
            {
                try
                {
                    // Entries are joined from i+4 down to i, so each group reads in forward order.
                    ret.Add(codeWord[i + 4] + "" + codeWord[i + 3] + "" + codeWord[i + 2] + "" + codeWord[i + 1] + "" + codeWord[i]);
                    if(conv){
                        try
                        {
                            // Assumes the first window is a Window1; if the cast or update fails,
                            // conv becomes false and later groups skip this.
                            Window1 w1 = (Window1)a.Windows[0];
                            w1.sbText.Content = "Eingabe Korrekt";
                            conv = true;
                        }
                        catch (Exception e)
                        {
                            conv = false;
                        }
                }
                }
                catch (Exception e)
                {

                }
            }

            return ret;

        }

        /// <summary>
        /// Needs execute to have run, since both the best node and the enabled edges come from it.
        /// </summary>
        public ArrayList getCodeWord()
        {
            Node best = getBestNode();
            getprevStep(best);
            return getAlphabetCodes();
        }


        public ArrayList getCodeWordArray()
        {
            return codeWord;
        }

        /// <summary>
        /// With termination, returns the all-zero node of the last step, or null if that step has
        /// no nodes; otherwise returns the reachable node with the smallest minimum.
        /// </summary>
        public Node getBestNode()
        {
            Hashtable lastStep = (Hashtable)trellis[trellis.Count - 1];
            Node best = null;
            foreach (Object o in lastStep.Keys)
            {
                //Wenn Terminationismus aktiviert: return Node("00")
                if (termination)
                {
                    String node_id = "";
                    // The key has one zero fewer than the matrix has columns: 4 columns give
                    // "000".
                    for (int j = 0; j < a.encoder.generatorMatrix.GetLength(1) - 1; j++)
                    {
                        node_id += "0";
                    }
                    return (Node)lastStep[node_id];
                    
                }
                // An unreachable first node, as after a message shorter than the encoder memory,
                // is replaced by the next one.
                if (best == null || (best.getPrevEdge_A() == null && best.getPrevEdge_B() == null))
                    best = (Node)lastStep[o];
                else
                {
                    Node temp = (Node)lastStep[o];
                    // Strictly greater, so on equal minimums the node met first in hashtable order
                    // is kept.
                    if ((best.getMinValue() > temp.getMinValue()) && !(temp.getPrevEdge_A() == null && temp.getPrevEdge_B() == null))
                        best = temp;

                }
            }
            return best;
        }
        /// <summary>
        /// Walks back recursively, one level per step, and stops at a node with no incoming edges.
        /// </summary>
        public void getprevStep(Node aktNode)
        {
            if ((aktNode.getPrevEdge_A() != null) || (aktNode.getPrevEdge_B() != null))
            {
                // Edge A is followed whenever it is enabled; edge B only otherwise.
                if (aktNode.getPrevEdge_A().getEnable())
                {
                    aktNode.getPrevEdge_A().setPath(true);
                    //Append Bit einbauen
                    codeWord.Add(aktNode.getPrevEdge_A().getTyp());
                    getprevStep(aktNode.getPrevEdge_A().getPrevNode());
                }
                else
                {
                    aktNode.getPrevEdge_B().setPath(true);
                    codeWord.Add(aktNode.getPrevEdge_B().getTyp());
                    getprevStep(aktNode.getPrevEdge_B().getPrevNode());
                }
            }
            else return;


        }

        /// <summary>
        /// Prepending reverses the stored order, giving the bits from the first step to the last.
        /// </summary>
        public String showCodeWord()
        {
            String ret = "";
            for (int i = 0; i < codeWord.Count; i++)
            {
                ret = codeWord[i] + ret;
            }
            return ret;
        }
        /// <summary>
        /// Replaces the received bits used by the next execute call.
        /// </summary>
        public void setInputBits(ArrayList inputBits)
        {
            this.inputBits = inputBits;
        }

        /// <summary>
        /// Keeps the stored order, from the last step back to the first.
        /// </summary>
        public String codeworttoString()
        {
            String ret = "";
            for (int i = 0; i < codeWord.Count; i++)
            {
                ret = ret + "" + codeWord[i];
            }
            return ret;
        }


    }

}
