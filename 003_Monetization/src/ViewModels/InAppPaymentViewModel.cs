/*
 * Backs a window that hosts an in-app payment page. Most commands pass straight through to
 * InAppPaymentModel. The opening-completed command also hides the loading animation and sets a
 * scroll position.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Common.Commands;
using Common.ViewModels;
using Monetization.Model;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.InApp;

namespace Monetization.ViewModels
{
	public class InAppPaymentViewModel : ViewModelBase, IInAppPaymentViewModel
	{
		public InAppPaymentViewModel(IInAppPaymentTextProvider textProvider, InAppPaymentModel inAppPaymentModel)
		{
			_inAppPaymentModel = inAppPaymentModel;
			Title = textProvider.Title;
		}

		public ICommand InAppOpeningCompletedCommand => new DelegateCommand(InAppOpeningCompleted);

		public ICommand OpeningInterruptedCommand => new DelegateCommand(_inAppPaymentModel.InterruptOpeningInApp);

		public ICommand InAppOpeningStartedCommand => new DelegateCommand(_inAppPaymentModel.StartOpeningInApp);

		public ICommand PaymentSystemSelectedCommand => new DelegateCommand<string>(paymentSystem
			=> { _inAppPaymentModel.SelectPaymentSystem(paymentSystem); });

		public ICommand InAppWindowClosedCommand => new DelegateCommand(_inAppPaymentModel.InAppClosed);

		public string Title { get; }

		/// <summary>
		/// A new Uri is built on each read. A relative or malformed TargetLink makes the
		/// constructor throw UriFormatException, and a null one throws ArgumentNullException.
		/// </summary>
		public Uri TargetUrl => new Uri(_inAppPaymentModel.TargetLink);

		public bool IsAnimationVisible
		{
			get => _isAnimationVisible;
			set
			{
				_isAnimationVisible = value;
				OnPropertyChanged(nameof(IsAnimationVisible));
			}
		}

		public Point ScrollPosition
		{
			get => _scrollPosition;
			set
			{
				_scrollPosition = value;
				OnPropertyChanged(nameof(ScrollPosition));
			}
		}

		/// <summary>
		/// The model is told first. Then the animation, which is visible from construction, is
		/// hidden and the view is scrolled to x 0, y 100.
		/// </summary>
		private void InAppOpeningCompleted()
		{
			_inAppPaymentModel.LoadCompleted();
			IsAnimationVisible = false;
			ScrollPosition = new Point(0, 100);
		}

		private readonly InAppPaymentModel _inAppPaymentModel;
		private Point _scrollPosition;
		private bool _isAnimationVisible = true;
	}
}
