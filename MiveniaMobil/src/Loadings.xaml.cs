/*
 * Defines a Xamarin.Forms page whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Loadings : ContentPage
    {
        public Loadings()
        {
            // Builds the XAML controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
