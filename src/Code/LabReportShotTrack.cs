/*
 * One track reading (time, velocity, distance, SNR) parsed from a separator-delimited line with
 * "." as decimal point.
 */
using System.Globalization;

using LiveCharts.Wpf;
 
namespace LabradarView.Code
{
	public class LabReportShotTrack
	{
		public double Time;
		public double Velo;
		public double Dist;
		public double SNR;

		public LabReportShotTrack(double time, double velo, double dist)
        {
			Time = time;
			Velo = velo;
			Dist = dist;
		}

		public LabReportShotTrack(string line, char sep)
		{
			var numberFormatProvider = new NumberFormatInfo
			{
				NumberDecimalSeparator = ".",
				NumberGroupSeparator = ""
			};
			var values = line.Split(new char[] { sep });
			Time = double.Parse(values[0], numberFormatProvider);
			Velo = double.Parse(values[1], numberFormatProvider);
			Dist = double.Parse(values[2], numberFormatProvider);
			// A "-" in the fourth cell stores 0; fewer than four cells throws, which AddTracks
			// catches.
			if (values[3].Contains("-"))
            {
				SNR = 0;
            }
			else
            {
				SNR = double.Parse(values[3], numberFormatProvider);
			}
		}
	}
}
