/*
 * A Xamarin.Forms page that keeps an account code, a document number and incoming and outgoing
 * warehouse codes given by its caller, then builds its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _17Page : ContentPage
    {
        public string AccCode { get; set; }
        public string DocumentNumber { get; set; }
        public int WarehouseCodeIn { get; set; }
        public int WarehouseCodeOut { get; set; }

        public _17Page(string accCode, string documnetNumber, int warehousecodeIn, int warehousecodeOut)
        {
            AccCode = accCode;
            DocumentNumber = documnetNumber;
            WarehouseCodeIn = warehousecodeIn;
            WarehouseCodeOut = warehousecodeOut;
            // The four properties are assigned first, so they already hold the caller's values
            // while the layout is built.
            InitializeComponent();
        }
    }
}
