// Stand-in for the author's helper library aBasics, which can't be had: only the members that
// LabradarView calls, written from its callers.
using System;
using System.Diagnostics;

namespace aBasics.WpfBindingErrors
{
	/// <summary>
	/// Turns each data binding error that WPF traces into an exception, so a broken binding is
	/// not passed over silently.
	/// </summary>
	public static class BindingExceptionThrower
	{
		private static bool attached;

		public static void Attach()
		{
			if (attached)
				return;

			attached = true;
			// Without a refresh WPF traces binding errors only while a debugger is attached.
			PresentationTraceSources.Refresh();
			PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Error;
			PresentationTraceSources.DataBindingSource.Listeners.Add(new ThrowingListener());
		}

		private class ThrowingListener : TraceListener
		{
			private string pending = "";

			// The trace source writes the message header with Write and the message with WriteLine.
			public override void Write(string message)
			{
				pending += message;
			}

			public override void WriteLine(string message)
			{
				string text = pending + message;
				pending = "";
				throw new InvalidOperationException(text);
			}
		}
	}
}
