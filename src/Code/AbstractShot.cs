/*
 * Base for one shot: summary velocities, an optional list of track points and an Active flag that
 * report statistics honour; subclasses fill it from a CSV row through ReadValues.
 */
using System.Collections.Generic;


using aBasics.WpfBasics;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using LiveCharts.Helpers;
using LiveCharts.Definitions.Series;

namespace LabradarView.Code
{
	public abstract class AbstractShot
	{
		public bool Active;
		public List<LabReportShotTrack> Tracks;
		public int ShotNumber;
		public double V0;
		public double V10;
		public double V20;
		public double V30;
		public double V40;
		public double V50;

		public abstract void ReadValues(string[] fields);

		/// <summary>
		/// Property wrappers that read and write the same fields.
		/// </summary>
		public int ShotNumberG { get => ShotNumber; set => ShotNumber = value; }
		public double V0G { get => V0; set => V0 = value; }
		public bool ActiveG { get => Active; set => Active = value; }

		/// <summary>
		/// Default chart series: one transparent column holding V0; both parameters are ignored
		/// here.
		/// </summary>
		public virtual ISeriesView GetTrackSeries(int distanceLimit, bool trackMode)
		{
			var cs = new ColumnSeries();
			cs.Title = ShotNumber.ToString();
			cs.Fill = System.Windows.Media.Brushes.Transparent;
			cs.StrokeThickness = 1;
			cs.ColumnPadding = 10;
			cs.Values = new ChartValues<double>() { V0 };
			return cs;
		}

		/// <summary>
		/// Maps distance to velocity for points up to distanceLimit inclusive. Empty when no track
		/// was loaded; two points with the same distance make Add throw.
		/// </summary>
		public Dictionary<double, double> GetTrackData(int distanceLimit)
		{
			var result = new Dictionary<double, double>();
			if (Tracks == null)
			{
				return result;
			}
			foreach (var track in Tracks)
			{
				if (track.Dist > distanceLimit)
				{
					continue;
				}
				result.Add(track.Dist, track.Velo);
			}
			return result;
		}

	}
}
