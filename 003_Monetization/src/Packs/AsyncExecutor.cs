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
					Application.Current.Dispatcher.Invoke(action);
			});
			// The task is not awaited, so the caller never sees exceptions the action throws.
			// (Delegate.BeginInvoke is not supported on .NET.)
			System.Threading.Tasks.Task.Run(backgroundAction);
		}

		public void Execute(Action<object> action, object parameter)
		{
			var backgroundAction = new Action<object>(p =>
			{
				Application.Current.Dispatcher.Invoke(action, p);
			});
			System.Threading.Tasks.Task.Run(() => backgroundAction(parameter));
		}
	}
}
