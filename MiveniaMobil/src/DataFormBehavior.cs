/*
 * Declares an empty page behavior and a nested numeric text box subclass that adds nothing of its
 * own.
 */
using Syncfusion.SfNumericTextBox.XForms;
using Xamarin.Forms;

namespace Mivenia.Mobil;

class DataFormBehavior : Behavior<ContentPage>
{
    public DataFormBehavior() { }

    public class CustomNumericTextBox : SfNumericTextBox
    {
        public CustomNumericTextBox() { }
    }
}
