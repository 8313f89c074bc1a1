/*
 * Shows a list of report menu entries and, when one is tapped, opens the matching report page as a
 * modal. The entry list is rebuilt each time the page appears.
 */
using Mivenia.Mobil.Model.Tool;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ReportPage : ContentPage
  {
    public ObservableCollection<MainMenuModel> SetMenus { get; set; }
    public ReportPage()
    {
      InitializeComponent();
    }
    protected override void OnAppearing()
    {
      SetMenu();
      base.OnAppearing();
    }
    public void SetMenu()
    {
      // A new collection replaces any earlier one, so the list control is bound to it again right
      // after.
      SetMenus = new ObservableCollection<MainMenuModel>()
             {
               new MainMenuModel() { Title="Stok Raporu",Param="StockRapor",BgImageSource="addshort.png" },
             
             };
      ReportList.ItemsSource = SetMenus;
    }

    private async void ReportList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      MainMenuModel menu = e.SelectedItem as MainMenuModel;
      // A null selection or any Param other than "StockRapor" is ignored.
      if (menu != null && menu.Param == "StockRapor")
      {
        await Navigation.PushModalAsync(new RrpStockPage());
      }
    }
  }
}
