/*
 * Reads a comma-separated export into a report, using the file's last write time as capture time.
 * Lines before the "Shot" header row fill the series, notes and stored statistics; each later row
 * becomes a MagnetoShot. Chart bounds are computed while reading from each V0, so CalcTrackMinMax
 * is empty and CalcData leaves them as set.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Globalization;
using System.IO;
using aBasics.WpfBasics;
using System.Windows;
using LiveCharts.Definitions.Series;
using LiveCharts.Wpf;

namespace LabradarView.Code
{
	public class MagnetoReport : AbstractReport
	{
		static char sep = ',';

		public override string[] ShotLabels { get => null; }
		public override bool ReadFileData(string file)
		{
			// Accepts any .csv file name, unlike LabReport.
			if (!file.EndsWith(".csv"))
			{
				return false;
			}

			FileInfo fi = new FileInfo(file);
			ReportFolder = Path.GetDirectoryName(file);
			if (string.IsNullOrEmpty(ReportFolder))
			{
				throw new Exception("Could not determine ReportFolder!");
			}
			Captured = fi.LastWriteTime;
			Shots = new List<AbstractShot>();
			var numberFormatProvider = new NumberFormatInfo
			{
				NumberDecimalSeparator = ".",
				NumberGroupSeparator = ""
			};

			var lines = File.ReadAllLines(file);

			bool allShotsStarted = false;

			TrackMax = 0;
			TrackMin = 99999;
			foreach (var line in lines)
            {
				// Lines of dashes are skipped before splitting.
				if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(line.Trim()) || line.StartsWith("----"))
				{
					continue;
				}
				var l = line.Replace("\0", "");
				if (l.Contains(sep.ToString()))
                {
					var values = l.Split(new char[] { sep });
					if (allShotsStarted)
					{
						// All Shots
						var shot = new MagnetoShot();
						shot.ReadValues(values);

						if (Shots.Count == 0)
						{
							// The third cell of the first shot row gives the velocity unit for the
							// whole report.
							UnitVelocity = values[2].Trim();
						}
						Shots.Add(shot);
						// Same margins as LabReport: 10 above and 20 below each V0.
						int maxForColumns = (int)Math.Round(shot.V0 + 10);
						int minForColumns = (int)Math.Round(shot.V0 - 20);
						if (maxForColumns > TrackMax)
						{
							TrackMax = maxForColumns;
						}
						if (minForColumns < TrackMin)
						{
							TrackMin = minForColumns;
						}
					}
					else
                    {
						// Header information
						switch (values[0].Trim())
						{
							case "Synced on:":
								break;
							case "Series":
								SeriesNo = values[1];
								// Cell 3 of the series row is the shot count.
								TotalNumberOfShots = int.Parse(values[3]);
								break;
							case "Notes":
								Notes = values[1];
								break;
							// One row carries two figures: lowest in cell 1 and highest in cell 3;
							// the Avg row likewise carries average and standard deviation.
							case "Min":
								StatsLowest = double.Parse(values[1], numberFormatProvider);
								StatsHighest = double.Parse(values[3], numberFormatProvider);
								break;
							case "Avg":
								StatsAverage = double.Parse(values[1], numberFormatProvider);
								StatsStdDev = double.Parse(values[3], numberFormatProvider);
								break;
							case "ES":
								StatsExtSpread = double.Parse(values[1], numberFormatProvider);
								break;
							case "Shot":
								allShotsStarted = true;
								break;
						}
					}
				}
            }
			return true;
		}

		public override void CalcTrackMinMax()
		{
		}
	}
}
