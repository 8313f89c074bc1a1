/*
 * Lets the user split a receipt line's total quantity across work orders. On appearing it resets
 * the selection, loads the work orders for the inventory item and receipt line through the
 * service, and binds them to the list. If the load fails it shows an alert and closes the modal
 * page. Each order's button records the quantity entered for that order, as long as the unassigned
 * remainder in EntryTotalQty stays non-negative. When the remainder reaches zero, or the close
 * button is pressed, the collected picks are raised through the _SelectWorkOrder event and the
 * page pops itself, so it must be shown modally.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrderPage : ContentPage
    {
        public int InventoryID { get; set; }
        public int ReceiptLineID { get; set; }
        public decimal TotalQty { get; set; }
        /// <summary>
        /// Quantity not yet assigned to any order; it starts at TotalQty each time the page
        /// appears.
        /// </summary>
        public decimal EntryTotalQty { get; set; }
        public event EventHandler<List<SelectWorkOrder>> _SelectWorkOrder;
        /// <summary>
        /// Holds at most one entry per RecId, because a repeat tap on an order replaces its earlier
        /// entry.
        /// </summary>
        public List<SelectWorkOrder> _selectWorkOrder { get; set; }
        public ManageService _service = new ManageService();
        public WorkOrderPage(int inventoryID, decimal totalQty,int receiptLineID)
        {
            InitializeComponent();
            InventoryID = inventoryID;
            TotalQty = totalQty;
            ReceiptLineID = receiptLineID;
        }
        protected override async void OnAppearing()
        {
            // Reset on every appearance, so a reopened page starts again from the full total with
            // no picks.
            _selectWorkOrder = new List<SelectWorkOrder>();
            EntryTotalQty = TotalQty;
            var orders = await _service.GetWorkOrderList(InventoryID,ReceiptLineID);
            if (orders.IsSuccess)
            {
                OrderList.ItemsSource = orders.Data;
            }
            else
            {
                await DisplayAlert("Hata", orders.Message, "Tamam");
                await Navigation.PopModalAsync();
            }
        }

        private void EntryQty_Completed(object sender, EventArgs e)
        {
            
        }
        private void EntryQty_Focused(object sender, Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {
            var item = (Syncfusion.SfNumericTextBox.XForms.SfNumericTextBox)sender;
            // Pre-fills the focused box with the quantity still unassigned, so one tap can take
            // all of it.
            item.Value = EntryTotalQty.ToString();
        }
        private void EntryQty_Unfocused(object sender, Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {

        }
        private async void btnOrderQty_Clicked(object sender, EventArgs e)
        {
            var btn = (Button)sender;
            var param = (WorkOrder)btn.CommandParameter;
            if(param.NewQty != decimal.Zero)
            {
                // A second tap on the same order replaces the amount taken from it before, so
                // that amount is counted as remaining again.
                var earlier = _selectWorkOrder.Find(x => x.RecId == param.RecId);
                // Example: with a total of 10, taking 4 from order A leaves 6. Tapping A again
                // with 7 gives remaining 6+4=10, which passes, and leaves 3.
                decimal remaining = EntryTotalQty + (earlier != null ? earlier.NewQty : decimal.Zero);
                if (remaining >= param.NewQty)
                {
                    // When there is no earlier entry this removes nothing, since null is never
                    // added to the list.
                    _selectWorkOrder.Remove(earlier);
                    EntryTotalQty = remaining - param.NewQty;
                    var selectOrder = new SelectWorkOrder();
                    selectOrder.RecId = param.RecId;
                    selectOrder.NewQty = param.NewQty;
                    _selectWorkOrder.Add(selectOrder);
                    // Exactly zero means the whole total is assigned, so the picks are returned
                    // and the page closes at once.
                    if (EntryTotalQty == decimal.Zero)
                    {
                        _SelectWorkOrder(this, _selectWorkOrder);
                        await Navigation.PopModalAsync();
                    }
                    else
                    {
                        await DisplayAlert("Başarılı", "Ekleme İşlemi Başarılı", "Tamam");
                    }
                }
                else
                {
                    await DisplayAlert("Hata", "Fiş in Toplam Miktarından Fazla Miktar Giremezsiniz", "Tamam");
                    // The rejected amount is zeroed on the order, while earlier picks and the
                    // remainder stay unchanged.
                    param.NewQty = decimal.Zero;
                }
            }
        }

        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            // Returns whatever was picked so far, even if part of the total is still unassigned.
            _SelectWorkOrder(this, _selectWorkOrder);
            await Navigation.PopModalAsync();
        }
    }
}
