/*
 * Exposes the current report of the application's MainModel to WPF bindings as flat properties,
 * each read fresh on every get. Most getters tolerate a missing report by returning null or a
 * fixed fallback. Setters push values into the report, run its recalculation methods and then
 * raise PropertyChanged with a null name, which tells WPF that every property changed, so all
 * bindings re-read at once. The chart series collections are built anew on each read rather than
 * cached.
 */
using System.Collections.Generic;
using LabradarView.Code;
using System.Windows;
using System.Windows.Input;
using aBasics.WpfBasics;
using LiveCharts;
using System.Windows.Media;
using LiveCharts.Wpf;
using LiveCharts.Definitions.Series;

namespace LabradarView.UserControls
{
    public class AllDataUiControler : UIController
    {

        /// <summary>
        /// Both are resolved again on each access, so a report switched in MainModel is seen at
        /// once without any stored reference going stale.
        /// </summary>
        private MainModel mainModel => App.MyApp.MainModel;
        private AbstractReport currRep => App.MyApp.MainModel.CurrentReport;

        #region allgemeine Anzeige-Pfade für alle UC

        /// <summary>
        /// Default distance passed to each shot's track series; it is the first of the values
        /// offered by ShotsControl's limit list.
        /// </summary>
        private int distanceLimit = 100;

        public int MaxY => mainModel.MaxY;
        public int MinY => mainModel.MinY;

        /// <summary>
        /// Without a report the track bounds fall back to 0 through 9999.
        /// </summary>
        public int TrackMaxY => currRep?.TrackMax ?? 9999;
        public int TrackMinY => currRep?.TrackMin ?? 0;


        public System.Windows.Media.ImageSource SeriesImage
        {
             get { return currRep?.Image; }
        }
        

        public string SeriesImageFilename
        {
            get
            {
                return currRep?.ImageFilename;
            }
        }

        public string SeriesNotes
        {
            // Writes into the report in memory only and raises no refresh; the SaveSeriesNotes
            // command persists the notes.
            set
            {
                if (currRep != null)
                   currRep.Notes = value;
            }
            get
            {
                return currRep?.Notes;
            }
        }

        public Visibility ChooseVisible
        {
            get {
                if (currRep == null)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }


        public ICommand SaveSeriesNotes
        {
            get
            {
                // A new command is created on each read, and it can execute only while a report is
                // loaded.
                return new RelayCommand(p => { currRep?.SaveNotesFile();}, p => currRep != null);
            }
        }

        //overwrite
        public override void NotifyPropertyChanged()
        {
            // A null property name means all properties changed, so any setter here can call this
            // one overload after a change.
            base.NotifyPropertyChanged(null);
        }

        #endregion allgemeine Anzeige-Pfade für alle UC

        public List<AbstractReport> AllReports => mainModel.AllReports;

        public AbstractReport CurrentReport
        {
            get => mainModel.CurrentReport;
            set
            {
                // Null is ignored, so a binding that clears its selection never unloads the
                // current report.
                if (value == null)
                    return;

                mainModel.CurrentReport = value;
                this.NotifyPropertyChanged();
            }
        }

        

        public string TimeStr
        {
            get => currRep?.Captured.ToLongTimeString();
        }

        public string SeriesNo
        {
            get { return currRep?.SeriesNo; }
        }

        public int? TotalNumberOfShots
        {
            get { return currRep?.TotalNumberOfShots; }
        }

        public int? TotalNumberOfShotsCalc
        {
            get { return currRep?.TotalNumberOfShotsCalc; }
        }

        public string UnitVelocity
        {
            get { return currRep?.UnitVelocity; }
        }

        public string UnitDistances
        {
            get { return currRep?.UnitDistances; }
        }

        #region Statistics from import

        public double? StatsAverage
        {
            get { return currRep?.StatsAverage; }
        }

        public double? StatsHighest
        {
            // Without a report, highest falls back to 1000 and lowest to 0, while the other
            // statistics stay null.
            get { return currRep?.StatsHighest??1000; }

        }

        public double? StatsLowest
        {
            get { return currRep?.StatsLowest??0; }
        }

        public double? StatsExtSpread
        {
            get { return currRep?.StatsExtSpread; }
        }

        public double? StatsStdDev
        {
            get { return currRep?.StatsStdDev; }
        }

        #endregion Statistics from import

        #region Statistics calculated

        public double? StatsAverageCalc
        {
            get { return currRep?.StatsAverageCalc; }
        }

        public double? StatsHighestCalc
        {
            // Same fallbacks as the imported statistics: 1000 here and 0 for the lowest value.
            get { return currRep?.StatsHighestCalc??1000; }
            
        }

        public double? StatsLowestCalc
        {
            get { return currRep?.StatsLowestCalc??0; }
        }

        public double? StatsExtSpreadCalc
        {
            get { return currRep?.StatsExtSpreadCalc; }
        }

        public double? StatsStdDevCalc
        {
            get { return currRep?.StatsStdDevCalc; }
        }

        #endregion Statistics calculated

        
        public double BulletWeightGramm
        {
            get { return currRep?.BulletWeightGramm ?? 0; }
            // Without a report the value is dropped; otherwise grain is derived from the gramm
            // value, then the factor is recalculated and all bindings refresh. The grain setter
            // below mirrors this in the other direction.
            set
            {
                if (currRep == null)
                    return;

                currRep.BulletWeightGramm = value;
                currRep.CalcGrainFromGramm();
                currRep.CalcFaktor();
                NotifyPropertyChanged();
            }
        }

        public double BulletWeightGrain
        {
            get { return currRep?.BulletWeightGrain ?? 0; }
            set
            {
                if (currRep == null)
                    return;

                currRep.BulletWeightGrain = value;
                currRep.CalcGrammFromGrain();
                currRep.CalcFaktor();
                NotifyPropertyChanged();
            }
        }

        public double? PowerFactor
        {
            get { return currRep?.PowerFactor; }
        }

        public double? Energy
        {
            get { return currRep?.Energy; }
        }

        public double? Mindestimpuls
        {
            get { return currRep?.Mindestimpuls; }
        }

        public int DistanceLimit
        {
            get
            {
                return distanceLimit;
            }
            // The refresh makes ShotsCollection rebuild, so every shot series is redrawn with the
            // new limit.
            set
            {
                distanceLimit = value;
                NotifyPropertyChanged();
            }
        }


        public void CalcGrainFromGramm()
        {
            currRep?.CalcGrainFromGramm();
            NotifyPropertyChanged();
        }

        public void CalcGrammFromGrain()
        {
            currRep?.CalcGrammFromGrain();
            NotifyPropertyChanged();
        }

        public void CalcPowerFaktor()
        {
            currRep?.CalcFaktor();
            NotifyPropertyChanged();
        }

        /// <summary>
        /// Runs after the ChooseShots dialog in SeriesDataControl closes: the report data is
        /// recalculated first, then the factor, and then all bindings refresh.
        /// </summary>
        public void ReCalcAll()
        {
            currRep?.CalcData();
            currRep?.CalcFaktor();
            NotifyPropertyChanged();
        }

        public bool TrackMode
        {
            // TrackMode and ShotsMode are two opposite views of the one report flag; with no
            // report TrackMode reads true and ShotsMode reads false, and both setters are ignored.
            get { return currRep == null || currRep.TrackMode; }
            set
            {
                if (currRep == null)
                    return;

                currRep.TrackMode = value;
                NotifyPropertyChanged();
            }
        }

        public bool ShotsMode
        {
            get { return currRep != null && !currRep.TrackMode; }
            set
            {
                if (currRep == null)
                    return;

                currRep.TrackMode = !value;
                NotifyPropertyChanged();
            }
        }


        public LegendLocation LegendLoc
        {
            get
            {
                // Derived only from LegendActive, whose setter triggers the all-property refresh
                // that updates this value too.
                if (LegendActive)
                    return LegendLocation.Right;

                return LegendLocation.None;
            }
        }

        private bool legendActive = false;
        public bool LegendActive
        {
            get { return legendActive; }
            set
            {
                legendActive = value;
                this.NotifyPropertyChanged();
            }
        }

        #region OverviewCollection

        public string[] OverviewSeriesLabels
        {
            get
            {

                // The five labels follow the order of the five values in the overview column
                // series below.
                return new[] { "Mittel", "Maximum", "Minimum", "Streuung", "Std Abw." };
            }
        }

        public SeriesCollection OverviewSeriesCollection
        {
            get { return GetOverviewSeriesCollection(); }
        }

        private SeriesCollection GetOverviewSeriesCollection()
        {
            SeriesCollection seriesCollection = new SeriesCollection();
            if (currRep != null)
            {
                // One column series holds the calculated mean, maximum, minimum, spread and
                // standard deviation; with no report the collection is empty.
                seriesCollection.Add(new ColumnSeries()
                {
                    Title = "v0",
                    Values = new ChartValues<double> { currRep.StatsAverageCalc, currRep.StatsHighestCalc, currRep.StatsLowestCalc, currRep.StatsExtSpreadCalc, currRep.StatsStdDevCalc },
                    Fill = Brushes.OliveDrab,
                    Stroke = Brushes.Gray,
                    DataLabels = true,
                    ColumnPadding = 0.1
                });
            }

            return seriesCollection;
        }

        #endregion OverviewCollection
        #region ShotsCollection

        /// <summary>
        /// Null when no report is loaded.
        /// </summary>
        public string[] ShotsSeriesLabels => currRep?.ShotLabels;

        public SeriesCollection ShotsCollection
        {
            get { return GetShotCollection(); }
        }

        private SeriesCollection GetShotCollection()
        {
            SeriesCollection seriesCollection = new SeriesCollection();

            if (currRep != null)
            {
                foreach (AbstractShot s in currRep.Shots)
                {
                    // Only active shots appear; each one adds its own series built from the
                    // current DistanceLimit and TrackMode, so a change to either plus a refresh
                    // redraws the chart.
                    if (!s.Active)
                        continue;

                    ISeriesView sv = s.GetTrackSeries(this.DistanceLimit, this.TrackMode);
                    seriesCollection.Add(sv);
                }
            }

            return seriesCollection;
        }

        #endregion ShotsCollection

    }
}
