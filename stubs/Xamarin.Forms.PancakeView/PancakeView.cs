// Stand-in for Xamarin.Forms.PancakeView (not served by the package registry): a plain content view
// with the corner radius the page sets.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public CornerRadius CornerRadius { get; set; }
    }
}
