/*
 * Draws the trellis held by the running App on a canvas. For each clock step it draws a numbered
 * header. For every node of that step it draws a short bar, the node's minimum value, and up to
 * two outgoing edges, each with its match label. The constructor sizes the canvas from the trellis
 * length and the encoder's state table, clears it and draws once, so App.trellis and App.encoder
 * must be set before the window is created. Nodes and edges carry their own coordinates; the 80
 * and 27 spacing here only has to agree with the layout Clk gives its nodes.
 */
using System.Collections;

namespace Faltungskodierer
{
    /// <summary>
    /// Interaktionslogik für TrellisWindow.xaml
    /// </summary>
    public partial class TrellisWindow : System.Windows.Window
    {
        // Clk-Liste (Trellis-Diagramm)
        private Trellis trellis;


        public TrellisWindow()
        {
            InitializeComponent();
            // setzt Höhe und Breite vom Canvas
            App app = (App) System.Windows.Application.Current;
            trellis = app.trellis;
            // 80 pixels per step plus a 40 pixel margin, matching the x = step*80 + 40 that Clk
            // gives its nodes; for example, 5 steps give 440.
            caTrellis.Width = trellis.Count * 80 + 40;
            // 27 pixels per state-table row. Clk places a node only on every second row at y =
            // row*27 + 60, so 8 rows give a height of 256, while the lowest node sits at 6*27 + 60
            // = 222.
            caTrellis.Height = (app.encoder.stateTable.GetLength(0) * 27 + 40);
            // löscht Canvas
            caTrellis.Children.Clear(); 
            drawTrellis();


        }

        // zeichnet das Trellis-Diagramm
        public void drawTrellis()
        {
            int count = trellis.Count;
            for (int c = 0; c < count; c++)
            {
                System.Windows.Controls.Label lbl = new System.Windows.Controls.Label();
                lbl.Content = c.ToString();
                caTrellis.Children.Add(lbl);
                // The step number uses the same x formula as the nodes, shifted 6 pixels left, and
                // sits 5 pixels above the canvas top.
                System.Windows.Controls.Canvas.SetLeft(lbl, c * 80 + 40 - 6);
                System.Windows.Controls.Canvas.SetTop(lbl, -5);

                // ein Clk-Objekt ist eine Hashtable. Der Key gibt den Zustand an
                // durch wechseln von e[0] kommt man in den anderen Zustand
                // darum wird e(0) gezeichnet, wenn möglich
                Hashtable clk = (Hashtable)trellis[c];
                // Hashtable order is unspecified, but every element is placed by its own
                // coordinates, so the drawing does not depend on it.
                foreach (var key in clk.Keys)
                {
                    Node node = (Node) clk[key];
                    // zeichnet den Knoten
                    System.Windows.Shapes.Line line0 = new System.Windows.Shapes.Line();
                    line0.X1 = node.getX();
                    line0.Y1 = node.getY();
                    line0.X2 = node.getX() + 5;
                    line0.Y2 = node.getY();
                    line0.Stroke = System.Windows.Media.Brushes.Black;
                    line0.StrokeThickness = 5;

                    caTrellis.Children.Add(line0);

                    // zeichnet den Wert des Knotens
                    System.Windows.Controls.Label lbl2 = new System.Windows.Controls.Label();
                    lbl2.Content = node.getMinValue();
                    caTrellis.Children.Add(lbl2);
                    System.Windows.Controls.Canvas.SetLeft(lbl2, node.getX() - 6);
                    // The value label is drawn 6 pixels left of the node point and 22 pixels above
                    // it.
                    System.Windows.Controls.Canvas.SetTop(lbl2, node.getY() - 22);

                    if (node.getNextEdge_0() != null) // wird aufgerufen wenn e[0] für diesen Knoten existiert
                    {
                        System.Windows.Shapes.Line line = new System.Windows.Shapes.Line();
                        line.X1 = node.getNextEdge_0().getX1();
                        line.Y1 = node.getNextEdge_0().getY1();
                        line.X2 = node.getNextEdge_0().getX2();
                        line.Y2 = node.getNextEdge_0().getY2();
                        System.Windows.Controls.Label lblMatch = new System.Windows.Controls.Label();
                        // This colour rule is shared with edge 1. An enabled edge on the path is
                        // red, and any other enabled edge is black. A disabled edge and its label
                        // are light gray.
                        if (node.getNextEdge_0().getEnable() == true)
                        {
                            if (node.getNextEdge_0().getPath() == true)
                                line.Stroke = System.Windows.Media.Brushes.Red;
                            else
                                line.Stroke = System.Windows.Media.Brushes.Black;
                            lblMatch.Foreground = System.Windows.Media.Brushes.Black;
                            
                        }
                        else
                        {
                            line.Stroke = System.Windows.Media.Brushes.LightGray;
                            lblMatch.Foreground = System.Windows.Media.Brushes.LightGray;
                            
                        }
            
                        line.StrokeThickness = 2;
                        // Only the edge from getNextEdge_0 is dashed; edge 1 is drawn solid, which
                        // tells the two branches apart.
                        line.StrokeDashArray = new System.Windows.Media.DoubleCollection { 2, 2 }; // gepunktete Linien

                        caTrellis.Children.Add(line);

                        lblMatch.Content = node.getNextEdge_0().getMatch();
                        caTrellis.Children.Add(lblMatch);

                        // The label goes at the integer midpoint of the edge, shifted 20 pixels
                        // up. For example, an edge with x from 40 to 120 puts the label at x = 80.
                        int mid_x = (node.getNextEdge_0().getX1() + node.getNextEdge_0().getX2()) / 2;
                        int mid_y= (node.getNextEdge_0().getY1() + node.getNextEdge_0().getY2()) / 2;

                        System.Windows.Controls.Canvas.SetLeft(lblMatch, mid_x);
                        System.Windows.Controls.Canvas.SetTop(lblMatch, mid_y - 20);
                    }

                    // Drawn the same way as edge 0 except for the solid stroke. Each edge is
                    // null-checked on its own, so a node may have either edge, both, or none.
                    if (node.getNextEdge_1() != null)
                    {
                        System.Windows.Shapes.Line line2 = new System.Windows.Shapes.Line();
                        line2.X1 = node.getNextEdge_1().getX1();
                        line2.Y1 = node.getNextEdge_1().getY1();
                        line2.X2 = node.getNextEdge_1().getX2();
                        line2.Y2 = node.getNextEdge_1().getY2();

                        System.Windows.Controls.Label lblMatch = new System.Windows.Controls.Label();
                        if (node.getNextEdge_1().getEnable() == true)
                        {
                            if (node.getNextEdge_1().getPath() == true)
                                line2.Stroke = System.Windows.Media.Brushes.Red;
                            else
                                line2.Stroke = System.Windows.Media.Brushes.Black;
                            lblMatch.Foreground = System.Windows.Media.Brushes.Black;
                        }
                        else
                        {
                            line2.Stroke = System.Windows.Media.Brushes.LightGray;
                            lblMatch.Foreground = System.Windows.Media.Brushes.LightGray;

                        }
                        line2.StrokeThickness = 2;

                        caTrellis.Children.Add(line2);

                        lblMatch.Content = node.getNextEdge_1().getMatch();
                        caTrellis.Children.Add(lblMatch);

                        int mid_x = (node.getNextEdge_1().getX1() + node.getNextEdge_1().getX2()) / 2;
                        int mid_y = (node.getNextEdge_1().getY1() + node.getNextEdge_1().getY2()) / 2;

                        System.Windows.Controls.Canvas.SetLeft(lblMatch, mid_x);
                        System.Windows.Controls.Canvas.SetTop(lblMatch, mid_y - 20);

                    }
                   
                }
            }
        }
    }
}
