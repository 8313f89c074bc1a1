/*
 * Shows the detail lines of one header, loaded from ManageService using the id given to the
 * constructor. The user can delete a line, save a line's quantities, or filter the list by item
 * code. Each successful fetch binds the lines and also keeps them in GetList, so the search
 * handlers filter that copy without calling the service again. A failed fetch shows the error and
 * pops the modal stack, so the page is meant to be shown modally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _140PageDetail : ContentPage
    {
        public int HeaderId { get; set; }
        /// <summary>
        /// Holds the last full list fetched; search results are taken from it, and it is restored
        /// when the search box is cleared.
        /// </summary>
        public List<_140Imr> GetList { get; set; }
        ManageService service = new ManageService();
        public _140PageDetail(int headerId)
        {
            InitializeComponent();
            HeaderId = headerId;
        }
        /// <summary>
        /// Runs each time the page appears, so the lines are fetched again whenever the page comes
        /// back into view.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var result = await service.Get_140Detail(HeaderId);
            if (result.IsSuccess)
            {
                ItemsList.ItemsSource = result.Data;
                GetList = result.Data;
            }
            else
            {
                await DisplayAlert("Bilgi Bulunamadı", result.ErrorMessage, "Tamam");
                await Navigation.PopModalAsync();
            }
        }

        private async void ItemList_Invoked(object sender, EventArgs e)
        {
            loadingGrid.IsVisible = true;
             var line = (sender as SwipeItem).CommandParameter as _140Imr;
            var result = await service._140DeleteLine(line.RecId);
            if (result.IsSuccess)
            {
                // After a delete, the whole list is fetched again instead of removing the row
                // locally, so the view and GetList match the service.
                var foundList = await service.Get_140Detail(HeaderId);
                if (foundList.IsSuccess)
                {
                    ItemsList.ItemsSource = foundList.Data;
                    GetList = foundList.Data;
                }
                else
                {
                    await DisplayAlert("Bilgi Bulunamadı", foundList.ErrorMessage, "Tamam");
                    await Navigation.PopModalAsync();
                }
            }
            else
            {
                await DisplayAlert("Hata", result.Message, "Tamam");
            }
            loadingGrid.IsVisible = false;
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            loadingGrid.IsVisible = true;
            var line = (sender as Button).CommandParameter as _140Imr;
            // TopQty is sent as PackegedQty and KiloQty as Qty, both read from the line bound to
            // the tapped button.
            Mivenia.Mobil.Model.PostModel._140ImrPut post = new Mivenia.Mobil.Model.PostModel._140ImrPut();
            post.lineId = line.RecId;
            post.PackegedQty = line.TopQty;
            post.Qty = line.KiloQty;
            var result = await service._140LineUpdate(post);
            if (result.IsSuccess)
            {
                loadingGrid.IsVisible = false;
            }
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                loadingGrid.IsVisible = false;
            }
        }
        private async void btnModalClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            var txt = sender as Entry;
            // The selection is queued on the main thread; with text "12" the cursor goes to 0 and
            // two characters are selected, so typing replaces the value.
            Dispatcher.BeginInvokeOnMainThread(() =>
            {
                txt.CursorPosition = 0;
                txt.SelectionLength = txt.Text != null ? txt.Text.Length : 0;
            });

        }

        private void SeachItem_SearchButtonPressed(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(SeachItem.Text))
            {
                // The match is a case-sensitive substring test on ItemCode: "AB" keeps "XAB1" but
                // not "xab1".
                var list = GetList.Where(x => x.ItemCode.Contains(SeachItem.Text)).ToList();
                ItemsList.ItemsSource = list;
            }
            else
            {
                ItemsList.ItemsSource = GetList;
            }
        }
        private void SeachItem_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only emptying the box restores the full list; other edits wait for the search
            // button.
            if (SeachItem.Text.Length == 0)
            {
                ItemsList.ItemsSource = GetList;
            }
        }

    }

}
