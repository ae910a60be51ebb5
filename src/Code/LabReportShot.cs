/*
 * Shot row from a Report.csv plus, when its track file exists, the velocity readings along the
 * flight path, drawn as a line series in track mode.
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

namespace LabradarView.Code
{
    public class LabReportShot : AbstractShot
	{
		public override void ReadValues(string[] fields)
		{
			// Columns 0 to 6 are parsed with int.Parse, so they must hold whole numbers.
			ShotNumber = int.Parse(fields[0]);
			V0 = int.Parse(fields[1]);
			V10 = int.Parse(fields[2]);
			V20 = int.Parse(fields[3]);
			V30 = int.Parse(fields[4]);
			V40 = int.Parse(fields[5]);
			V50 = int.Parse(fields[6]);
			Active = true;
		}

        public override ISeriesView GetTrackSeries(int distanceLimit, bool trackMode)
        {
			if (!trackMode)
			{ 
				return base.GetTrackSeries(distanceLimit, false);
			}
			// Keys are distances and values velocities, already filtered to distanceLimit.
			var trackData = GetTrackData(distanceLimit);

			var cs = new LineSeries();
			cs.Title = ShotNumber.ToString();
			cs.Fill = System.Windows.Media.Brushes.Transparent;
			cs.LineSmoothness = 0.1;
			cs.StrokeThickness = 1;
			cs.PointGeometrySize= 4;
			var cv = new ChartValues<ObservablePoint>();
			foreach (var tr in trackData.Keys)
			{
				cv.Add(new ObservablePoint(tr, trackData[tr]));
			}
			cs.Values = cv;
			return cs;

		}

		/// <summary>
		/// Replaces Tracks with the rows of the track file. Data starts at the first separated line
		/// beginning "0.00", and every later separated line is taken. A row that fails to parse
		/// shows a message and is skipped, while the remaining rows still load.
		/// </summary>
		public void AddTracks(string trackFilename)
		{
			char sep = ';';
			Tracks = new List<LabReportShotTrack>();
			var lines = File.ReadAllLines(trackFilename);
			if (lines[0].Contains("sep="))
			{
				sep = lines[0].Replace("sep=", "").Trim().ToCharArray()[0];
			}
			bool tracksStarted = false;
			foreach (var line in lines)
			{
				if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(line.Trim()))
				{
					continue;
				}
				var l = line.Replace("\0", "");
				if (l.Contains(sep.ToString()))
				{
					if (tracksStarted || l.StartsWith("0.00"))
					{
						tracksStarted = true;
						try
						{
							var track = new LabReportShotTrack(l, sep);
							Tracks.Add(track);
						}
						catch (Exception ex)
						{
							System.Windows.MessageBox.Show("Fehler beim Laden von Track: " + ex.Message + " überspringe die Datei " + trackFilename + ".");
							continue;
						}
					}
				}
			}
		}
	}
}
