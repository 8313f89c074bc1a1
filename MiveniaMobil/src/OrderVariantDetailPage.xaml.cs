/*
 * Shows the lines of one order, fetched from ManageService by order header id, and lets the user
 * delete a line, change its quantity or filter the rows by item code. Each returned item becomes
 * one row if it has no variant lines, or one row per variant line; the flat list is cached in
 * detailList and bound to DetailList. After a successful load, delete or update, the totals are
 * fetched again from the service. Delete and update also set CalcTotal on the OrderVariantPage
 * that opened this page. Search filters only the cached list and makes no service call.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderVariantDetailPage : ContentPage
    {
        ManageService _service = new ManageService();
        public List<OrderDetailLocal> detailList { get; set; }
        public int OrderHeaderId { get; set; }
        /// <summary>
        /// The page that opened this one; its CalcTotal flag is set after each successful delete or
        /// update.
        /// </summary>
        OrderVariantPage _page;
        public OrderVariantDetailPage(int orderHeaderId, OrderVariantPage page)
        {
            InitializeComponent();
            OrderHeaderId = orderHeaderId;
            _page = page;
        }
        /// <summary>
        /// OnAppearing runs each time the page becomes visible, so the lines and totals are fetched
        /// again every time, not only once.
        /// </summary>
        protected override async void OnAppearing()
        {
            List<OrderDetailLocal> list = new List<OrderDetailLocal>();
            var lines = await _service.GetOrderLine(OrderHeaderId);
            if (lines.IsSuccess)
            {
                foreach (var item in lines.Data)
                {
                    // An item with no variant lines becomes one row with empty size and color, its
                    // LineRecId as RecId, and Variant false.
                    if (item.Lines.Count == 0)
                    {
                        OrderDetailLocal detail = new OrderDetailLocal();
                        detail.Size = "";
                        detail.Color = "";
                        detail.ItemCode = item.ItemCode;
                        detail.Qty = item.Quantity;
                        detail.RecId = item.LineRecId;
                        detail.Variant = false;
                        list.Add(detail);
                    }
                    else
                    {
                        // Each variant line becomes its own row that repeats the item's ItemCode;
                        // an item with three variant lines gives three rows. RecId holds
                        // LineVariantId here, and Variant true tells the delete and update calls
                        // which kind of id they receive.
                        foreach (var variantLine in item.Lines)
                        {
                            OrderDetailLocal detail = new OrderDetailLocal();
                            detail.Size = variantLine.Size;
                            detail.RecId = variantLine.LineVariantId;
                            detail.Color = variantLine.ColorName;
                            detail.Qty = variantLine.VQty;
                            detail.ItemCode = item.ItemCode;
                            detail.Variant = true;
                            list.Add(detail);
                        }
                    }
                }
                // The cache and the displayed source start as the same full list; search later
                // replaces only the displayed source.
                detailList = list;
                DetailList.ItemsSource = list;
                await GetCalcTotal();
            }
            else
            {
                await DisplayAlert("Hata", lines.ErrorMessage, "Tamam");
                // When the load fails, the page is closed after the alert.
                await Navigation.PopAsync();
            }
        }

        private void ItemList_Invoked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Totals come from the service and are not summed from the rows. Quantity uses N0, so it
        /// has no decimals, and amounts use the culture's N format. On failure the labels keep
        /// their previous values.
        /// </summary>
        public async Task GetCalcTotal()
        {
            var result = await _service.GetCalcTotals(OrderHeaderId);
            if (result.IsSuccess)
            {
                lblQty.Text = result.Data.TotalQty.ToString("N0");
                lblSubTotal.Text = result.Data.TotalPrice.ToString("N") + " TL";
                lblTaxTotal.Text = result.Data.TaxTotal.ToString("N") + "TL";
                lblGrandTotal.Text = result.Data.GrandTotal.ToString("N") + "TL";
            }
        }


        /// <summary>
        /// The tapped row arrives as the MenuItem's CommandParameter. DeleteOrderLine returns the
        /// order's remaining lines, which are flattened with the same rules as in OnAppearing. The
        /// loading overlay is hidden on both success and failure.
        /// </summary>
        private async void ItemList_Clicked(object sender, EventArgs e)
        {
            loadings.IsVisible = true;
            OrderDetailLocal local = (sender as MenuItem).CommandParameter as OrderDetailLocal;
            var result = await _service.DeleteOrderLine(local.RecId, local.Variant, OrderHeaderId);
            if (result.IsSuccess)
            {
                List<OrderDetailLocal> list = new List<OrderDetailLocal>();
                foreach (var item in result.Data)
                {
                    if (item.Lines.Count == 0)
                    {
                        OrderDetailLocal detail = new OrderDetailLocal();
                        detail.Size = "";
                        detail.Color = "";
                        detail.ItemCode = item.ItemCode;
                        detail.Qty = item.Quantity;
                        detail.RecId = item.LineRecId;
                        detail.Variant = false;
                        list.Add(detail);
                    }
                    else
                    {
                        foreach (var variantLine in item.Lines)
                        {
                            OrderDetailLocal detail = new OrderDetailLocal();
                            detail.Size = variantLine.Size;
                            detail.RecId = variantLine.LineVariantId;
                            detail.Color = variantLine.ColorName;
                            detail.Qty = variantLine.VQty;
                            detail.ItemCode = item.ItemCode;
                            detail.Variant = true;
                            list.Add(detail);
                        }
                    }
                }
                detailList = list;
                // Binding the full list shows every row again, even if search text is still
                // entered.
                DetailList.ItemsSource = list;
                // Flags the calling page to recompute its totals, and refreshes this page's totals.
                _page.CalcTotal = true;
                await GetCalcTotal();
            }
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
            }
            loadings.IsVisible = false;
        }

        private void btnLineUpdate_Focused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Sends the row's current Qty as the new quantity for its line or variant id. The loading
        /// overlay covers the service call and is hidden afterwards in every branch.
        /// </summary>
        private async void btnLineUpdate_Clicked(object sender, EventArgs e)
        {
            loadings.IsVisible = true;
            OrderDetailLocal local = (OrderDetailLocal)(sender as Button).CommandParameter;
            // A quantity of zero is refused with an alert and never reaches the service.
            if (local.Qty != 0)
            {
                var result = await _service.UpdateOrderLine(local.RecId, local.Variant, local.Qty, OrderHeaderId);
                if (result.IsSuccess)
                {
                    await this.DisplayToastAsync("Güncelleme Başarılı");
                    // As after a delete, the calling page is flagged and this page's totals refreshed.
                    _page.CalcTotal = true;
                    await GetCalcTotal();
                }
                else
                {
                    await DisplayAlert("Güncelleme Başarısız", result.ErrorMessage, "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Hata", "Miktar 0 Olarak Güncellenmez", "Tamam");
            }
            loadings.IsVisible = false;
        }

        /// <summary>
        /// Filters by a case-sensitive substring of ItemCode. For example, "AB" matches "XAB1" but
        /// not "ab2". Empty search text restores the full cached list.
        /// </summary>
        private void SearchProduct_SearchButtonPressed(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(SearchProduct.Text))
            {
                List<OrderDetailLocal> newlist = detailList.Where(x => x.ItemCode.Contains(SearchProduct.Text)).ToList();
                DetailList.ItemsSource = newlist;
            }
            else
            {
                DetailList.ItemsSource = detailList;
            }

        }
    }
}
