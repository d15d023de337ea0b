/*
 * Hosts a Windows Forms web browser inside a WPF control and reports page loading and payment
 * choices through bindable commands. Setting TargetUrl navigates the browser, and setting
 * ScrollPosition scrolls the loaded page by running script. The rest is driven by browser events.
 * The first navigation fires InAppOpeningStartedCommand, and every navigation installs a script
 * error hook that reaches OpeningInterruptedCommand through the scripting helper. A completed page
 * whose URL contains a fixed substring gets click handlers on its payment radio inputs, and the
 * first such page also fires InAppOpeningCompletedCommand. The two flags are never reset, so each
 * of those two commands fires at most once per control instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace Monetization.Views.CustomControls
{
  public partial class InAppWebBrowserControl
  {
    /// <summary>
    /// Changing this value navigates the embedded browser through UrlChangedCallback; setting an
    /// equal Uri raises no callback and so no reload.
    /// </summary>
    public static readonly DependencyProperty TargetUrlProperty =
      DependencyProperty.Register("TargetUrl", typeof(Uri), typeof(InAppWebBrowserControl), new FrameworkPropertyMetadata(UrlChangedCallback));

    /// <summary>
    /// Changing this value scrolls the current page through script; it does nothing while no
    /// document is loaded.
    /// </summary>
    public static readonly DependencyProperty ScrollPositionPropety =
      DependencyProperty.Register("ScrollPosition", typeof(Point), typeof(InAppWebBrowserControl), new FrameworkPropertyMetadata(ScrollPositionChangedCallback));

    public static readonly DependencyProperty InAppOpeningStartedCommandPropety =
      DependencyProperty.Register("InAppOpeningStartedCommand", typeof(ICommand), typeof(InAppWebBrowserControl));

    public static readonly DependencyProperty InAppOpeningCompletedCommandPropety =
      DependencyProperty.Register("InAppOpeningCompletedCommand", typeof(ICommand), typeof(InAppWebBrowserControl));

    public static readonly DependencyProperty OpeningInterruptedCommandPropety =
      DependencyProperty.Register("OpeningInterruptedCommand", typeof(ICommand), typeof(InAppWebBrowserControl));

    /// <summary>
    /// Executed with the clicked radio input's value attribute as its parameter.
    /// </summary>
    public static readonly DependencyProperty PaymentSystemSelectedCommandPropety =
      DependencyProperty.Register("PaymentSystemSelectedCommand", typeof(ICommand), typeof(InAppWebBrowserControl));

    /// <summary>
    /// Once-only latches for the started and completed commands; nothing clears them.
    /// </summary>
    private bool _inAppOpeningStartedHandled;
    private bool _inAppOpeningCompletedHandled;

    public InAppWebBrowserControl()
    {
      InitializeComponent();

      // Script calls to window.external reach this helper, whose OnErrorOccured executes
      // OpeningInterruptedCommand with a null parameter if one is bound.
      WebBrowser.ObjectForScripting = new InAppWebBrowserScriptingHelper(() => OpeningInterruptedCommand?.Execute(null));
      WebBrowser.Navigating += OnWebBrowserNavigating;
      WebBrowser.Navigated += OnWebBrowserNavigated;
      WebBrowser.DocumentCompleted += OnWebBrowserDocumentCompleted;
    }

    public Uri TargetUrl
    {
      get { return (Uri)GetValue(TargetUrlProperty); }
      set { SetValue(TargetUrlProperty, value); }
    }

    public Point ScrollPosition
    {
      get { return (Point)GetValue(ScrollPositionPropety); }
      set { SetValue(ScrollPositionPropety, value); }
    }

    public ICommand InAppOpeningStartedCommand
    {
      get { return (ICommand)GetValue(InAppOpeningStartedCommandPropety); }
      set { SetValue(InAppOpeningStartedCommandPropety, value); }
    }

    public ICommand InAppOpeningCompletedCommand
    {
      get { return (ICommand)GetValue(InAppOpeningCompletedCommandPropety); }
      set { SetValue(InAppOpeningCompletedCommandPropety, value); }
    }

    public ICommand OpeningInterruptedCommand
    {
      get { return (ICommand)GetValue(OpeningInterruptedCommandPropety); }
      set { SetValue(OpeningInterruptedCommandPropety, value); }
    }

    public ICommand PaymentSystemSelectedCommand
    {
      get { return (ICommand)GetValue(PaymentSystemSelectedCommandPropety); }
      set { SetValue(PaymentSystemSelectedCommandPropety, value); }
    }

    void OnWebBrowserNavigating(object sender, WebBrowserNavigatingEventArgs webBrowserNavigatingEventArgs)
    {
      if (_inAppOpeningStartedHandled)
        return;

      _inAppOpeningStartedHandled = true;
      InAppOpeningStartedCommand?.Execute(null);
    }

    private void OnWebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs eventArgs)
    {
      // Pages whose URL lacks this substring are ignored entirely, so they get neither payment
      // hooks nor the completed command.
      if (!eventArgs.Url.AbsoluteUri.Contains("onfastspring"))
        return;

      // Runs on every matching completion, before the once-only check, so each newly loaded
      // matching page has its payment buttons hooked.
      SubscribeToPaymentButtonsEvents();

      if (_inAppOpeningCompletedHandled)
        return;

      _inAppOpeningCompletedHandled = true;
      InAppOpeningCompletedCommand?.Execute(null);
    }

    private void OnWebBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
    {
      // Replaces window.onerror after each navigation so that any script error in the page calls
      // back into the scripting helper.
      WebBrowser.Document?.InvokeScript("execScript", new object[] { "window.onerror = function(m,u,l) { window.external.OnErrorOccured(); }", "JavaScript" });
    }

    private static void UrlChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is InAppWebBrowserControl browser)
      {
        browser.WebBrowser.Url = e.NewValue as Uri;
      }
    }

    private static void ScrollPositionChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is InAppWebBrowserControl browser)
      {
        var newScrollPosition = e.NewValue is Point position ? position : new Point();
        // Culture-invariant formatting keeps '.' as the decimal separator, e.g. Point(0, 120.5)
        // becomes window.scrollTo(0,120.5);.
        if (e.NewValue is Point)
          browser.WebBrowser.Document?.InvokeScript("execScript", new object[] { string.Format(CultureInfo.InvariantCulture, "window.scrollTo({0},{1});", newScrollPosition.X, newScrollPosition.Y), "JavaScript" });
      }
    }

    private void SubscribeToPaymentButtonsEvents()
    {
      if (WebBrowser.Document != null)
      {
        // Only input elements named payment-option-type are hooked, and inputs with an empty or
        // missing value attribute are skipped below.
        var paymentRadioButtons = WebBrowser.Document.GetElementsByTagName("input").GetElementsByName("payment-option-type");
        foreach (HtmlElement paymentRadioButton in paymentRadioButtons)
        {
          var paymentSystem = paymentRadioButton.GetAttribute("value");
          if (string.IsNullOrEmpty(paymentSystem))
            continue;

          // paymentSystem is declared inside the loop body, so each lambda keeps its own input's
          // value.
          paymentRadioButton.Click += (sender, args) => PaymentSystemSelectedCommand?.Execute(paymentSystem);
        }
      }
    }
  }

  /// <summary>
  /// Helper to communicate with JS invoked from WebBrowser control methods.
  /// Don't rename OnErrorOccured -its name is used in JS that called from WebBrowser.Navigated event handler (window.external.OnErrorOccured()). 
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  public class InAppWebBrowserScriptingHelper
  {
    private readonly Action _interruptOpeningAction;

    public InAppWebBrowserScriptingHelper(Action interruptOpeningAction)
    {
      _interruptOpeningAction = interruptOpeningAction;
    }

    public void OnErrorOccured()
    {
      _interruptOpeningAction();
    }
  }
}
