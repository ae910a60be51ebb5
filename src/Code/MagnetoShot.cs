 
/*
 * Reads shot number and V0 as whole numbers from the first two cells of a shot row and marks the
 * shot active.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using LiveCharts.Definitions.Series;

namespace LabradarView.Code
{
	public class MagnetoShot : AbstractShot
	{
		public override void ReadValues(string[] fields)
		{
			ShotNumber = int.Parse(fields[0]);
			V0 = int.Parse(fields[1]);
			Active = true;
		}
	}

}
