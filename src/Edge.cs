/*
 * Represents one transition of the trellis between two state strings at adjacent steps, with the
 * output bits expected on it and the input bit that causes it. During decoding, matchPattern
 * scores the edge against received bits, giving a branch distance and an accumulated value. The
 * trellis builder fills in the endpoint coordinates and the source node; enable and path are plain
 * flags that callers set and read.
 */
using System.Collections;

namespace Faltungskodierer
{
    public class Edge
    {
        bool enable;
        /// <summary>
        /// The expected output bits as boxed ints, compared element by element in matchPattern.
        /// </summary>
        ArrayList pattern;
        string startPoint;
        string endPoint;
        int match;
        /// <summary>
        /// The input bit (column 0 of the state table row) that produces this transition; the
        /// trellis links typ 0 and typ 1 edges into different outgoing slots of the source node.
        /// </summary>
        int typ;

        /// <summary>
        /// The accumulated metric: the minValue passed to matchPattern plus this edge's distance.
        /// It stays zero until the first match or an explicit set.
        /// </summary>
        int aktValue;

        int x1, x2;             //position of node in picturebox
        int y1, y2;             //position of node in picturebox       

        Node prevNode;
        bool path;

        public Edge(string startPoint, string endPoint, ArrayList pattern, int typ)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.pattern = pattern;
            this.typ = typ;
            enable = true;
            aktValue = 0;
            prevNode = null;
            path = false;
        }

        //matches the own pattern with the param pattern - create a number with the matching value
        public void matchPattern(ArrayList iPattern, int minValue)
        {
            // Counts the positions where the received bits differ from this edge's output bits,
            // which is a Hamming distance. Only iPattern.Count positions are compared, so the
            // edge's own pattern must be at least that long. Example: received [1,0], pattern
            // [1,1] and minValue 3 give d = 1, so match = 1 and aktValue = 4.
            int d = 0;

            for (int i = 0; i < iPattern.Count; i++)
            {

                if ((int)iPattern[i] != (int)pattern[i]) d++;
            }

            match = d;
            aktValue = minValue + d;
        }

        public int getTyp()
        {
            return typ;
        }
     
        public void setPrevNode(Node n)
        {
            prevNode = n;
        }

        public Node getPrevNode()
        {
            return prevNode;
        }

        public void setX1(int x1)
        {
            this.x1 = x1;
        }

        public void setX2(int x2)
        {
            this.x2 = x2;
        }

        public void setY1(int y1)
        {
            this.y1 = y1;
        }

        public void setY2(int y2)
        {
            this.y2 = y2;
        }

        public int getX1()
        {
            return x1;
        }

        public int getX2()
        {
            return x2;
        }

        public int getY1()
        {
            return y1;
        }

        public int getY2()
        {
            return y2;
        }

        public void setMatch(int m)
        {
            match = m;
        }

        public void setAktValue(int a)
        {
            aktValue = a;
        }

        public void SetEnable(bool b)
        {
            enable = b;
        }

        public int getMatch()
        {
            return match;
        }


        public int getAktValue()
        {
            return aktValue;
        }

        public bool getEnable()
        {
            return enable;
        }

        public string getEndPoint()
        {
            return endPoint;
        }


        public void setPath(bool b)
        {
            path = b;
        }

        public bool getPath()
        {
            return path;
        }
    }
}
