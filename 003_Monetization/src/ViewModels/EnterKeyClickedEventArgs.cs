/*
 * Carries the key string from an enter-key click to event handlers.
 */
using System;
using System.Windows.Input;
using Monetization.Payments;

namespace Monetization.ViewModels
{
	public class EnterKeyClickedEventArgs : EventArgs
	{
		public EnterKeyClickedEventArgs(string key)
		{
			Key = key;
		}

		public string Key { get; }
	}
}
