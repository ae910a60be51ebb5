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

		/// <summary>
		/// Parses one sample line "time;velocity;distance;SNR"; an SNR containing "-" is stored as
		/// 0.
		/// </summary>
		public LabReportShotTrack(string line, char sep)
		{
			var numberFormatProvider = new NumberFormatInfo
			{
				NumberDecimalSeparator = ".",
				NumberGroupSeparator = ""
			};
			var tracks = line.Split(new char[] { sep });
			Time = double.Parse(tracks[0], numberFormatProvider);
			Velo = double.Parse(tracks[1], numberFormatProvider);
			Dist = double.Parse(tracks[2], numberFormatProvider);
			if (tracks[3].Contains("-"))
            {
				SNR = 0;
            }
			else
            {
				SNR = double.Parse(tracks[3], numberFormatProvider);
			}
		}
	}
}
