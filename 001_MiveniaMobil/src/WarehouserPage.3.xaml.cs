using Mivenia.Mobil.Src.Model;
using Mivenia.Mobil.Src.Model.Koza;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Mivenia.Mobil.Src.Model.WMS;
using Mivenia.Mobil.Src.Model.WMS.Depo;
using Mivenia.Mobil.Src.Pages.Common;
using Mivenia.Mobil.Src.Pages.Depo;

namespace Mivenia.Mobil
{
    public partial class WarehouserPage : ContentPage
    {
    }
}
