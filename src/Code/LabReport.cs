/*
 * Reads a semicolon-separated report whose name ends in Report.csv into header fields and shots.
 * Rows before the one whose first cell is "Shot ID" are key/value header rows. Every later row
 * containing the separator becomes a LabReportShot, which also loads its track file from the TRK
 * subfolder when that file exists. Bullet weight comes from the first shot row, in grains or grams
 * according to the "Units weight" header. CalcTrackMinMax then sizes the chart from all track
 * velocities of active shots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using aBasics.WpfBasics;
using System.Windows;
using LiveCharts.Definitions.Series;
using LiveCharts.Wpf;
using LiveCharts;
using LiveCharts.Defaults;

namespace LabradarView.Code
{
	public class LabReport : AbstractReport
	{
		/// <summary>
		/// Static, so a "sep=" first line changes the separator for every later LabReport read as
		/// well.
		/// </summary>
		private static char sep = ';';
		public LabReport()
        {
			// Starts in track mode, so shots draw as velocity-over-distance lines.
			TrackMode = true;
		}
		public override string[] ShotLabels { get => null; }
		public override bool ReadFileData(string file)
		{
			if (!file.EndsWith("Report.csv"))
			{
				return false;
			}

			FileInfo fi = new FileInfo(file);
			ReportFolder = Path.GetDirectoryName(file);
			if (string.IsNullOrEmpty(ReportFolder))
			{
				throw new Exception("Could not determine ReportFolder!");
			}
			Shots = new List<AbstractShot>();
			// Parses with "." as decimal point and no grouping, independent of the system culture.
			var numberFormatProvider = new NumberFormatInfo
			{
				NumberDecimalSeparator = ".",
				NumberGroupSeparator = ""
			};

			var lines = File.ReadAllLines(file);
			if (lines[0].Contains("sep="))
			{
				sep = lines[0].Replace("sep=", "").Trim().ToCharArray()[0];
			}

			bool allShotsStarted = false;

			// Set when the header names grains; decides which weight field column 14 fills.
			bool setBulletWeight = false;

			bool bulletWeightSet = false;

			foreach (var line in lines)
			{
				if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(line.Trim()))
                {
					continue;
                }
				// Strips NUL characters, which would otherwise stay inside the cells.
				var l = line.Replace("\0", "");
				if (l.Contains(sep.ToString()))
				{
					var values = l.Split(new char[] { sep });
					if (allShotsStarted)
					{
						// All Shots
						var shot = new LabReportShot();
						shot.ReadValues(values);

						if (!bulletWeightSet)
						{
							bulletWeightSet = true;
							if (!string.IsNullOrEmpty(values[14]))
							{
								var weight = double.Parse(values[14], numberFormatProvider);
								if (setBulletWeight)
								{
									BulletWeightGrain = weight;
								}
								else
								{
									BulletWeightGramm = weight;
								}
							}
						}

						// Get Single Track Values
						string n = shot.ShotNumber.ToString().PadLeft(4, '0');
						// Shot 7 gives TRK\Shot0007 Track.csv inside the report folder.
						var trackFilename = System.IO.Path.Combine(ReportFolder, "TRK", $"Shot{n} Track.csv");
						if (File.Exists(trackFilename))
						{
							shot.AddTracks(trackFilename);
						}

						try
						{
							// Columns 15 and 16 hold date and time. A date of the form a-b-c is
							// rewritten to b.a.c before parsing with the current culture. Captured
							// is set on every row, so it ends up as the last shot's time.
							string date = values[15];
							if (date.Contains("-"))
							{
								string[] dateParts = date.Split(new char[] { '-' });
								date = dateParts[1] + "." + dateParts[0] + "." + dateParts[2];
							}

							Captured = DateTime.Parse(date + " " + values[16]);
						}
						catch (Exception ex)
						{
							// The error is shown once per report; later failing rows fall back
							// silently to the file's last write time.
							if (!TimeErrorReported)
							{
								MessageBox.Show("Fehler beim ermitteln der Uhrzeit: " + ex.Message + ".");
								TimeErrorReported = true;
							}
							Captured = fi.LastWriteTime;
						}

						Shots.Add(shot);
					}
					else
					{
						// Header information
						switch (values[0].Trim())
						{
							case "Device ID":
								DeviceId = values[1];
								break;
							case "Series No":
								SeriesNo = values[1];
								break;
							case "Units velocity":
								UnitVelocity = values[1];
								break;
							case "Units distances":
								UnitDistances = values[1];
								break;
							case "Units weight":
								if (!string.IsNullOrEmpty(values[1]) && values[1].Contains("grain"))
								{
									setBulletWeight = true;
								}
								break;
							case "Total number of shots":
								TotalNumberOfShots = int.Parse(values[1]);
								break;
							case "Stats - Average":
								StatsAverage = double.Parse(values[1], numberFormatProvider);
								StatsAverageUnit = values[2];
								break;
							case "Stats - Highest":
								StatsHighest = double.Parse(values[1], numberFormatProvider);
								StatsHighestUnit = values[2];
								break;
							case "Stats - Lowest":
								StatsLowest = double.Parse(values[1], numberFormatProvider);
								StatsLowestUnit = values[2];
								break;
							case "Stats - Ext. Spread":
								StatsExtSpread = double.Parse(values[1], numberFormatProvider);
								StatsExtSpreadUnit = values[2];
								break;
							case "Stats - Std. Dev":
								StatsStdDev = double.Parse(values[1], numberFormatProvider);
								StatsStdDevUnit = values[2];
								break;
							case "Shot ID":
								allShotsStarted = true;
								break;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Bounds span every track velocity of active shots, 10 above and 20 below, so 812.4 gives
		/// 822 and 792. With no tracks, the max stays 0 and the min 99999.
		/// </summary>
		public override void CalcTrackMinMax()
		{
			TrackMax = 0;
			TrackMin = 99999;
			foreach (var shot in Shots)
			{
				if (!shot.Active || shot.Tracks == null)
				{
					continue;
				}
				foreach (var track in shot.Tracks)
				{
					int maxForTrack = (int)Math.Round(track.Velo + 10);
					int minForTrack = (int)Math.Round(track.Velo - 20);
					if (maxForTrack > TrackMax)
					{
						TrackMax = maxForTrack;
					}
					if (minForTrack < TrackMin)
					{
						TrackMin = minForTrack;
					}
				}
			}
		}
	}	
}
