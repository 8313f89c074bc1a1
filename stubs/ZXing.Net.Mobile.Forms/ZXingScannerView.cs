// Stand-in for ZXing.Net.Mobile.Forms (not served by the package registry): the scanner view and
// its overlay. With no camera here, Scan hands a read code to the page as the camera would: a code
// held in view is read again on each frame until the page stops analysing.
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(ZXing.Result result);

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get; set; }
        public bool IsAnalyzing { get; set; }

        /// <summary>Frames that see a code while it is held in front of the camera.</summary>
        public const int FramesInView = 3;

        public void Scan(string text)
        {
            for (int frame = 0; frame < FramesInView && IsScanning && IsAnalyzing; frame++)
                OnScanResult?.Invoke(new ZXing.Result(text, null, null, BarcodeFormat.CODE_128));
        }
    }

    public class ZXingDefaultOverlay : Grid
    {
        public bool ShowFlashButton { get; set; }
        public string BottomText { get; set; }
    }
}
