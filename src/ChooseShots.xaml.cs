using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using LabradarView.Code;

namespace LabradarView
{
    public partial class ChooseShots: aBasics.WpfBasics.WpfRememberSizeWindow, INotifyPropertyChanged
    {
        public List<AbstractShot> ShotList { get; set; }

        private AbstractReport currentReport;

        public ChooseShots(AbstractReport rep)
        {
            InitializeComponent();
            currentReport = rep;
            // The grid edits the report's own shot list, so toggling Active changes the report
            // directly; there is no copy to discard on close.
            this.ShotList = currentReport.Shots;
            dgShots.DataContext = this;
        }

        private void Btn_ok_OnClick(object sender, RoutedEventArgs e)
        {
            // Track range is recomputed before saving so it reflects only the shots now active.
            currentReport.CalcTrackMinMax();
            currentReport.SaveShotsSelectionFile();
            this.Close();
        }

        // NotifyPropertyChanged() zur Interface-Implementierung:
        #region PropertyChanged

        // Interface-Event
        public event PropertyChangedEventHandler PropertyChanged;

        // Die Event-Aufruf-Anweisung
        public void NotifyPropertyChanged(string propertyName)
        {
            //Die Anweisung darf verwendet werden, auch wenn keine Bindungs-Partner registriert sind.
            //	UI-Binding-Mechanismus hört das PropertyChanged-Event ab.
            //	Löst das PropertyChanged-Event aus.
            //	Parameter für Event-Handler sind die betroffenen Daten.

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // Vereinfachter Aufruf
        public void NotifyPropertyChanged()
        {
            // Only ShotList is raised here, unlike the controller, which raises all properties at
            // once.
            NotifyPropertyChanged("ShotList");
        }

        #endregion PropertyChanged
    }
}
