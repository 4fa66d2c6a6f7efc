namespace Faltungskodierer
{
    /// <summary>
    /// A trellis vertex for one step and one encoder state; it keeps up to two incoming edges A and
    /// B and the outgoing edges for input bit 0 and 1.
    /// </summary>
    public class Node
    {
        //Vorgängerkanten, die auf den Knoten zeigen
        private Edge prevEdge_A;
        private Edge prevEdge_B;
        //Nachfolgerkanten vom Knoten
        private Edge nextEdge_0;
        private Edge nextEdge_1;
        private int step;
        private string state;
        /// <summary>
        /// Path metric of the best path reaching this node; it starts at 0 and is overwritten by
        /// the decoder.
        /// </summary>
        private int minValue;
        /// <summary>
        /// x and y are drawing coordinates only and play no part in decoding.
        /// </summary>
        private int x;
        private int y;
        //Konstruktor
        public Node(int step,string state,int x,int y)
        {
            prevEdge_A = null;
            prevEdge_B = null;
            nextEdge_0 = null;
            nextEdge_1 = null;
            this.step = step;
            this.state = state;
            minValue = 0;
            this.x = x;
            this.y = y;
        }
        //Rückgabe der X-Koordinate
        public int getX()
        {
            return x;
        }
        //Rückgabe der Y-Koordinate
        public int getY()
        {
            return y;
        }
        //Rückgabe der Vorgängerkante A
        public Edge getPrevEdge_A()
        {
            return prevEdge_A;
        }
       //Rückgabe der Vorgängerkante B
        public Edge getPrevEdge_B()
        {
            return prevEdge_B;
        }
        //Flachkopie auf die Variable prevEdge_A
        public void setPrevEdge_A(Edge A)
        {
            prevEdge_A = A;
        }
         //Flachkopie auf die Variable prevEdge_B
        public void setPrevEdge_B(Edge B)
        {
            prevEdge_B = B;
        }
        //Rückgabe der Nummer des Trellis
        public int getStep()
        {
            return step;
        }
         //Zuweisung der Stage
        public void setStep(int step)
        {
            this.step = step;
        }
        //Rückgabe des aktuellen Status
        public string getState() 
        {
            return state;
        }
        //Rückgabe der Nachfolgerkante 0 (input 0)
        public Edge getNextEdge_0()
        {
            return nextEdge_0;
        }
        //Flachkopie bei der Nachfolgerkante 0 (input 0)
        public void setNextEdge_0(Edge N)
        {
            nextEdge_0 = N;
        }
        //Rückgabe der Nachfolgerkante 1 (input 1)
        public Edge getNextEdge_1()
        {
            return nextEdge_1;
        }
        //Flachkopie bei der Nachfolgerkante 1 (input 1)
        public void setNextEdge_1(Edge O)
        {
            nextEdge_1 = O;
        }
        //Zuweisung des minimalen Wegs
        public void setMinValue(int v)
        {
            minValue = v;
        }
       //Rückgabe des minimalen Wegs 
        public int getMinValue()
        {
            return minValue;
        }
    }
}
