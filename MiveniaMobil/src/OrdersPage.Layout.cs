/*
 * Builds the order page's visual tree in code: two toolbar items, an order-type picker, and two
 * initially hidden frames holding a short form and a full order form on three-column grids.
 * Controls that event handlers use later are kept in fields and wired to their events here. Static
 * helpers resolve named application styles, make small labels and place views in grid cells.
 */
using Syncfusion.SfNumericTextBox.XForms;
using System.Dynamic;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    public partial class OrdersPage : ContentPage
    {
        private ToolbarItem bntOrderConti;
        private ToolbarItem bntOrderComplate;
        private Picker RecType;
        private Frame frmKartela;
        private Entry _kartelaAccCode;
        private Entry kartelaDokuman;
        private Entry kartelaDesc;
        private Picker kartelaWarehouse;
        private Frame frmVariant;
        private Entry _variantAccCode;
        private Button bntVariantCurrAccSearch;
        private Picker _varintShipAdress;
        private Button bntVariantSubCurrAccSearch;
        private Entry _variantSubAccCode;
        private Picker _varintSubCurrAccAdress;
        private Picker _varintWarehouse;
        private Picker _varintMoneyType;
        private SfNumericTextBox _txtForexRate;
        private Entry _variantDesc;
        private Label projeName;
        private Picker projectPic;
        private Label salesPersonName;
        private Picker salesPersonPic;
        private Button btnvariantConti;
        /// <summary>
        /// Shares row 10 and its span with btnvariantConti, so showing the indicator draws it over
        /// the continue button.
        /// </summary>
        private ActivityIndicator _variantLoading;

        private void InitializeComponent()
        {
            Title = "Sipariş Yönetimi";

            bntOrderConti = new ToolbarItem { Order = ToolbarItemOrder.Secondary, Text = "Sipariş Devam" };
            bntOrderConti.Clicked += bntOrderConti_Clicked;
            ToolbarItems.Add(bntOrderConti);

            bntOrderComplate = new ToolbarItem { Order = ToolbarItemOrder.Secondary, Text = "Tamamlanan Siparişler" };
            bntOrderComplate.Clicked += bntOrderComplate_Clicked;
            ToolbarItems.Add(bntOrderComplate);

            var rootLayout = new StackLayout();

            // Order type selection
            var orderTypeFrame = new Frame { BackgroundColor = Color.Transparent };
            var orderTypeGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            orderTypeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            orderTypeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            orderTypeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            Place(orderTypeGrid, CreateSmallLabel("Sipariş Tipi", "LabelStyle"), 0, 0);

            RecType = new Picker
            {
                Title = "Lütfen Bir Sipariş Tipi Seçiniz",
                ItemDisplayBinding = new Binding("ReceiptName")
            };
            RecType.SelectedIndexChanged += RecType_SelectedIndexChanged;
            Place(orderTypeGrid, RecType, 0, 1);

            orderTypeFrame.Content = orderTypeGrid;
            rootLayout.Children.Add(orderTypeFrame);

            // Kartela order form
            frmKartela = new Frame { IsVisible = false, BackgroundColor = Color.Transparent };
            var kartelaGrid = new Grid();
            kartelaGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            kartelaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            kartelaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            kartelaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            Place(kartelaGrid, CreateSmallLabel("Cari Seçiniz(*)", "LabelStyle"), 0, 0);

            _kartelaAccCode = new Entry { Placeholder = "Lütfen Cari Kodu Giriniz", Style = StaticStyle("EntryStyle") };
            Place(kartelaGrid, _kartelaAccCode, 0, 1);

            var kartelaSearchButton = new Button { ImageSource = "search.png", Style = StaticStyle("ButtonStyle") };
            kartelaSearchButton.Clicked += kartelaSearchButton_Clicked;
            Place(kartelaGrid, kartelaSearchButton, 0, 2);

            Place(kartelaGrid, CreateSmallLabel("Döküman No", "LabelStyle"), 1, 0);

            kartelaDokuman = new Entry { Placeholder = "Döküman Numarası Giriniz", Style = StaticStyle("EntryStyle") };
            Place(kartelaGrid, kartelaDokuman, 1, 1, 2);

            Place(kartelaGrid, CreateSmallLabel("Açıklama", "LabelStyle"), 2, 0);

            kartelaDesc = new Entry { Placeholder = "Açıklama Giriniz", Style = StaticStyle("EntryStyle") };
            Place(kartelaGrid, kartelaDesc, 2, 1, 2);

            Place(kartelaGrid, CreateSmallLabel("Depo(*)", "LabelStyle"), 3, 0);

            kartelaWarehouse = new Picker
            {
                Title = "Depo Seçiniz",
                ItemDisplayBinding = new Binding("Name")
            };
            kartelaWarehouse.SelectedIndexChanged += kartelaWarehouse_SelectedIndexChanged;
            Place(kartelaGrid, kartelaWarehouse, 3, 1, 2);

            var kartelaContinueButton = new Button
            {
                Text = "Devam",
                ImageSource = "conti.png",
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = StaticStyle("ButtonStyle")
            };
            kartelaContinueButton.Clicked += kartelaContinueButton_Clicked;
            Place(kartelaGrid, kartelaContinueButton, 4, 0, 3);

            frmKartela.Content = kartelaGrid;
            rootLayout.Children.Add(frmKartela);

            // Full order form
            frmVariant = new Frame { IsVisible = false, BackgroundColor = Color.Transparent };
            var variantGrid = new Grid();
            variantGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            variantGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            variantGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            variantGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var variantAccLabel = CreateSmallLabel("Cari Seçiniz(*)", null);
            variantAccLabel.TextColor = Color.Red;
            Place(variantGrid, variantAccLabel, 0, 0);

            _variantAccCode = new Entry { Placeholder = "Lütfen Cari Kodu Giriniz", Style = StaticStyle("EntryStyle") };
            _variantAccCode.Completed += _variantAccCode_Completed;
            _variantAccCode.Unfocused += _variantAccCode_Unfocused;
            Place(variantGrid, _variantAccCode, 0, 1);

            bntVariantCurrAccSearch = new Button { ImageSource = "search.png", Style = StaticStyle("ButtonStyle") };
            bntVariantCurrAccSearch.Clicked += bntVariantCurrAccSearch_Clicked;
            Place(variantGrid, bntVariantCurrAccSearch, 0, 2);

            Place(variantGrid, CreateSmallLabel("Sevk Adresi Seçin", "LabelStyle"), 1, 0);

            _varintShipAdress = new Picker
            {
                Title = "Sevk Adresi",
                ItemDisplayBinding = new Binding("AdressCode")
            };
            _varintShipAdress.SelectedIndexChanged += _varintShipAdress_SelectedIndexChanged;
            Place(variantGrid, _varintShipAdress, 1, 1, 2);

            Place(variantGrid, CreateSmallLabel("Sevk Cari Seçiniz", "LabelStyle"), 2, 0);

            bntVariantSubCurrAccSearch = new Button { ImageSource = "search.png", Style = StaticStyle("ButtonStyle") };
            bntVariantSubCurrAccSearch.Clicked += bntVariantSubCurrAccSearch_Clicked;
            Place(variantGrid, bntVariantSubCurrAccSearch, 2, 2);

            _variantSubAccCode = new Entry { Placeholder = "Lütfen Cari Kodu Giriniz", Style = StaticStyle("EntryStyle") };
            Place(variantGrid, _variantSubAccCode, 2, 1);

            Place(variantGrid, CreateSmallLabel("Sevk Cari Adresi", "LabelStyle"), 3, 0);

            _varintSubCurrAccAdress = new Picker
            {
                Title = "Sevk Carisi Adresi",
                ItemDisplayBinding = new Binding("AdressCode")
            };
            _varintSubCurrAccAdress.SelectedIndexChanged += _varintSubCurrAccAdress_SelectedIndexChanged;
            Place(variantGrid, _varintSubCurrAccAdress, 3, 1, 2);

            var variantWarehouseLabel = CreateSmallLabel("Sevk Depo Seçiniz(*)", null);
            variantWarehouseLabel.TextColor = Color.Red;
            Place(variantGrid, variantWarehouseLabel, 4, 0);

            _varintWarehouse = new Picker
            {
                Title = "Sevk Deposu",
                ItemDisplayBinding = new Binding("Name")
            };
            _varintWarehouse.SelectedIndexChanged += _varintWarehouse_SelectedIndexChanged;
            Place(variantGrid, _varintWarehouse, 4, 1, 2);

            Place(variantGrid, CreateSmallLabel("Para Birimi Seçiniz", "LabelStyle"), 5, 0);

            _varintMoneyType = new Picker
            {
                Title = "Para Birimi",
                ItemDisplayBinding = new Binding("ForexName")
            };
            _varintMoneyType.SelectedIndexChanged += _varintMoneyType_SelectedIndexChanged;
            Place(variantGrid, _varintMoneyType, 5, 1, 2);

            Place(variantGrid, CreateSmallLabel("Döviz Kuru", "LabelStyle"), 6, 0);

            _txtForexRate = new SfNumericTextBox
            {
                Value = "0",
                SelectAllOnFocus = true,
                IsEnabled = false
            };
            Place(variantGrid, _txtForexRate, 6, 1, 2);

            Place(variantGrid, CreateSmallLabel("Açıklama", "LabelStyle"), 7, 0);

            _variantDesc = new Entry { Placeholder = "Açıklama Giriniz", Style = StaticStyle("EntryStyle") };
            Place(variantGrid, _variantDesc, 7, 1, 2);

            projeName = new Label
            {
                Text = "Proje(*)",
                IsVisible = false,
                TextColor = Color.Red
            };
            Place(variantGrid, projeName, 8, 0);

            projectPic = new Picker
            {
                Title = "Proje Seçiniz",
                IsVisible = false,
                ItemDisplayBinding = new Binding("ProjectName")
            };
            projectPic.SelectedIndexChanged += projectPic_SelectedIndexChanged;
            Place(variantGrid, projectPic, 8, 1, 2);

            salesPersonName = new Label
            {
                Text = "Müşteri Temsilcisi",
                IsVisible = false
            };
            Place(variantGrid, salesPersonName, 9, 0);

            salesPersonPic = new Picker
            {
                Title = "Müşteri Temsilcisi Seçiniz",
                IsVisible = false,
                ItemDisplayBinding = new Binding("FullName")
            };
            salesPersonPic.SelectedIndexChanged += salesPersonPic_SelectedIndexChanged;
            Place(variantGrid, salesPersonPic, 9, 1, 2);

            btnvariantConti = new Button
            {
                Text = "Devam",
                ImageSource = "conti.png",
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = StaticStyle("ButtonStyle")
            };
            btnvariantConti.Clicked += btnvariantConti_Clicked;
            Place(variantGrid, btnvariantConti, 10, 0, 3);

            _variantLoading = new ActivityIndicator
            {
                IsVisible = false,
                IsRunning = true,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Color = Color.FromHex("#DC1F26")
            };
            Place(variantGrid, _variantLoading, 10, 0, 3);

            frmVariant.Content = variantGrid;
            rootLayout.Children.Add(frmVariant);

            Content = rootLayout;
        }

        private static Style StaticStyle(string key)
        {
            return (Style)Application.Current.Resources[key];
        }

        private static Label CreateSmallLabel(string text, string styleKey)
        {
            var label = new Label
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            // A null key skips the style, which lets callers colour required-field labels red
            // themselves.
            if (styleKey != null)
                label.Style = StaticStyle(styleKey);
            return label;
        }

        private static void Place(Grid grid, View view, int row, int column, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // A span of 1 is the grid default, so it is set only when wider; for example, column 1
            // with span 2 fills columns 1 and 2.
            if (columnSpan > 1)
                Grid.SetColumnSpan(view, columnSpan);
            grid.Children.Add(view);
        }
    }
}
