/*
 * Measures how often Viterbi decoding still recovers a typed text after 1 to 40 bits of its
 * convolutional code are flipped, and shows the result as a bar chart. btRun_Click turns the text
 * into five-bit groups, can append zeros, encodes the bits into inputBits and starts calculate on
 * a worker thread. For each error count, calculate runs 100 trials, each on a corrupted copy with
 * a new Trellis and Viterbi, and counts exact recoveries in errorList. Progress and the final
 * chart go to the UI thread through the Dispatcher. inputBits, binary and errorList are shared, so
 * a new run is refused while the worker is alive.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Threading;

namespace Faltungskodierer
{
    /// <summary>
    /// Interaktionslogik für ConvStudy.xaml
    /// </summary>
    public partial class ConvStudy : Page
    {
        private Alphabet alphabet;
        private Encoding encode;
        private ArrayList inputBits;
        private string binary;
        private string inputLetters = "";
        private Trellis trellis;
        private Viterbi viterbi;
        private ArrayList words;
        private Random rand;
        /// <summary>
        /// Index n-1 holds how many of the 100 trials with n flipped bits decoded correctly, so
        /// each value is also a percentage.
        /// </summary>
        private int[] errorList;
        /// <summary>
        /// These are copied from the check boxes on the UI thread, because the worker thread may
        /// not read WPF controls.
        /// </summary>
        private bool term, bundel;
        private Thread thread;

        private App a;

        public ConvStudy()
        {
            InitializeComponent();
            a=(App)Application.Current;
            rand = new Random();
            encode = new Encoding();
            alphabet = new Alphabet();
            inputBits = new ArrayList();
            errorList = new int[40];
            errorList.Initialize();
            drawAxis();
        }

        //Konvertiert die zubearbeitenden Eingabebits in ein ArrayList
        public void convertInputbitToArray(string input)
        {
            // Each character is parsed as one digit and appended. The list is not cleared here, so
            // btRun_Click empties it before a rerun.
            int length = input.Length;
            char[] ch = input.ToCharArray();
            for (int i = 0; i < length; i++)
            {
                inputBits.Add(int.Parse(ch[i] + ""));
            }
        }

        //Bits->(Binär)Zeichen->Buchstaben
        public string transformToLetters(ArrayList words)
        {
            string strWords = "";
            // Walks the list from its last entry to its first, so the last group becomes the first
            // letter. Groups unknown to the alphabet add nothing.
            for (int i = words.Count - 1; i >= 0; i--)
                strWords += alphabet.getChar((string)words[i]);
            return strWords;
        }

        //Erzeuge Fehler in der Eingabefolge
        public ArrayList makeErrors(ArrayList input, int numberOfErrors,bool bundle)
        {
            // Works on a copy. Its elements are boxed ints that get replaced, not changed, so the
            // caller's list keeps its bits.
            ArrayList cloneInput = (ArrayList)input.Clone();
            int size = cloneInput.Count;
            Hashtable ht = new Hashtable();

            int position = rand.Next(size);
            ht.Add(position, null);

            //Diskrete Verteilung
            if (!bundle)
            {
                for (int i = 0; i < numberOfErrors; i++)
                {
                    // Adding 1 modulo 2 flips the bit: 0 becomes 1 and 1 becomes 0. The next
                    // position is redrawn until ht does not yet hold it, so numberOfErrors
                    // distinct bits change. One more free position is drawn after the last flip,
                    // so the input needs more bits than numberOfErrors.
                    cloneInput[position] = ((int)cloneInput[position] + 1) % 2;
                    position = rand.Next(size);
                    if (!ht.ContainsKey(position))
                    {
                        ht.Add(position, null);
                    }
                    else
                    {
                        while (ht.ContainsKey(position))
                            position = rand.Next(size);
                        ht.Add(position, null);
                    }

                }
            }
            //Gruppierte Verteilung
            else
            {
                // The burst start comes from 0 to size minus numberOfErrors minus 1, so the run
                // fits. With 100 bits and 5 errors, the start is at most 94 and the last flipped
                // index at most 98.
                position = rand.Next(size - numberOfErrors);
                for (int i = position; i < numberOfErrors + position; i++)
                {
                    cloneInput[i] = ((int)cloneInput[i] + 1) % 2;
                }
            }
            return cloneInput;
        }

        //Start der Berechnung bei Click auf die Schaltfläche
        private void btRun_Click(object sender, RoutedEventArgs e)
        {
            // The worker shares the lists and counts below, so a run still going is left alone.
            if (thread != null && thread.IsAlive)
                return;
            // A previous run leaves its trellis, code bits and counts behind, and they are reset
            // so the new run starts from zero.
            if (trellis != null)
            {
                trellis.Clear();
                viterbi = null;
                inputBits.Clear();
                for(int i=0;i<40;i++)
                {
                    errorList[i] = 0;
                }
            }
            pbProgress.Value = 0;
            binary = alphabet.charToBinary(tbLetter.Text);
            string zeros = "";
            // Adds one zero per generator-matrix column beyond the first, for example two zeros
            // for three columns. The same count goes to Viterbi as its third argument.
            for (int i = 0; i < a.encoder.generatorMatrix.GetLength(1) - 1; i++)
            {
                zeros += "0";
            }
            if (cbTerm.IsChecked.Value)
                binary = binary + "" + zeros;
            encode.convertStateTableToHashTable();
            string encoded = encode.encode(binary);
            convertInputbitToArray(encoded);
            term = cbTerm.IsChecked.Value;
            bundel = cbBundel.IsChecked.Value;
            thread = new Thread(calculate);
            thread.Start();
        }

        //Berechnung
        public void calculate()
        {
            // 4000 decodes in all: 100 trials for each error count from 1 to 40.
            for (int bits = 1; bits <= 40; bits++)
            {
                for (int tests = 0; tests < 100; tests++)
                {
                    if (words != null)
                    {
                        words.Clear();
                        viterbi = null;
                        trellis = null;
                    }
                    // Each trial gets a new trellis. Its step count is the code length divided by
                    // the matrix row count, so 120 code bits with 2 rows give 60 steps.
                    trellis = new Trellis(inputBits.Count / a.encoder.generatorMatrix.GetLength(0),
                                          a.encoder.stateTable,
                        a.encoder.generatorMatrix.GetLength(0),
                                          a.encoder.generatorMatrix.GetLength(1), term);
                    // Each trial corrupts a fresh copy of inputBits, so errors never build up
                    // between trials.
                    viterbi = new Viterbi(trellis, makeErrors(inputBits, bits, bundel), a.encoder.generatorMatrix.GetLength(1) - 1, term);
                    viterbi.setConv(false);
                    viterbi.execute();
                    viterbi.getCodeWord();
                    // Only the first binary.Length decoded bits are compared. When termination is
                    // on, these include the appended zeros.
                    string code = viterbi.showCodeWord().Substring(0, binary.Length);

                    if (binary.Equals(code))
                    {
                        // A trial counts only when every compared bit matches; one flipped bit is
                        // stored at index 0.
                        errorList[bits - 1]++;
                    }
                    // Progress is queued to the UI thread because the worker may not touch
                    // pbProgress directly.
                    Dispatcher.BeginInvoke(new Action(() => pbProgress.Value = pbProgress.Value + 1));
                }

            }
            this.Dispatcher.BeginInvoke(new Action(() => drawChart()));
        }

        //Konvertiert ein ArrayList in ein String
        public string inputtoString(ArrayList cloneInput)
        {
            string input = "";
            for (int i = 0; i < cloneInput.Count; i++)
            {
                input += cloneInput[i].ToString();
            }
            return input;
        }

        //Zeichne Graph
        public void drawAxis()
        {

        //Zeichne Pfeil
            Line ArrowRight = new Line();
            ArrowRight.X1 = 40;
            ArrowRight.Y1 = 20;
            ArrowRight.X2 = 44;
            ArrowRight.Y2 = 26;
            ArrowRight.Stroke = System.Windows.Media.Brushes.Black;
            ArrowRight.StrokeThickness = 2;
            caChart.Children.Add(ArrowRight);

            Line ArrowLeft = new Line();
            ArrowLeft.X1 = 40;
            ArrowLeft.Y1 = 20;
            ArrowLeft.X2 = 36;
            ArrowLeft.Y2 = 26;
            ArrowLeft.Stroke = System.Windows.Media.Brushes.Black;
            ArrowLeft.StrokeThickness = 2;
            caChart.Children.Add(ArrowLeft);

            Line AxisY = new Line();
            AxisY.X1 = 40;
            AxisY.Y1 = 20;
            AxisY.X2 = 40;
            AxisY.Y2 = 350;
            AxisY.Stroke = System.Windows.Media.Brushes.Black;
            AxisY.StrokeThickness = 2;
            caChart.Children.Add(AxisY);
            
        //Zeichne Skalierung für Y-Achse
            for (int i = 100; i >= 0; i-=5)
            {
                Line SY = new Line();
                SY.X1 = 35;
                SY.Y1 = i * 3 + 40;
                SY.X2 = 40;
                SY.Y2 = i * 3 + 40;
                SY.Stroke = System.Windows.Media.Brushes.Black;
                SY.StrokeThickness = 1;
                caChart.Children.Add(SY);

                Label l = new Label();
                // Pads labels to two digits: 5 gives 05; 45 gives 045, trimmed to 45; 100 gives
                // 0100, trimmed to 10 and then given back its 0. The 0 label stays blank where the
                // axes meet.
                string number = "0" + (100-i).ToString();
                if (100 - i >= 10)
                    number = number.Substring(1, 2);
                if ((100 - i) == 100)
                    number = number + "0";
                if ((100 - i) == 0)
                    number = "";
                l.Content = number;
                l.Foreground = System.Windows.Media.Brushes.Black;
                caChart.Children.Add(l);
                Canvas.SetLeft(l, 7);
                Canvas.SetTop(l, i * 3 + 26);

            }

        //Zeichne X-Achse
            Line AxisX = new Line();
            AxisX.X1 = 30;
            AxisX.Y1 = 340;
            AxisX.X2 = 740;
            AxisX.Y2 = 340;
            AxisX.Stroke = System.Windows.Media.Brushes.Black;
            AxisX.StrokeThickness = 2;
            caChart.Children.Add(AxisX);

        //Zeichne Pfeile
            Line AXArrowRight = new Line();
            AXArrowRight.X1 = 740;
            AXArrowRight.Y1 = 340;
            AXArrowRight.X2 = 734;
            AXArrowRight.Y2 = 344;
            AXArrowRight.Stroke = System.Windows.Media.Brushes.Black;
            AXArrowRight.StrokeThickness = 2;
            caChart.Children.Add(AXArrowRight);

            Line AXArrowLeft = new Line();
            AXArrowLeft.X1 = 740;
            AXArrowLeft.Y1 = 340;
            AXArrowLeft.X2 = 734;
            AXArrowLeft.Y2 = 336;
            AXArrowLeft.Stroke = System.Windows.Media.Brushes.Black;
            AXArrowLeft.StrokeThickness = 2;
            caChart.Children.Add(AXArrowLeft);

         //Beschriftung der X-Achse
            for (int i = 1; i <= 40; i++)
            {
                Line SX = new Line();
                SX.X1 = i*17+40;
                SX.Y1 = 340;
                SX.X2 = i*17+40;
                SX.Y2 = 345;
                SX.Stroke = System.Windows.Media.Brushes.Black;
                SX.StrokeThickness = 1;
                caChart.Children.Add(SX);

                Label l = new Label();
                string number = "0" + (i).ToString();
                if (i >= 10)
                    number = number.Substring(1, 2);
                l.Content = number;
                l.Foreground = System.Windows.Media.Brushes.Black;
                caChart.Children.Add(l);
                Canvas.SetLeft(l, i * 17 + 29);
                Canvas.SetTop(l, 340);

            }
            Label ux = new Label();
            ux.Content = "Fehleranzahl in Bit";
            ux.Foreground = System.Windows.Media.Brushes.Black;
            caChart.Children.Add(ux);
            Canvas.SetLeft(ux, 640);
            Canvas.SetTop(ux, 355);
            Label uy = new Label();
            uy.Content = "Fehlerkorrekturrate in %";
            uy.Foreground = System.Windows.Media.Brushes.Black;
            caChart.Children.Add(uy);
            Canvas.SetLeft(uy, 330);
            Canvas.SetTop(uy, 10);
        }

        //Zeichne Balkendiagramm
        public void drawChart()
        {
            // Removes everything and redraws the axes, so bars from an earlier run do not remain.
            caChart.Children.Clear();
            drawAxis();
            for (int i = 0; i < 40; i++)
            {
                Rectangle r = new Rectangle();
                // Uses the same 3 pixels per count as the Y scale, with the top at 340 minus the
                // height so bars stand on the X axis. 100 correct trials reach y 40, the 100
                // percent tick.
                r.Height = errorList[i]*3;
                r.Width = 12;
                r.Fill = System.Windows.Media.Brushes.LimeGreen;
                r.Stroke = System.Windows.Media.Brushes.DarkGray;
                r.StrokeThickness = 1;
                r.ToolTip = errorList[i].ToString();
                caChart.Children.Add(r);
                // Bar index i belongs to error count i+1, whose tick is at i*17+57. Starting at
                // i*17+51 with width 12 centres the bar on that tick.
                Canvas.SetLeft(r, i * 17 + 40+ 17 - 6);
                Canvas.SetTop(r, 340 - (errorList[i]*3));
            }
        }

        //Freigabe des Buttons für die Berechnung
        private void tbLetter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged can fire while the page is still loading, before btRun exists. A run
            // needs at least 10 characters, that is 50 bits before coding.
            if (btRun != null)
            {
                if (tbLetter.Text.Length >= 10)
                {
                    btRun.IsEnabled = true;
                }
                else
                {
                    btRun.IsEnabled = false;
                }
            }
        }

        //Nur gültige Zeichen des Alphabets zulassen
        private void tbLetter_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !ValidText(e.Text);
            base.OnPreviewTextInput(e);
        }

        private bool ValidText(string str)
        {
            bool isOK = true;
            for (int i = 0, count = str.Length; i < count; i++)
            {
                char ch = str[i];
                // Only letters pass. ß and the umlauts are excluded because the alphabet has no
                // code for them. Input of several characters is rejected if any character fails.
                isOK &= char.IsLetter(ch) && !(ch + "").Equals("ß") && !(ch + "").Equals("ö") && !(ch + "").Equals("ä") && !(ch + "").Equals("ü") && !(ch + "").Equals("Ö") && !(ch + "").Equals("Ä") && !(ch + "").Equals("Ü");
            }
            return isOK;
        }
    }
}
