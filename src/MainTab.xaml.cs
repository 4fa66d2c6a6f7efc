/*
 * Drives the page that moves data between text, information bits and code bits. Letters are turned
 * into bits by the alphabet, optionally padded with zero tail bits, and encoded through the
 * state-table lookup. Code bits are decoded by building a trellis sized from the received length
 * and running the Viterbi search; the result fills the information-bit box, which can then be
 * split back into 5-bit letters. The text-changed handlers enable each button only when its source
 * box holds usable content, and all sizes come from the generator matrix of the encoder shared
 * through the App.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace Faltungskodierer
{
    /// <summary>
    /// Interaction logic for MainTab.xaml
    /// </summary>
    public partial class MainTab : Page
    {
        ArrayList inputBits;                      //contains input bits - arraylist is better for Trellis
        Trellis trellis;

        Alphabet alphabet;
        Viterbi viterbi;
        ArrayList words;      //contains the found codeword from viterbi as 01 21 22 array
        Encoding encode;

        App a;

        public MainTab()
        {
            InitializeComponent();
            a = (App)System.Windows.Application.Current;
            inputBits = new ArrayList();
            alphabet = new Alphabet();
            encode = new Encoding();
        }

        public void convertInputbitToArray(string input)
        {
            // Appends to the list rather than replacing it; the decode handler clears the list
            // before a repeat run. Each character is parsed on its own, so the text may hold
            // digits only.
            int length = input.Length;
            char[] chInput = input.ToCharArray();

            for (int i = 0; i < length; i++)
            {
                    inputBits.Add(Int32.Parse(chInput[i].ToString()));
            }
        }

        private void btnDecode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Resets the previous run so inputBits drops the old bits; on the first run the list
            // is still empty.
            if (trellis != null)
            {
                trellis.Clear();
                viterbi = null;
                inputBits.Clear();
            }

            convertInputbitToArray(tbB.Text);
            // The trellis gets one step per received group of row bits: with row = 2, ten received
            // bits give 5 steps. The same termination checkbox is passed to both the trellis and
            // the Viterbi search, so their tail handling agrees.
            trellis = new Trellis(inputBits.Count / a.encoder.generatorMatrix.GetLength(0), a.encoder.stateTable, a.encoder.generatorMatrix.GetLength(0), a.encoder.generatorMatrix.GetLength(1), cbTerm.IsChecked.Value);
            viterbi = new Viterbi(trellis, inputBits, (a.encoder.generatorMatrix.GetLength(1) - 1), cbTerm.IsChecked.Value);

            viterbi.execute();
            words = viterbi.getCodeWord();

            tbBStar.Text = viterbi.showCodeWord();
            // Enabled only after tbBStar is written, because that box's text-changed handler
            // disables this button on every change.
            btnShowTrellis.IsEnabled = true;
        }

        private void showPath_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ArrayList words = viterbi.getCodeWord();

            transformToLetters(words);
        }

        public string transformToLetters(ArrayList words)
        {
            String returnString = "";

            // Walks the list from its end, so the letters come out in reverse list order.
            for (int i = words.Count - 1; i >= 0; i--)
            {
                returnString += alphabet.getChar((string)words[i]);
            }

            return returnString;
        }

        private void btnShowTrellis_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            a.trellis = trellis;
            a.viterbi = viterbi;
            TrellisWindow tw = new TrellisWindow();
            tw.Show();
        }

        private void btnToText_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ArrayList tmpWords = new ArrayList(tbBStar.Text.ToArray());
            if (words == null)
                words = new ArrayList();
            words.Clear();
            int coutOfValues = tmpWords.Count;
            // With termination, the last column - 1 characters are the tail zeros that btnToBin
            // appends, so they are left out of the letter groups.
            if(cbTerm.IsChecked.Value)
            {
                coutOfValues -= (a.encoder.generatorMatrix.GetLength(1) - 1);
            }


            //A letter consists of 5 bits
            for(int i = 0; i < coutOfValues; i += 5)
            {
                // The status bar is reached through the first application window, cast to Window1.
                // An incomplete last group makes the index lookups throw; the catch then shows the
                // length message and drops that group. The status is written on every pass, so the
                // last group decides what is shown. Example: 12 bits without termination give two
                // letters, then i = 10 throws and the error text stays.
                Window1 w = (Window1)a.Windows[0];
                try
                {
                    string s = "";
                    
                    
                    s += tmpWords[i].ToString();
                    s += tmpWords[i+1].ToString();
                    s += tmpWords[i+2].ToString();
                    s += tmpWords[i+3].ToString();
                    s += tmpWords[i+4].ToString();
                   
                    words.Add(s);
                    w.sbText.Content = "Eingabefolge Korrekt";

                }
                catch(Exception ex)
                {
                    w.sbText.Content = "Länge der Eingabefolge Inkorrekt. Nicht jedes Zeichen konnte konvertiert werden";
                }
            }
            // Reversed because transformToLetters reads backwards; together the two steps give the
            // letters in bit order.
            words.Reverse();

            tbText.Text = transformToLetters(words);

        }

        private void tbBStar_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Any edit makes the shown trellis no longer match this box, so showing it stays
                // blocked until the next decode.
                btnShowTrellis.IsEnabled = false;
                if (tbBStar.Text == "")
                {
                    btnEncode.IsEnabled = false;
                    btnToText.IsEnabled = false;
                }
                else
                {
                    btnEncode.IsEnabled = true;
                    btnToText.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void tbB_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (tbB.Text == "") btnDecode.IsEnabled = false;
                else
                {
                    // Decoding needs whole groups of row received bits per step: with row = 2,
                    // "1101" enables the button and "110" does not.
                    if ((tbB.Text.Length % a.encoder.generatorMatrix.GetLength(0)) == 0)
                    {
                        btnDecode.IsEnabled = true;
                    }
                    else
                    {
                        btnDecode.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void tbB_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Marking the event handled drops the typed text, so only 0 and 1 reach the box.
            e.Handled = !ValidNumeric(e.Text);
            base.OnPreviewTextInput(e);
        }

        private void tbBStar_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = !ValidNumeric(e.Text);
            base.OnPreviewTextInput(e);
        }

        private bool ValidNumeric(string str)
        {
            // An empty string counts as valid.
            bool isValid = true;
            int len = str.Length;
            for (int i = 0; i < len; ++i)
            {
                char ch = str[i];
                isValid = isValid && ((ch.ToString() == "0") || (ch.ToString() == "1"));
            }
            return isValid;
        }

        private void tbText_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (tbText.Text == "") btnToBin.IsEnabled = false;
                else btnToBin.IsEnabled = true;
            }
            catch (Exception ex)
            {

            }
        }

        private void btnEncode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Rebuilt on every click so the lookup follows the current contents of the shared
            // state table.
            encode.convertStateTableToHashTable();
            string encodedString = encode.encode(tbBStar.Text);
            tbB.Text = encodedString;
        }

        private void btnToBin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string binaryString = alphabet.charToBinary(tbText.Text);
            string strZeros = "";
            // column - 1 zeros, such as "00" for column 3, flush the encoder memory back to the
            // all-zero state when termination is checked.
            for (int i = 0; i < a.encoder.generatorMatrix.GetLength(1) - 1; i++) strZeros += "0";

            if (cbTerm.IsChecked.Value) binaryString += strZeros;
            tbBStar.Text = binaryString;
        }

        private void tbText_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = !ValidText(e.Text);
            base.OnPreviewTextInput(e);
        }

        private bool ValidText(string str)
        {
            bool isValid = true;
            int len = str.Length;
            for (int i = 0; i < len; ++i)
            {
                char ch = str[i];
                // Accepts a character only if it is a letter and is not ß or an umlaut; any other
                // character blocks the whole input chunk.
                isValid = isValid && !(!Char.IsLetter(ch) || ch.ToString().Equals("ß") || ch.ToString().Equals("ö") || ch.ToString().Equals("ä") || ch.ToString().Equals("ü") || ch.ToString().Equals("Ö") || ch.ToString().Equals("Ä") || ch.ToString().Equals("Ü"));
            }
            return isValid;
        }
    }
}
