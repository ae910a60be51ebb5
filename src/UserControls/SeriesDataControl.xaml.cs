/*
 * Shows the current series data bound to the shared controller and opens the dialog for choosing
 * shots.
 */
using System.Windows;
using System.Windows.Controls;
using LabradarView.Code;

namespace LabradarView.UserControls
{
    public partial class SeriesDataControl: UserControl
    {
        private AllDataUiControler myUiControler;

        internal SeriesDataControl(AllDataUiControler uic)
        {
            InitializeComponent();
            myUiControler = uic;
            this.DataContext = uic;
        }

        private void Btn_chooseShots_OnClick(object sender, RoutedEventArgs e)
        {
            ChooseShots cs = new ChooseShots(myUiControler.CurrentReport);
            // ShowDialog blocks until the dialog closes, so the recalculation runs only after
            // that.
            cs.ShowDialog();
            myUiControler.ReCalcAll();
        }
    }
}
