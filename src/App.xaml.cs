using System.Windows;

namespace Faltungskodierer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shared by Encoding, Trellis and MainTab through Application.Current, so they all see the
        /// same tables.
        /// </summary>
        public ConvEncoder encoder = new ConvEncoder();
        public Trellis trellis;
        public Viterbi viterbi;
    }
}
