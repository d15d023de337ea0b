/*
 * Attached properties that turn a routed event into a command call. Setting Event1 on an element
 * moves one static handler from the old event to the new one. When the event reaches that element,
 * the handler reads the element's CommandProperty1 at that moment and runs it if CanExecute(null)
 * allows, so changing the command later needs no new subscription.
 */
using System.Windows;
using System.Windows.Input;

namespace Monetization.Views.CustomControls
{
    /// <summary>
    /// Runs a command when an element raises a routed event: Event1 names the event,
    /// CommandProperty1 the command run with no parameter.
    /// </summary>
    public static class TriggerExtension
    {
        public static readonly DependencyProperty Event1Property =
            DependencyProperty.RegisterAttached("Event1", typeof(RoutedEvent), typeof(TriggerExtension),
                new PropertyMetadata(null, Event1Changed));

        public static readonly DependencyProperty CommandProperty1Property =
            DependencyProperty.RegisterAttached("CommandProperty1", typeof(ICommand), typeof(TriggerExtension),
                new PropertyMetadata(null));

        public static RoutedEvent GetEvent1(DependencyObject element)
        {
            return (RoutedEvent) element.GetValue(Event1Property);
        }

        public static void SetEvent1(DependencyObject element, RoutedEvent value)
        {
            element.SetValue(Event1Property, value);
        }

        public static ICommand GetCommandProperty1(DependencyObject element)
        {
            return (ICommand) element.GetValue(CommandProperty1Property);
        }

        public static void SetCommandProperty1(DependencyObject element, ICommand value)
        {
            element.SetValue(CommandProperty1Property, value);
        }

        private static void Event1Changed(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            // A new delegate still removes the earlier subscription, because RemoveHandler matches
            // delegates by target and method and ExecuteCommand is static.
            var handler = new RoutedEventHandler(ExecuteCommand);
            // Only UIElement and ContentElement take routed-event handlers; on any other
            // DependencyObject, setting Event1 does nothing.
            if (element is UIElement uiElement)
            {
                if (e.OldValue is RoutedEvent oldEvent) uiElement.RemoveHandler(oldEvent, handler);
                if (e.NewValue is RoutedEvent newEvent) uiElement.AddHandler(newEvent, handler);
            }
            else if (element is ContentElement contentElement)
            {
                if (e.OldValue is RoutedEvent oldEvent) contentElement.RemoveHandler(oldEvent, handler);
                if (e.NewValue is RoutedEvent newEvent) contentElement.AddHandler(newEvent, handler);
            }
        }

        private static void ExecuteCommand(object sender, RoutedEventArgs e)
        {
            // sender is the element the handler was added to, not the event's original source, so
            // the command is read from the element that carries the attached properties.
            var command = GetCommandProperty1((DependencyObject) sender);
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
