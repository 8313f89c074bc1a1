/*
 * Runs one screen for recording lines against a document: a barcode lookup through ManageService
 * fills the form, the user edits the kilo and roll amounts, may pick work orders, and then saves
 * the line. A lookup has to come first, because it sets ReadLine, OldQty and OldPacQty, which the
 * save sends or checks against. The first successful insert returns the HeaderId that every later
 * line is sent under. The back button deletes that header once the user confirms, while the finish
 * button only shows the receipt number and closes the page.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _140Page : ContentPage
	{
		public int WarehouseId { get; set; }
		public string AccessCode { get; set; }
		public string DocumnetNo { get; set; }
		public string AccCode { get; set; }
		public int WarehouseLocationId { get; set; }
		public int ReadLine { get; set; }
		/// <summary>
		/// Stays 0 until the first successful insert. The detail toolbar and the back-button delete
		/// both branch on it.
		/// </summary>
		public int HeaderId { get; set; }
		public string RecepitNumber { get; set; }
		/// <summary>
		/// OldQty and OldPacQty are the upper limits for the kilo and roll amounts on save. They
		/// are set by the last lookup and reset to 0 after each save attempt that reaches the
		/// service.
		/// </summary>
		public decimal OldQty { get; set; }
		public decimal OldPacQty { get; set; }
		/// <summary>
		/// Goes up by one after each successful insert, so saved lines are numbered 1, 2, 3 and so
		/// on.
		/// </summary>
		public int ItemOrderNo { get; set; } = 1;

		public int InventoryID { get; set; }
		public List<SelectWorkOrder> _selectWorkOrder { get; set; }

		ManageService service = new ManageService();
		/// <summary>
		/// Stores the context values that btnKaydet_Clicked copies into every insert.
		/// </summary>
		public _140Page(int warehouseId, string acessCode, string documnetNo, string accCode, int warehouseLocationId)
		{
			InitializeComponent();

			WarehouseId = warehouseId;
			AccessCode = acessCode;
			DocumnetNo = documnetNo;
			AccCode = accCode;
			WarehouseLocationId = warehouseLocationId;
		}

		private async void Entry_Completed(object sender, EventArgs e)
		{
			await GetSearchBarcode(txtBarcode.Text);
		}

		/// <summary>
		/// Public, so the lookup can run from the entry's Completed event or from another object
		/// holding this page, such as the _140BarcodePage given `this`.
		/// </summary>
		public async Task GetSearchBarcode(string barcode)
		{
			var result = await service.Get140Imr(barcode, AccessCode);

			if (result.IsSuccess)
			{
				InventoryID = result.Data.InvertoryId;
				txtAciklama.Text = result.Data.ItemDesc;
				txtKod.Text = result.Data.ItemCode;
				txtRenk.Text = result.Data.ColorName;
				txtPartiNo.Text = result.Data.PartyNo;
				txtGramaj.Text = result.Data.WeightQty.ToString("0.00");
				txtKilo.Value = result.Data.KiloQty.ToString("0.00");
				// The form fields are prefilled with the same values that become the limits, so
				// saving without edits passes the quantity check.
				OldQty = result.Data.KiloQty;
				txtMiktar.Text = result.Data.TopQty.ToString();
				txtEn.Text = result.Data.DyeWidth.ToString("0.00");
				OldPacQty = result.Data.TopQty;
				lblMiktar.Text = "Miktar(" + result.Data.UnitName + ")";
				txtOldQty.Text = result.Data.OldQty.ToString("0.00") + " " + result.Data.UnitName;
				// RecId identifies the read line. It is sent as lineId on save and passed to
				// WorkOrderPage.
				ReadLine = result.Data.RecId;
				btnOrder.IsEnabled = true;
				txtKilo.Focus();
			}
			else
			{
				// On failure the fields and limits from the previous lookup are left unchanged.
				await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
			}

		}

		private async void barcodeRead_Clicked(object sender, EventArgs e)
		{
			_140BarcodePage barkodOkumaSayfasi = new _140BarcodePage(this);

			await Navigation.PushModalAsync(barkodOkumaSayfasi);
		}


		private async void btnKaydet_Clicked(object sender, EventArgs e)
		{
			LoadingGrid.IsVisible = true;

			DefaultUser UserData = await App.Database.GetDefaultUser();
			var postData = new _140ImrPost();
			postData.lineId = ReadLine;
			postData.headerId = HeaderId;
			// A roll count that is empty, non-numeric or a decimal is refused before anything is
			// sent, and LoadingGrid is hidden again.
			if (!int.TryParse(txtMiktar.Text, out int packegedQty))
			{
				await DisplayAlert("Hata", "Lütfen Girilen Miktarı Kontrol Ediniz", "Tamam");
				LoadingGrid.IsVisible = false;
				return;
			}
			postData.PackegedQty = packegedQty;
			postData.Qty = Convert.ToDecimal(txtKilo.Value);
			postData.WarehouseId = WarehouseId;
			postData.ItemOrderNo = ItemOrderNo;
			postData.DocumnetNo = DocumnetNo;
			postData.UserId = UserData.DefultID;
			postData.AccessCode = AccessCode;
			postData.WarehouseLocationId = WarehouseLocationId;
			postData.AccCode = AccCode;
			// This is the list chosen in the last work-order pick. It is cleared once the line is
			// sent, so the next line goes without work orders unless a new pick is made.
			postData.SelectWorkOrder = _selectWorkOrder;
			postData.PartyNo = txtPartiNo.Text;
			// For example, with OldQty 25.00 and OldPacQty 3, entering 20 kg and 3 rolls is sent.
			// Entering 26 kg or 4 rolls shows the alert, sends nothing and leaves the form filled.
			if (OldQty >= postData.Qty && OldPacQty >= postData.PackegedQty)
			{

				var result = await service._140Insert(postData);
				// Cleared before the result is checked, so the work-order selection is dropped
				// whether the insert succeeds or fails.
				_selectWorkOrder = null;

				if (result.IsSuccess)
				{
					HeaderId = result.Data.RecId;
					// An empty receipt number from the service keeps the previously stored one.
					RecepitNumber = !string.IsNullOrEmpty(result.Data.ReceiptNumber) ? result.Data.ReceiptNumber : this.RecepitNumber;
					ItemOrderNo++;
					txtAciklama.Text = "";
					txtKod.Text = "";
					txtRenk.Text = "";
					txtPartiNo.Text = "";
					txtGramaj.Text = "";
					txtKilo.Value = "";
					txtMiktar.Text = "";
					txtEn.Text = "";
					lblMiktar.Text = "";
					txtBarcode.Text = "";
					txtOldQty.Text = "";
					ReadLine = 0;
					OldQty = 0;
					OldPacQty = 0;
					btnOrder.IsEnabled = false;
					InventoryID = 0;
					txtBarcode.Focus();
				}
				else
				{
					// The failure path also clears the form and limits, so the barcode must be
					// read again before retrying.
					await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
					txtAciklama.Text = "";
					txtKod.Text = "";
					txtRenk.Text = "";
					txtPartiNo.Text = "";
					txtGramaj.Text = "";
					txtKilo.Value = "";
					txtMiktar.Text = "";
					txtEn.Text = "";
					lblMiktar.Text = "";
					txtBarcode.Text = "";
					txtOldQty.Text = "";
					ReadLine = 0;
					OldQty = 0;
					OldPacQty = 0;
					btnOrder.IsEnabled = false;
					InventoryID = 0;
					txtBarcode.Focus();
				}
			}
			else
			{
				await DisplayAlert("Miktar Yetersiz", "Miktarları Kontrol Ediniz", "Tamam");
			}
			LoadingGrid.IsVisible = false;

		}

		private void txtKilo_Focused(object sender, Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
		{

		}

		private void txtBarcode_Focused(object sender, FocusEventArgs e)
		{
			// Selects the whole text on the main thread, so the next scan replaces the old barcode
			// instead of appending to it.
			Dispatcher.BeginInvokeOnMainThread(() =>
			{
				txtBarcode.CursorPosition = 0;
				txtBarcode.SelectionLength = txtBarcode.Text != null ? txtBarcode.Text.Length : 0;
			});
		}

		private async void ToolbarItem_Clicked(object sender, EventArgs e)
		{
			if (HeaderId != 0)
			{
				_140PageDetail detailPage = new _140PageDetail(HeaderId);
				await Navigation.PushModalAsync(detailPage);
			}
			else
			{
				await DisplayAlert("Hatalı İşlem", "Barkod Okutmadan Detaya Görüntülenemez", "Tamam");
			}
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true stops the default back navigation. The dialog runs asynchronously,
			// and popping happens only when no header exists or the user confirms the delete.
			// Declining leaves the page open.
			Device.BeginInvokeOnMainThread(async () =>
			{
				if (HeaderId > 0)
				{
					if (await DisplayAlert("Durum!", "Fişi Sonlandırmadan Çıkarsanız Yapılan İşlemler Silenecektir", "Evet", "Hayır"))
					{
						await service._140DeleteHeader(HeaderId);
						base.OnBackButtonPressed();
						await this.Navigation.PopAsync();
					}
				}
				else
				{
					await this.Navigation.PopAsync();
				}

			});
			return true;
		}

		private async void btnFinish_Clicked(object sender, EventArgs e)
		{
			// Calls no service, so the saved header stays in place.
			await DisplayAlert("Sonlandırma Başarılı", "Fiş No:" + RecepitNumber, "Tamam");
			await Navigation.PopAsync();
		}

		private async void btnOrder_Clicked(object sender, EventArgs e)
		{
			// A value that Convert.ToDecimal cannot read throws and is caught below, which shows
			// the quantity alert instead of opening the picker.
			if (!string.IsNullOrEmpty(txtKilo.Value.ToString()))
			{
				try
				{
					decimal ReadQty = Convert.ToDecimal(txtKilo.Value);
					WorkOrderPage woPage = new WorkOrderPage(InventoryID, ReadQty, ReadLine);
					// Modal_Close receives the work orders chosen on WorkOrderPage.
					woPage._SelectWorkOrder += Modal_Close;
					await Navigation.PushModalAsync(woPage);
				}
				catch (Exception)
				{
					await DisplayAlert("Hata", "Lütfen Girilen Miktarı Kontrol Ediniz", "Tamam");
				}
			}
			else
			{
				await DisplayAlert("Eksik Bilgi", "Lütfen Miktar Giriniz", "Tamam");
			}

		}
		public void Modal_Close(object sender, List<SelectWorkOrder> value)
		{
			// An empty selection keeps any earlier non-empty selection in place.
			if (value.Count > 0)
			{
				_selectWorkOrder = value;
			}
		}

		private void txtKilo_Unfocused(object sender, Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
		{

		}

		private void deleteItem_Clicked(object sender, EventArgs e)
		{

		}
	}
}
