/*
 * Main window that sets the generator matrix shared through the application's encoder and draws it
 * on a canvas as a bracketed grid. The constructor and three menu handlers each build a fixed
 * matrix, store it on a.encoder, then call drawMatrix, which always reads from the encoder and not
 * from the local field. A button opens a modal matrix dialog and redraws after it closes. Menu
 * items close the window and switch between two tabs. Viterbi reads the same shared matrix, so the
 * matrix chosen here sets the group size and node keys of the next decode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;


namespace Faltungskodierer
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Last matrix built by this window; drawMatrix ignores it and reads the encoder's copy
        /// instead.
        /// </summary>
        private int[,] generatorMatrix;
        private App a;

        public Window1()
        {
            InitializeComponent();
            // Default matrix with 3 rows and 4 columns, the same as the first menu preset.
            generatorMatrix = new int[3, 4];

            generatorMatrix[0, 0] = 1;
            generatorMatrix[0, 1] = 0;
            generatorMatrix[0, 2] = 1;
            generatorMatrix[0, 3] = 1;
            generatorMatrix[1, 0] = 1;
            generatorMatrix[1, 1] = 1;
            generatorMatrix[1, 2] = 0;
            generatorMatrix[1, 3] = 1;
            generatorMatrix[2, 0] = 1;
            generatorMatrix[2, 1] = 1;
            generatorMatrix[2, 2] = 1;
            generatorMatrix[2, 3] = 1;
            
            a = (App) App.Current;    
            // Must be set before drawMatrix, which reads the dimensions and values from the
            // encoder.
            a.encoder.generatorMatrix = generatorMatrix;
            drawMatrix();
            
        }

        private void btnChangeMatrix_Click(object sender, RoutedEventArgs e)
        {
            MatrixWindow m = new MatrixWindow();
            // ShowDialog blocks until the dialog closes, so the redraw shows whatever matrix the
            // encoder holds afterwards.
            m.ShowDialog();
            this.drawMatrix();
        }

        /// <summary>
        /// Rebuilds the canvas from scratch: clears it, sizes it to the matrix, then adds the
        /// label, both brackets and one label per entry.
        /// </summary>
        public void drawMatrix()
        {
            this.caMatrix.Children.Clear();

            // Each row and column takes 15 pixels plus margins: a 3 by 4 matrix gives height 75
            // and width 110.
            int height = a.encoder.generatorMatrix.GetLength(0) * 15 + 30;
            int width = a.encoder.generatorMatrix.GetLength(1) * 15 + 50;

            this.caMatrix.Height = height;
            this.caMatrix.Width = width;

            Label l = new Label();
            l.Content = "G = ";
            this.caMatrix.Children.Add(l);
            Canvas.SetLeft(l, 2);
            // Centres the "G = " label vertically: for height 75 the top is 37 minus 8, so 29.
            Canvas.SetTop(l, height / 2 - 8);

            // Left bracket: a vertical stroke at x 33 with short serifs at top and bottom pointing
            // right.
            Line line = new Line();
            line.X1 = 33;
            line.Y1 = 15;
            line.X2 = 33;
            line.Y2 = height - 5;
            line.StrokeThickness = 2;
            line.Stroke = Brushes.Black;
            this.caMatrix.Children.Add(line);

            line = new Line();
            line.X1 = 33;
            line.Y1 = 16;
            line.X2 = 39;
            line.Y2 = 16;
            line.StrokeThickness = 2;
            line.Stroke = Brushes.Black;
            this.caMatrix.Children.Add(line);

            line = new Line();
            line.X1 = 33;
            line.Y1 = height - 6;
            line.X2 = 39;
            line.Y2 = height - 6;
            line.StrokeThickness = 2;
            line.Stroke = Brushes.Black;
            this.caMatrix.Children.Add(line);

            // Right bracket mirrors the left one, 12 pixels in from the right edge, with serifs
            // pointing left.
            Line line2 = new Line();
            line2.X1 = width - 12;
            line2.Y1 = 15;
            line2.X2 = width - 12;
            line2.Y2 = height - 5;
            line2.StrokeThickness = 2;
            line2.Stroke = Brushes.Black;
            this.caMatrix.Children.Add(line2);

            line2 = new Line();
            line2.X1 = width - 12;
            line2.Y1 = 16;
            line2.X2 = width - 18;
            line2.Y2 = 16;
            line2.StrokeThickness = 2;
            line2.Stroke = Brushes.Black;
            this.caMatrix.Children.Add(line2);

            line2 = new Line();
            line2.X1 = width - 12;
            line2.Y1 = height - 6;
            line2.X2 = width - 18;
            line2.Y2 = height - 6;
            line2.StrokeThickness = 2;
            line2.Stroke = Brushes.Black;
            this.caMatrix.Children.Add(line2);
            

            for (int j = 0; j < a.encoder.generatorMatrix.GetLength(0); j++)
            {
                for (int i = 0; i < a.encoder.generatorMatrix.GetLength(1); i++)
                {
                    Label l2 = new Label();
                    // Names join row and column indices, so row 0, column 2 becomes "m02".
                    l2.Name = "m" + j + i;
                    l2.Content = a.encoder.generatorMatrix[j, i].ToString();
                    this.caMatrix.Children.Add(l2);
                    Canvas.SetLeft(l2, i*15+35);
                    Canvas.SetTop(l2, j*15+15);
                }

               

            }
        }

        private void mClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void mTab1_Click(object sender, RoutedEventArgs e)
        {
            // Both tabs are set explicitly so only the chosen one stays selected.
            tab1.IsSelected = true;
            tab2.IsSelected = false;
        }

        private void mTab2_Click(object sender, RoutedEventArgs e)
        {
            tab2.IsSelected = true;
            tab1.IsSelected = false;
        }

        private void mG1_Click(object sender, RoutedEventArgs e)
        {
            // First preset, identical to the constructor's default.
            generatorMatrix = new int[3, 4];

            generatorMatrix[0, 0] = 1;
            generatorMatrix[0, 1] = 0;
            generatorMatrix[0, 2] = 1;
            generatorMatrix[0, 3] = 1;
            generatorMatrix[1, 0] = 1;
            generatorMatrix[1, 1] = 1;
            generatorMatrix[1, 2] = 0;
            generatorMatrix[1, 3] = 1;
            generatorMatrix[2, 0] = 1;
            generatorMatrix[2, 1] = 1;
            generatorMatrix[2, 2] = 1;
            generatorMatrix[2, 3] = 1;

            a = (App)App.Current;
            a.encoder.generatorMatrix = generatorMatrix;
            drawMatrix();
        }

        private void mG2_Click(object sender, RoutedEventArgs e)
        {
            // Second preset has 2 rows, so each decoding step reads 2 received bits, and 3
            // columns, so node keys are 2 characters long.
            generatorMatrix = new int[2, 3];

            generatorMatrix[0, 0] = 1;
            generatorMatrix[0, 1] = 0;
            generatorMatrix[0, 2] = 1;
            generatorMatrix[1, 0] = 1;
            generatorMatrix[1, 1] = 1;
            generatorMatrix[1, 2] = 1;
            a = (App)App.Current;
            a.encoder.generatorMatrix = generatorMatrix;
            drawMatrix();
        }

        private void mG3_Click(object sender, RoutedEventArgs e)
        {
            // Third preset has 3 rows and 3 columns, giving 3 bits per step and 2-character node
            // keys.
            generatorMatrix = new int[3, 3];

            generatorMatrix[0, 0] = 1;
            generatorMatrix[0, 1] = 1;
            generatorMatrix[0, 2] = 1;
            generatorMatrix[1, 0] = 1;
            generatorMatrix[1, 1] = 0;
            generatorMatrix[1, 2] = 0;
            generatorMatrix[2, 0] = 1;
            generatorMatrix[2, 1] = 0;
            generatorMatrix[2, 2] = 1;
            a = (App)App.Current;
            a.encoder.generatorMatrix = generatorMatrix;
            drawMatrix();
        }
    }
}
