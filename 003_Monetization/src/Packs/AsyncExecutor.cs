using System;
using System.Windows;

namespace Monetization.Packs
{
	/// <summary>
	/// Runs an action from a thread-pool thread, which then dispatches it back to the WPF UI thread
	/// and blocks until it finishes.
	/// </summary>
	public class AsyncExecutor : Common.Tools.IExecutor
	{
		public void Execute(Action action)
		{
			var backgroundAction = new Action(
			() =>
			{
					// Application.Current must still exist when the background thread runs, or
					// this throws.
					Application.Current.Dispatcher.Invoke(new Action(action));
			});
			// BeginInvoke without EndInvoke, so the caller never sees exceptions the action
			// throws.
			backgroundAction.BeginInvoke(null, null);
		}

		public void Execute(Action<object> action, object parameter)
		{
			var backgroundAction = new Action<object>(p =>
			{
				Application.Current.Dispatcher.Invoke(new Action<object>(action), p);
			});
			backgroundAction.BeginInvoke(parameter, null, null);
		}
	}
}
