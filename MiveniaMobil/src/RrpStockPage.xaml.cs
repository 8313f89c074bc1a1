/*
 * Stock report page; its content is loaded from the page's XAML at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class RrpStockPage : ContentPage
  {
    public RrpStockPage()
    {
      InitializeComponent();
    }
  }
}
