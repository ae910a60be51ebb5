/*
 * Holds one chronograph series: header values filled by a subclass's ReadFileData, the shot list,
 * and statistics recomputed from active shots only. CalcData walks the active shots. For each it
 * takes the first track point's velocity when tracks were loaded and V0 otherwise. From these it
 * derives average, extremes, spread and sample standard deviation, then calls CalcFaktor and the
 * subclass's CalcTrackMinMax. Shot activation is persisted as a comma list of shot numbers:
 * SaveShotsSelectionFile writes it, and SetShotSelection reads it back and recomputes. Shots and
 * ReportFolder must be set by ReadFileData before any of these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using aBasics.WpfBasics;  
using LiveCharts; 
using LiveCharts.Defaults; 
using LiveCharts.Wpf; 
using LiveCharts.Helpers; 
using LiveCharts.Definitions.Series;
using System.IO;
using System.Windows.Media;
using System.Windows;

namespace LabradarView.Code
{
	public abstract class AbstractReport
	{
		protected bool TimeErrorReported;
		public string ReportFolder;
		public DateTime Captured;
		public ImageSource Image;
		public string ImageFilename;
		public string DeviceId;
		public string SeriesNo;
		public int TotalNumberOfShots;
		public string UnitVelocity;
		public string UnitDistances;

		/// <summary>
		/// Figures as read from the file header; the matching fields ending in Calc hold the same
		/// figures recomputed by CalcData from active shots.
		/// </summary>
		public double StatsAverage;
		public double StatsHighest;
		public double StatsLowest;
		public double StatsExtSpread;
		public double StatsStdDev;

		public int TotalNumberOfShotsCalc;
		public double StatsAverageCalc;
		public double StatsHighestCalc;
		public double StatsLowestCalc;
		public double StatsExtSpreadCalc;
		public double StatsStdDevCalc;
		internal const double GRAINS_IN_GRAMM = 15.43;
		/// <summary>
		/// Weight is held in both units; CalcFaktor fills whichever is missing, and grains take
		/// precedence when both are positive.
		/// </summary>
		public double BulletWeightGramm;
		public double BulletWeightGrain;
		public double PowerFactor;
		public double Energy;
		public double Mindestimpuls;

		public string StatsAverageUnit;
		public string StatsHighestUnit;
		public string StatsLowestUnit;
		public string StatsExtSpreadUnit;
		public string StatsStdDevUnit;
		public string Notes = "[notes.txt]";

		public string DisplayName { get { return SeriesNo + " / " + Captured.ToString(); } }
		public string DisplayNameShort { get { return SeriesNo + " / " + Captured.ToShortTimeString(); } }

		/// <summary>
		/// Chart axis bounds, set by CalcTrackMinMax or while a file is read.
		/// </summary>
		public int TrackMin;
		public int TrackMax;
		public bool TrackMode { get; set; }
		public List<AbstractShot> Shots;
		public abstract string[] ShotLabels { get; }

		public abstract bool ReadFileData(string file);

		/// <summary>
		/// Power factor uses grains and feet per second, while energy (joules) and Mindestimpuls
		/// use grams and metres per second, so the average is converted by 3.281 in the direction
		/// each needs. Any UnitVelocity other than "m/s" is taken as feet per second. Example: 8 g
		/// at 360 m/s gives 123.44 gr and 1181.16 ft/s, power factor about 145.8, energy 0.008 ×
		/// 360² / 2 = 518.4 J and Mindestimpuls 8 × 360 / 10 = 288.
		/// </summary>
		public void CalcFaktor()
		{
			if (BulletWeightGrain <= 0 && BulletWeightGramm >= 0)
			{
				CalcGrainFromGramm();
			}
			// Runs after the grain fill, so grams are recomputed from grains whenever grains are
			// positive, keeping both weights consistent.
			CalcGrammFromGrain();
			double averageForEnergy = StatsAverageCalc;
			double averageForPowerFaktor = StatsAverageCalc;
			if (UnitVelocity == "m/s")
			{
				averageForPowerFaktor = StatsAverageCalc * 3.281;
			}
			else
			{
				averageForEnergy = averageForPowerFaktor / 3.281;
			}
			PowerFactor = (BulletWeightGrain * averageForPowerFaktor) / 1000;
			Energy = (BulletWeightGramm / 1000) * Math.Pow(averageForEnergy, 2) / 2;
			Mindestimpuls = BulletWeightGramm * averageForEnergy / 10;
		}

		public void CalcGrainFromGramm()
		{
			if (BulletWeightGramm <= 0)
			{
				return;
			}
			BulletWeightGrain = BulletWeightGramm * GRAINS_IN_GRAMM;
		}

		public void CalcGrammFromGrain()
		{
			if (BulletWeightGrain <= 0)
			{
				return;
			}
			BulletWeightGramm = BulletWeightGrain / GRAINS_IN_GRAMM;
		}

		public void CalcData()
		{
			TotalNumberOfShotsCalc = 0;
			StatsHighestCalc = 0;
			// Starts above any expected velocity so the first active shot replaces it; with no
			// active shots it keeps this value and the average is 0 / 0 = NaN.
			StatsLowestCalc = 9999999;
			double cumulative = 0;
			foreach (var shot in Shots)
			{
				if (shot.Active)
				{
					TotalNumberOfShotsCalc++;
					double v0 = shot.V0;
					// The first track point's velocity overrides the summary V0 when a track was
					// loaded; CalcStdDev applies the same rule so both agree.
					if (shot.Tracks != null)
                    {
						v0 = shot.Tracks[0].Velo;
                    }
					cumulative += v0;
					if (v0 > StatsHighestCalc)
					{
						StatsHighestCalc = v0;
					}
					if (v0 < StatsLowestCalc)
					{
						StatsLowestCalc = v0;
					}
				}
			}
			StatsHighestCalc = Math.Round(StatsHighestCalc, 2);
			StatsLowestCalc = Math.Round(StatsLowestCalc, 2);
			StatsAverageCalc = Math.Round(cumulative / TotalNumberOfShotsCalc, 2);
			// Spread is taken from the already rounded extremes, and the deviation is measured
			// against the rounded average.
			StatsExtSpreadCalc = Math.Round(StatsHighestCalc - StatsLowestCalc, 2);
			StatsStdDevCalc = Math.Round(CalcStdDev(StatsAverageCalc), 2);
			CalcFaktor();
			CalcTrackMinMax();
		}

		/// <summary>
		/// Sample standard deviation (divides by n − 1) of the same velocities CalcData used.
		/// Example: 350, 360 and 370 around 360 give 100 + 0 + 100 = 200, then 200 / 2 = 100, root
		/// 10.
		/// </summary>
		private double CalcStdDev(double average)
		{
			double cumulative = 0;
			int cnt = 0;

			foreach (var shot in Shots)
			{
				if (shot.Active)
                {
					double v0 = shot.V0;
					if (shot.Tracks != null)
					{
						v0 = shot.Tracks[0].Velo;
					}
					cumulative += Math.Pow(v0 - average, 2);
					cnt++;
				}
			}

			// A single active shot has no spread, so its deviation is 0 rather than 0 / 0.
			double variance = cnt > 1 ? cumulative / (cnt - 1) : 0;
			return Math.Sqrt(variance);
		}

		public abstract void CalcTrackMinMax();

		/// <summary>
		/// Writes into the report's folder; a failure only shows a message box and is not thrown
		/// on.
		/// </summary>
		public void SaveNotesFile() 
		{
			try
			{
				File.WriteAllText(Path.Combine(ReportFolder, MainModel.NOTES_FILE), Notes);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Fehler beim Schreiben der Notes: " + ex.Message + ".");
			}
		}

		public void SaveShotsSelectionFile()
		{
			try
			{
				// Create Shot Selection String
				string shotSelection = "";
				// Builds a list such as "1,3,4" from active shots in list order, the format
				// SetShotSelection reads back.
				foreach(var shot in Shots)
                {
					if (shot.Active)
                    {
						if (!string.IsNullOrEmpty(shotSelection))
						{
							shotSelection += ",";
						}
						shotSelection += shot.ShotNumber.ToString();
					}
                }
				// Save Shot Selection String
				File.WriteAllText(Path.Combine(ReportFolder, MainModel.SHOT_SELECTION_FILE), shotSelection);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Fehler beim Schreiben der Schuss-Auswahl: " + ex.Message + ".");
			}
		}

		/// <summary>
		/// Returns without change on null or blank input. Otherwise every shot is first deactivated
		/// and each listed number is reactivated; numbers with no matching shot are ignored. A
		/// non-numeric entry, or two shots with the same number, makes Parse or SingleOrDefault
		/// throw. That leaves only the earlier entries active, leaves statistics not recomputed,
		/// and shows a message.
		/// </summary>
		public void SetShotSelection(string shotSelection)
        {
			try
			{
				if (string.IsNullOrWhiteSpace(shotSelection))
				{
					return;
				}
				// Mach alle Inaktiv
				var shotNumbers = shotSelection.Split(new char[] { ',' });
				Shots.ForEach(x => x.Active = false);
				// Aktiviere alle gewünschten
				foreach (var s in shotNumbers)
				{
					var nr = int.Parse(s);
					var shot = Shots.SingleOrDefault(x => x.ShotNumber == nr);
					if (shot != null)
					{
						shot.Active = true;
					}
				}
				// Berechne alles neu
				CalcData();
				CalcFaktor();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Fehler beim Laden der Schuss-Auswahl: " + ex.Message + ".");
			}
		}
	}
}
