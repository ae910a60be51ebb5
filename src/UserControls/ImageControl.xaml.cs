/*
 * Code-behind for an image view that takes the given controller as its binding source.
 */
using System.Windows.Controls;

namespace LabradarView.UserControls
{
    public partial class ImageControl: UserControl
    {
        internal ImageControl(AllDataUiControler uic)
        {
            InitializeComponent();
            this.DataContext = uic;
        }
    }
}
