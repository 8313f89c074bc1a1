/*
 * Xamarin.Forms page with no logic of its own; its layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarhouseInSerialPage : ContentPage
    {
        public WarhouseInSerialPage()
        {
            // Loads the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
