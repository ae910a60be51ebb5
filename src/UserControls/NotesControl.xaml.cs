/*
 * Code-behind for a notes view that takes the given controller as its binding source.
 */
using System.Windows.Controls;

namespace LabradarView.UserControls
{
    public partial class NotesControl: UserControl
    {
        internal NotesControl(AllDataUiControler uic)
        {
            InitializeComponent();
            this.DataContext = uic;
        }
    }
}
