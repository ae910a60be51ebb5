/*
 * Holds the one MainModel, created at startup and reached through the static MyApp accessor, and
 * attaches aBasics' BindingExceptionThrower.
 */
using System.Windows;
using LabradarView.Code;
using aBasics.WpfBindingErrors;

namespace LabradarView
{
    public partial class App : Application
    {
        internal MainModel MainModel { get; set; }
        public static App MyApp { get { return (App)Application.Current; } }

        public App()
        {
            this.MainModel = new MainModel();
            aBasics.WpfBindingErrors.BindingExceptionThrower.Attach();
        }
    }
}
