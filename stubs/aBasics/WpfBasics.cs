// Stand-in for the author's helper library aBasics, which can't be had: only the members that
// LabradarView calls, written from its callers.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace aBasics.WpfBasics
{
	/// <summary>
	/// A window that keeps its size and position in the exe config's appSettings, under keys that
	/// begin with the window's class name.
	/// </summary>
	public class WpfRememberSizeWindow : Window
	{
		/// <summary>
		/// Runs once the derived constructor is done and the window is about to be shown.
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			RestoreWindowSizeAndPos();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!e.Cancel)
				SaveWindowSizeAndPos();
		}

		protected virtual void RestoreWindowSizeAndPos()
		{
			string bounds = ConfigurationManager.AppSettings[GetType().Name + ".Bounds"];
			if (string.IsNullOrEmpty(bounds))
				return;

			Rect rect = Rect.Parse(bounds);
			Left = rect.Left;
			Top = rect.Top;
			Width = rect.Width;
			Height = rect.Height;
		}

		protected virtual void SaveWindowSizeAndPos()
		{
			Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			string key = GetType().Name + ".Bounds";
			config.AppSettings.Settings.Remove(key);
			config.AppSettings.Settings.Add(key, RestoreBounds.ToString(CultureInfo.InvariantCulture));
			config.Save(ConfigurationSaveMode.Modified);
			// The next window of this kind reads the saved values, not the ones cached at start.
			ConfigurationManager.RefreshSection("appSettings");
		}
	}

	public static class Images
	{
		/// <summary>
		/// Reads the whole picture at once, so the file is not kept open and locked.
		/// </summary>
		public static ImageSource ImageSourceFromFile(string path)
		{
			BitmapImage image = new BitmapImage();
			using (FileStream stream = File.OpenRead(path))
			{
				image.BeginInit();
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = stream;
				image.EndInit();
			}
			image.Freeze();
			return image;
		}
	}

	public class UIController : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged for all properties.
		/// </summary>
		public virtual void NotifyPropertyChanged()
		{
			NotifyPropertyChanged(null);
		}

		public virtual void NotifyPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public class RelayCommand : ICommand
	{
		private readonly Action<object> execute;
		private readonly Predicate<object> canExecute;

		public RelayCommand(Action<object> execute, Predicate<object> canExecute)
		{
			this.execute = execute;
			this.canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return canExecute == null || canExecute(parameter);
		}

		public void Execute(object parameter)
		{
			execute(parameter);
		}
	}
}
