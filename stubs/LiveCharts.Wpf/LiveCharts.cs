// Stand-in for the LiveCharts 0.9 chart renderer (LiveCharts and LiveCharts.Wpf), which can't be had here.
// It draws nothing: it holds only the types and members that LabradarView's code and XAML use.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
	/// <summary>
	/// Only two legend positions are declared here, while LiveCharts 0.9 also offers Top, Bottom
	/// and Left.
	/// </summary>
	public enum LegendLocation { None, Right }

	public enum TooltipSelectionMode { OnlySender, SharedXValues }

	public class SeriesCollection : ObservableCollection<ISeriesView>
	{
	}

	public class ChartValues<T> : ObservableCollection<T>
	{
	}
}

namespace LiveCharts.Defaults
{
	/// <summary>
	/// Setting X or Y raises no change notice in this stub, whereas LiveCharts' ObservablePoint
	/// tells its chart to redraw.
	/// </summary>
	public class ObservablePoint
	{
		public ObservablePoint(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
	}
}

namespace LiveCharts.Definitions.Series
{
	public interface ISeriesView
	{
	}
}

namespace LiveCharts.Helpers
{
	/// <summary>
	/// Present so that <c>using LiveCharts.Helpers;</c> compiles; nothing in it is called.
	/// </summary>
	public static class Extentions
	{
	}
}

namespace LiveCharts.Wpf
{
	public abstract class Series : ISeriesView
	{
		public string Title { get; set; }
		public IList Values { get; set; }
		public Brush Fill { get; set; }
		public Brush Stroke { get; set; }
		public double StrokeThickness { get; set; }
		public bool DataLabels { get; set; }
	}

	public class ColumnSeries : Series
	{
		public double ColumnPadding { get; set; }
	}

	public class LineSeries : Series
	{
		public double LineSmoothness { get; set; }
		public double PointGeometrySize { get; set; }
	}

	public class DefaultTooltip
	{
		public TooltipSelectionMode SelectionMode { get; set; }
	}

	public class Axis : FrameworkElement
	{
		public static readonly DependencyProperty LabelsProperty =
			DependencyProperty.Register(nameof(Labels), typeof(IList<string>), typeof(Axis));
		public static readonly DependencyProperty MinValueProperty =
			DependencyProperty.Register(nameof(MinValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));
		public static readonly DependencyProperty MaxValueProperty =
			DependencyProperty.Register(nameof(MaxValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));

		public IList<string> Labels
		{
			get => (IList<string>)GetValue(LabelsProperty);
			set => SetValue(LabelsProperty, value);
		}

		public double MinValue
		{
			get => (double)GetValue(MinValueProperty);
			set => SetValue(MinValueProperty, value);
		}

		public double MaxValue
		{
			get => (double)GetValue(MaxValueProperty);
			set => SetValue(MaxValueProperty, value);
		}
	}

	/// <summary>
	/// This chart defines no template and draws nothing, unlike the LiveCharts chart, which renders
	/// its series and axes.
	/// </summary>
	public class CartesianChart : Control
	{
		public static readonly DependencyProperty SeriesProperty =
			DependencyProperty.Register(nameof(Series), typeof(SeriesCollection), typeof(CartesianChart));
		public static readonly DependencyProperty LegendLocationProperty =
			DependencyProperty.Register(nameof(LegendLocation), typeof(LegendLocation), typeof(CartesianChart));

		public SeriesCollection Series
		{
			get => (SeriesCollection)GetValue(SeriesProperty);
			set => SetValue(SeriesProperty, value);
		}

		public LegendLocation LegendLocation
		{
			get => (LegendLocation)GetValue(LegendLocationProperty);
			set => SetValue(LegendLocationProperty, value);
		}

		/// <summary>
		/// These are plain lists here rather than LiveCharts' AxesCollection.
		/// </summary>
		public List<Axis> AxisX { get; } = new List<Axis>();
		public List<Axis> AxisY { get; } = new List<Axis>();
		public object DataTooltip { get; set; } = new DefaultTooltip();

		/// <summary>
		/// The axes stand outside the element tree, so each one takes the chart's DataContext for
		/// the bindings written on it in XAML.
		/// </summary>
		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);
			foreach (Axis axis in AxisX.Concat(AxisY))
				axis.SetBinding(DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
		}
	}
}
