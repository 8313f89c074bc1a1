/*
 * Builds the warehouse page's visual tree in code: a slip-type picker at the top, then three
 * frames that start hidden, each holding the form grid for one slip type (140, 134 or 17). Small
 * static factories create labels, entries, pickers and buttons that are already placed in grid
 * rows and columns and wired to the page's handler methods. Each control kept in a field is also
 * registered in the page's name scope under its field name. Styles are read from application
 * resources, so those keys must exist before InitializeComponent runs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
	public partial class WarehouserPage : ContentPage
	{
		/// <summary>
		/// Field prefixes group controls by form: RecType sits above all forms, and the _140, _134
		/// and _17 fields belong to the matching frame's grid.
		/// </summary>
		private Picker RecType;
		private Frame _140Frame;
		private Entry _140AccCode;
		private Entry _140Document;
		private Picker _140Warehouse;
		private Label _140WarehouseLocalText;
		private Picker _140WarehouseLocalx;
		private Picker _140AccesCode;
		private Frame _134Frame;
		private Picker _134SubRecipt;
		private Entry _134AccCode;
		private Button _134BtnAccSearch;
		private Entry _134Document;
		private Picker _134Warehouse;
		private Label _134WarehouseLocalText;
		private Picker _134WarehouseLocalx;
		private Picker _134AccesCode;
		private Button _134Next;
		private Frame _17Frame;
		private Entry _17AccCode;
		private Button _17BtnAccSearch;
		private Entry _17Document;
		private Picker _17WarehouseIn;
		private Picker _17WarehouseOut;
		private Button _17Next;

		private void InitializeComponent ()
		{
			Title = "Depo Yönetimi";

			// Reuses a name scope already attached to the page, or creates and attaches one, so
			// the RegisterName calls below have a scope to fill.
			var nameScope = NameScope.GetNameScope (this) ?? new NameScope ();
			NameScope.SetNameScope (this, nameScope);

			var root = new StackLayout ();

			// Slip type selection
			var typeGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// One auto-height row and a 1:3 star split, so at a width of 400 the label column gets
			// 100 and the picker column 300.
			typeGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			typeGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			typeGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
			typeGrid.Children.Add (CreateLabel ("Fiş Tipi", 0));
			// A column span of 1 sets no span, so the picker sits in column 1 of this two-column
			// grid, beside its label.
			RecType = CreatePicker ("Lütfen Bir Fiş Tipi Seçiniz", 0, 1, "ReceiptName", RecType_SelectedIndexChanged);
			typeGrid.Children.Add (RecType);
			root.Children.Add (new Frame { BackgroundColor = Color.Transparent, Content = typeGrid });

			// Form 140
			var grid140 = CreateFormGrid (6);
			grid140.Children.Add (CreateLabel ("Cari Seçiniz", 0));
			// A span of 1 leaves column 2 of row 0 free for the search button added next.
			_140AccCode = CreateEntry ("Lütfen Cari Kodu Giriniz", 0, 1);
			grid140.Children.Add (_140AccCode);
			// This search button is kept only in the grid; no field refers to it, unlike the
			// buttons of forms 134 and 17.
			grid140.Children.Add (CreateSearchButton (0, _140BtnAccSearch_Clicked));
			grid140.Children.Add (CreateLabel ("Döküman No", 1));
			_140Document = CreateEntry ("Döküman Numarası Giriniz", 1, 2);
			grid140.Children.Add (_140Document);
			grid140.Children.Add (CreateLabel ("Depo(*)", 2));
			_140Warehouse = CreatePicker ("Depo Seçiniz", 2, 2, "Name", _140Warehouse_SelectedIndexChanged);
			grid140.Children.Add (_140Warehouse);
			_140WarehouseLocalText = CreateLabel ("Depo Yeri", 3);
			grid140.Children.Add (_140WarehouseLocalText);
			_140WarehouseLocalx = CreatePicker ("Depo Yeri Seçiniz", 3, 2, "Exlaption", _140WarehouseLocalx_SelectedIndexChanged);
			grid140.Children.Add (_140WarehouseLocalx);
			grid140.Children.Add (CreateLabel ("Malzeme Tür(*)", 4));
			_140AccesCode = CreatePicker ("Malzeme Türünü Seçiniz", 4, 2, "Name", _140AccesCode_SelectedIndexChanged);
			grid140.Children.Add (_140AccesCode);
			grid140.Children.Add (CreateNextButton (5, _140Next_Clicked));
			// Each form frame starts invisible, so only the slip-type picker shows until something
			// sets IsVisible.
			_140Frame = new Frame { IsVisible = false, BackgroundColor = Color.Transparent, Content = grid140 };
			root.Children.Add (_140Frame);

			// Form 134
			var grid134 = CreateFormGrid (6);
			grid134.Children.Add (CreateLabel ("Alt Fiş Tipi", 0));
			_134SubRecipt = CreatePicker ("Lütfen Bir Alt Fiş Tipi Seçiniz ", 0, 2, "SubTypeName", _134SubRecipt_SelectedIndexChanged);
			grid134.Children.Add (_134SubRecipt);
			grid134.Children.Add (CreateLabel ("Cari Seçiniz(*)", 1));
			_134AccCode = CreateEntry ("Lütfen Cari Kodu Giriniz", 1, 1);
			grid134.Children.Add (_134AccCode);
			_134BtnAccSearch = CreateSearchButton (1, _134BtnAccSearch_Clicked);
			grid134.Children.Add (_134BtnAccSearch);
			grid134.Children.Add (CreateLabel ("Döküman No", 2));
			_134Document = CreateEntry ("Döküman Numarası Giriniz", 2, 2);
			grid134.Children.Add (_134Document);
			grid134.Children.Add (CreateLabel ("Depo(*)", 3));
			_134Warehouse = CreatePicker ("Depo Seçiniz", 3, 2, "Name", _134Warehouse_SelectedIndexChanged);
			grid134.Children.Add (_134Warehouse);
			_134WarehouseLocalText = CreateLabel ("Depo Yeri", 4);
			grid134.Children.Add (_134WarehouseLocalText);
			_134WarehouseLocalx = CreatePicker ("Depo Yeri Seçiniz", 4, 2, "Exlaption", _134WarehouseLocalx_SelectedIndexChanged);
			grid134.Children.Add (_134WarehouseLocalx);
			grid134.Children.Add (CreateLabel ("Malzeme Tür(*)", 5));
			_134AccesCode = CreatePicker ("Malzeme Türünü Seçiniz", 5, 2, "Name", _134AccesCode_SelectedIndexChanged);
			grid134.Children.Add (_134AccesCode);
			_134Next = CreateNextButton (6, _134Next_Clicked);
			grid134.Children.Add (_134Next);
			_134Frame = new Frame { IsVisible = false, BackgroundColor = Color.Transparent, Content = grid134 };
			root.Children.Add (_134Frame);

			// Form 17
			var grid17 = CreateFormGrid (4);
			grid17.Children.Add (CreateLabel ("Cari Seçiniz", 0));
			_17AccCode = CreateEntry ("Lütfen Cari Kodu Giriniz", 0, 1);
			grid17.Children.Add (_17AccCode);
			_17BtnAccSearch = CreateSearchButton (0, _17BtnAccSearch_Clicked);
			grid17.Children.Add (_17BtnAccSearch);
			grid17.Children.Add (CreateLabel ("Döküman No", 1));
			_17Document = CreateEntry ("Döküman Numarası Giriniz", 1, 2);
			grid17.Children.Add (_17Document);
			var warehouseInLabel = CreateLabel ("Giriş Depo(*)", 2);
			// Setting TextColor after CreateLabel has applied LabelStyle works because a local
			// value takes precedence over a style setter.
			warehouseInLabel.TextColor = Color.Red;
			grid17.Children.Add (warehouseInLabel);
			_17WarehouseIn = CreatePicker ("Giriş Depo Seçiniz", 2, 2, "Name", _17WarehouseIn_SelectedIndexChanged);
			grid17.Children.Add (_17WarehouseIn);
			var warehouseOutLabel = CreateLabel ("Çıkış Depo(*)", 3);
			warehouseOutLabel.TextColor = Color.Red;
			grid17.Children.Add (warehouseOutLabel);
			_17WarehouseOut = CreatePicker ("Çıkış Depo Seçiniz", 3, 2, "Name", _17WarehouseOut_SelectedIndexChanged);
			grid17.Children.Add (_17WarehouseOut);
			_17Next = CreateNextButton (4, _17Next_Clicked);
			grid17.Children.Add (_17Next);
			_17Frame = new Frame { IsVisible = false, BackgroundColor = Color.Transparent, Content = grid17 };
			root.Children.Add (_17Frame);

			// Each field control is registered under the same string as its field name, and
			// RegisterName also fills StyleId when it is empty.
			RegisterName (nameScope, "RecType", RecType);
			RegisterName (nameScope, "_140Frame", _140Frame);
			RegisterName (nameScope, "_140AccCode", _140AccCode);
			RegisterName (nameScope, "_140Document", _140Document);
			RegisterName (nameScope, "_140Warehouse", _140Warehouse);
			RegisterName (nameScope, "_140WarehouseLocalText", _140WarehouseLocalText);
			RegisterName (nameScope, "_140WarehouseLocalx", _140WarehouseLocalx);
			RegisterName (nameScope, "_140AccesCode", _140AccesCode);
			RegisterName (nameScope, "_134Frame", _134Frame);
			RegisterName (nameScope, "_134SubRecipt", _134SubRecipt);
			RegisterName (nameScope, "_134AccCode", _134AccCode);
			RegisterName (nameScope, "_134BtnAccSearch", _134BtnAccSearch);
			RegisterName (nameScope, "_134Document", _134Document);
			RegisterName (nameScope, "_134Warehouse", _134Warehouse);
			RegisterName (nameScope, "_134WarehouseLocalText", _134WarehouseLocalText);
			RegisterName (nameScope, "_134WarehouseLocalx", _134WarehouseLocalx);
			RegisterName (nameScope, "_134AccesCode", _134AccesCode);
			RegisterName (nameScope, "_134Next", _134Next);
			RegisterName (nameScope, "_17Frame", _17Frame);
			RegisterName (nameScope, "_17AccCode", _17AccCode);
			RegisterName (nameScope, "_17BtnAccSearch", _17BtnAccSearch);
			RegisterName (nameScope, "_17Document", _17Document);
			RegisterName (nameScope, "_17WarehouseIn", _17WarehouseIn);
			RegisterName (nameScope, "_17WarehouseOut", _17WarehouseOut);
			RegisterName (nameScope, "_17Next", _17Next);

			// Content is assigned only after all three forms are built and registered.
			Content = root;
		}

		/// <summary>
		/// StyleId is written only when null, so a StyleId already set on the element is kept.
		/// </summary>
		private static void RegisterName (INameScope nameScope, string name, Element element)
		{
			nameScope.RegisterName (name, element);
			if (element.StyleId == null)
				element.StyleId = name;
		}

		private static Style FindStyle (string key)
		{
			// Needs Application.Current to be set and the key to be present in its resources; the
			// cast assumes the resource is a Style.
			return (Style)Application.Current.Resources[key];
		}

		/// <summary>
		/// Columns split 1:3:1, so at a width of 500 they get 100, 300 and 100: labels in column 0,
		/// inputs in column 1 (optionally spanning into 2), search buttons in column 2.
		/// </summary>
		private static Grid CreateFormGrid (int rowCount)
		{
			var grid = new Grid ();
			// Every row is auto-sized, so each row is as tall as its tallest control.
			for (int i = 0; i < rowCount; i++)
				grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			return grid;
		}

		private static Label CreateLabel (string text, int row)
		{
			// FontSize is set directly while LabelStyle is also applied, so this size overrides
			// any font size the style sets.
			var label = new Label
			{
				Text = text,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
				Style = FindStyle ("LabelStyle")
			};
			Grid.SetRow (label, row);
			// Labels always go in column 0, whatever form grid they are added to.
			Grid.SetColumn (label, 0);
			return label;
		}

		private static Entry CreateEntry (string placeholder, int row, int columnSpan)
		{
			var entry = new Entry
			{
				Placeholder = placeholder,
				Style = FindStyle ("EntryStyle")
			};
			Grid.SetRow (entry, row);
			Grid.SetColumn (entry, 1);
			// A span of 2 covers columns 1 and 2; a span of 1 leaves column 2 free for a search
			// button.
			if (columnSpan > 1)
				Grid.SetColumnSpan (entry, columnSpan);
			return entry;
		}

		private static Picker CreatePicker (string title, int row, int columnSpan, string displayPath, EventHandler selectedIndexChanged)
		{
			var picker = new Picker
			{
				Title = title,
				ItemDisplayBinding = new Binding (displayPath)
			};
			Grid.SetRow (picker, row);
			Grid.SetColumn (picker, 1);
			if (columnSpan > 1)
				Grid.SetColumnSpan (picker, columnSpan);
			// The handler is attached only after title, binding and grid position are set.
			picker.SelectedIndexChanged += selectedIndexChanged;
			return picker;
		}

		private static Button CreateSearchButton (int row, EventHandler clicked)
		{
			var button = new Button
			{
				ImageSource = ImageSource.FromFile ("search.png"),
				Style = FindStyle ("ButtonStyle")
			};
			Grid.SetRow (button, row);
			// Column 2 puts the button beside an entry that was created with a span of 1 on the
			// same row.
			Grid.SetColumn (button, 2);
			button.Clicked += clicked;
			return button;
		}

		private static Button CreateNextButton (int row, EventHandler clicked)
		{
			var button = new Button
			{
				Text = "Devam",
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow (button, row);
			// With no column set, the button starts at column 0 and spans all three columns, so it
			// is as wide as the form.
			Grid.SetColumnSpan (button, 3);
			button.Clicked += clicked;
			// The style is applied after construction, so ButtonStyle setters for properties set
			// in the initializer have no effect, since local values win.
			button.Style = FindStyle ("ButtonStyle");
			return button;
		}
	}
}
