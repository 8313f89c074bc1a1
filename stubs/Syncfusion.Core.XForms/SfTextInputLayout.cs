// Stand-in for Syncfusion's SfTextInputLayout (not served by the package registry): shows the
// input view it wraps.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    [ContentProperty(nameof(InputView))]
    public class SfTextInputLayout : ContentView
    {
        public View InputView { get => Content; set => Content = value; }
        public string Hint { get; set; }
        public bool ShowCharCount { get; set; }
        public int CharMaxLength { get; set; }
    }
}
