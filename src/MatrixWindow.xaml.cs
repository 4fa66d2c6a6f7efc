/*
 * Edits a working copy of the application encoder's generator matrix as a grid of one-character
 * text boxes that accept 0 or 1. Changing either size box clamps it to 2 through 15, swaps in an
 * all-zero matrix of the new size and rebuilds the grid. The save button reads the boxes back in
 * the order they were added, writes the values into the working matrix, hands that array to the
 * encoder and closes the window. Until then the encoder's matrix is not changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Faltungskodierer
{
    /// <summary>
    /// Interaktionslogik für MatrixWindow.xaml
    /// </summary>
    public partial class MatrixWindow : Window
    {
        private int[,] generatorMatrix; //Erzeugermatrix

        
        public MatrixWindow()
        {
            InitializeComponent();
            App a = (App)Application.Current;
            tbRow.Text = a.encoder.generatorMatrix.GetLength(0) + "";
            tbColumn.Text = a.encoder.generatorMatrix.GetLength(1) + "";
            // Cloning an int array copies its values, so edits stay local until saving. The clone
            // is taken after the size boxes are filled, so any zero matrix built by their change
            // handlers is replaced by the encoder's values.
            generatorMatrix = (int[,])a.encoder.generatorMatrix.Clone();
            drawMatrix();
        }

        //Erzeuge ein Tabelle mit der derzeit definierten Erzeugermatrix
        public void drawMatrix()
        {
            caMatrix.Children.Clear();
            // Each cell takes 25 pixels including a 5-pixel gap, with no gap after the last, so 3
            // columns need 70 pixels.
            int canvasHeight = generatorMatrix.GetLength(0) * 25 - 5;
            int canvasWidth = generatorMatrix.GetLength(1)  * 25 - 5;
            caMatrix.Height = canvasHeight;
            caMatrix.Width = canvasWidth;
            // Boxes are added row by row, left to right, and saveNewGMatrix depends on this order.
            for (int row = 0; row < generatorMatrix.GetLength(0); row++)
            {
                for (int col = 0; col < generatorMatrix.GetLength(1); col++)
                {
                    TextBox tb = new TextBox();
                    tb.Name = "m" + row + col;
                    tb.Text = generatorMatrix[row, col] + "";
                    tb.Height = 20;
                    tb.Width = 20;
                    tb.HorizontalContentAlignment=HorizontalAlignment.Center;
                    // One character plus the binary filter limits each cell to 0, 1 or empty.
                    tb.MaxLength = 1;
                    tb.PreviewTextInput += new TextCompositionEventHandler(tbMatrix_PreviewTextInput);
                    caMatrix.Children.Add(tb);
                    Canvas.SetLeft(tb, col * 25);
                    Canvas.SetTop(tb, row * 25);
                }
            }
            
        }

        //Nur positiv ganze Zahlen bei Erzeugermatrixgröße
        private void tbRow_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !ValidNumeric(e.Text);
            base.OnPreviewTextInput(e);
        }

         //Nur positiv ganze Zahlen bei Erzeugermatrixgröße
        private void tbColumn_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !ValidNumeric(e.Text);
            base.OnPreviewTextInput(e);
        }

        //Eingabefeld nur für Binärzahlen
        private void tbMatrix_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !BinaryValue(e.Text);
            base.OnPreviewTextInput(e);
        }

        //Binärzahlen: 0 und 1
        private bool BinaryValue(string str)
        {
            bool isOK = true;
            for (int i= 0, count= str.Length;i< count; i++)
            {
                char ch = str[i];
                isOK &= ch + "" == "0" || ch + "" =="1"; 
            }
            return isOK;
        }

        //Nur Ziffern erlaubt
        private bool ValidNumeric(string str)
        {
            bool isOK = true;
            for (int i = 0, count = str.Length; i < count; i++)
            {
                char ch = str[i];
                isOK &= char.IsDigit(ch);
            }
            return isOK;
        }

        //Erzeuge neue Erzeugermatrix und zeichne
        private void createGMatrix(int row, int column)
        {
            int[,] newMatrix = new int[row, column];
            newMatrix.Initialize();
            generatorMatrix = newMatrix;
            drawMatrix();
        }

        //Erzeuge neue Erzeugermatrix bei der Eingabe des Inputvektors
        private void tbColumn_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!tbRow.Text.Equals("") && !tbColumn.Text.Equals(""))
            {
                // Setting Text here raises this handler again, which builds the matrix for the
                // clamped value. The outer call then builds it once more, so typing 20 ends with
                // 15 columns.
                if (Convert.ToInt16(tbColumn.Text) < 2)
                    tbColumn.Text = "2";
                if (Convert.ToInt16(tbColumn.Text) > 15)
                    tbColumn.Text = "15";
                createGMatrix(Convert.ToInt16(tbRow.Text), Convert.ToInt16(tbColumn.Text));
            }
        }

        //Erzeuge neue Erzeugermatrix bei der Eingabe des Outputvektors
        private void tbRow_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!tbRow.Text.Equals("") && !tbColumn.Text.Equals(""))
            {
                // Applies the same clamp and rebuild to the row count.
                if (Convert.ToInt16(tbRow.Text) < 2)
                    tbRow.Text = "2";
                if (Convert.ToInt16(tbRow.Text) > 15)
                    tbRow.Text = "15";
                createGMatrix(Convert.ToInt16(tbRow.Text), Convert.ToInt16(tbColumn.Text));
            }
        }

      

        //Schließe Fenster und Speichere Erzeugermatrix
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            saveNewGMatrix();
           
        }

        //Speichere neue Erzeugermatrix
        private void saveNewGMatrix()
        {
            int column = 0;
            int row = 0;
            // column keeps counting across rows, and column % col gives the column index. row
            // advances after the last column, so with 3 columns children 0 to 5 fill (0,0), (0,1),
            // (0,2), (1,0), (1,1), (1,2).
            foreach (Object o in caMatrix.Children)
            {
                TextBox tb = (TextBox)o;
                // The cells always match the matrix's own size, even while a size box is empty.
                int col = generatorMatrix.GetLength(1);
                int r = generatorMatrix.GetLength(0);
                // A cleared cell counts as 0, like the cells of a newly sized matrix.
                generatorMatrix[row % r, column % col] = tb.Text.Equals("") ? 0 : Convert.ToInt16(tb.Text);
                if (column % col == col - 1)
                    row++;
                column++;
            }
            App a = (App)Application.Current;
            // The encoder receives this array itself, and ConvStudy reads its sizes on its next
            // run.
            a.encoder.generatorMatrix = generatorMatrix;
            this.Close();
        }
    }

}
