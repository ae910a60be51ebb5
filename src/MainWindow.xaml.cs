/*
 * Builds the main window around one AllDataUiControler, which is the window's DataContext and is
 * handed to the four user controls placed in its content slots. Loading a data folder, either one
 * picked in a folder dialog or a subfolder of the configured startFolder, goes through the
 * application's MainModel. Each load is followed by a controller refresh, so every binding
 * re-reads the new report. The legendActive flag is saved to and restored from the exe's app
 * settings together with the window size and position. Mouse wheel input over the outer list is
 * rerouted so it steps the series list's selection.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LabradarView.Code;
using LabradarView.UserControls;

namespace LabradarView
{
    public partial class MainWindow
    {
        private readonly AllDataUiControler uic;

        public MainWindow()
        {
            InitializeComponent();

            uic = new AllDataUiControler();
            this.DataContext = uic;

            SeriesDataControl sdc = new SeriesDataControl(uic);
            this.uc_overview.Content = sdc;

            ImageControl ic = new ImageControl(uic);
            this.uc_image.Content = ic;

            ShotsControl shc = new ShotsControl(uic);
            this.uc_shots.Content = shc;

            NotesControl nc = new NotesControl(uic);
            this.uc_notes.Content = nc;

            // Raised once after the controls are in place so their bindings read the initial
            // state; with no report loaded, the controller's getters return their fallbacks.
            uic.NotifyPropertyChanged();

            LoadFolders();
        }

        protected override void RestoreWindowSizeAndPos()
        {
            base.RestoreWindowSizeAndPos();
            // A missing or empty setting keeps the legend off; a value that Boolean.Parse cannot
            // read throws.
            string legActiv = ConfigurationManager.AppSettings["legendActive"];

            if (string.IsNullOrEmpty(legActiv))
                return;

            uic.LegendActive = Boolean.Parse(legActiv);
        }

        protected override void SaveWindowSizeAndPos()
        {
            base.SaveWindowSizeAndPos();
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Removing first leaves only the current value stored under the key; Save with
            // Modified writes the changed settings back to the exe's config file.
            config.AppSettings.Settings.Remove("legendActive");
            config.AppSettings.Settings.Add("legendActive", uic.LegendActive.ToString());
            config.Save(ConfigurationSaveMode.Modified);
        }

        private void LoadFolders()
        {
            // Clearing first keeps a reload from duplicating entries; when startFolder is unset or
            // no longer exists, the combo box stays empty.
            this.cbb_folders.Items.Clear();
            string curFold = ConfigurationManager.AppSettings["startFolder"];
            if (string.IsNullOrEmpty(curFold) || !System.IO.Directory.Exists(curFold))
                return;

            DirectoryInfo di = new DirectoryInfo(curFold);
            // Only direct subfolders are listed, and the DirectoryInfo objects themselves are the
            // items, which the selection handler casts back.
            foreach (DirectoryInfo subFolder in di.GetDirectories())
                this.cbb_folders.Items.Add(subFolder);

        }

        private void btn_chooseFolder_Click(object sender, RoutedEventArgs e)
        {
            string curFold = ConfigurationManager.AppSettings["startFolder"];

            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            if (!string.IsNullOrEmpty(curFold))
                fbd.SelectedPath = curFold;

            // The chosen path is loaded directly but is not stored as startFolder, so the combo
            // box below is refilled from the same configured folder.
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                App.MyApp.MainModel.Load(fbd.SelectedPath);
                uic.NotifyPropertyChanged();
            }

            LoadFolders();
        }

        private void cbb_folders_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the items in LoadFolders can raise this event with nothing selected; the
            // null check ignores that case.
            if (this.cbb_folders.SelectedItem == null)
                return;

            DirectoryInfo di = (DirectoryInfo)this.cbb_folders.SelectedItem;
            App.MyApp.MainModel.Load(di.FullName);
            uic.NotifyPropertyChanged();
        }




        private void Lbx_series_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the event handled keeps the list box from scrolling its view; the wheel
            // changes the selection instead.
            e.Handled = true;
            // A Delta above 1 moves the selection up one entry and any other value moves it down;
            // both directions stop at the ends instead of wrapping.
            if(e.Delta>1)
            {
                // The check also covers -1 (nothing selected), so scrolling up without a selection
                // does nothing.
                if (lbx_series.SelectedIndex <= 0)
                    return;

                lbx_series.SelectedIndex -= 1;
            }
            else
            {
                // With nothing selected and three items, -1 >= 2 is false, so index 0 gets
                // selected; with an empty list Count - 1 is -1 and the method returns.
                if (lbx_series.SelectedIndex >= lbx_series.Items.Count - 1)
                    return;

                lbx_series.SelectedIndex += 1;
            }
        }

        private void ListBoxThatNowScrolls_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // pass the event down to the inner listbox
            e.Handled = true;
            // A copy is raised as a MouseWheel event on the series list so the handler above runs;
            // the original preview event is swallowed so the outer element does not scroll.
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = e.Source;
            lbx_series.RaiseEvent(eventArg);
        }
    }
}
