/*
 * Shows the shot chart, offering 100, 50, 25 and 14 as distance limits, with a tooltip listing
 * every series at the hovered x value.
 */
using System.Windows;
using System.Windows.Controls;
using LabradarView.Code;
using Microsoft.Win32;

namespace LabradarView.UserControls
{
    public partial class ShotsControl
    {
        internal ShotsControl(AllDataUiControler uic)
        {
            InitializeComponent();

            cbb_limit.Items.Add(100);
            cbb_limit.Items.Add(50);
            cbb_limit.Items.Add(25);
            cbb_limit.Items.Add(14);
            this.DataContext = uic;

            ((LiveCharts.Wpf.DefaultTooltip)chart_shots.DataTooltip).SelectionMode = LiveCharts.TooltipSelectionMode.SharedXValues;
        }
    }
}
