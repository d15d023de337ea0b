/*
 * Prints the view models a host would open as windows. For a pack container, NavigateTo records it
 * in Shown, subscribes to PropertyChanged on the container and on its key panel, and prints it.
 * From then on, every Title change reprints the visible panel and every KeyValidationResult change
 * prints the key verdict. CloseByInstance removes the same two handlers, while Close by type only
 * prints.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Common.Services;
using Monetization.Payments;
using Monetization.ViewModels;

namespace Example
{
    /// <summary>
    /// The host's navigator: where a host opens a window for a view model, this prints the view
    /// model with its texts and offers, and prints it again when the window switches its content.
    /// </summary>
    public class PrintingNavigator : INavigator
    {
        public object Shown { get; private set; }

        public void NavigateTo(object viewModel)
        {
            Console.WriteLine($"  [window opened] {viewModel.GetType().Name}");
            // The container shows again after its close button: it printed its new panel already.
            if (viewModel == Shown)
            {
                // Leaving before the subscriptions keeps a container shown twice from getting its
                // handlers twice and printing every change twice.
                return;
            }
            Shown = viewModel;
            // EnterKeyViewModel must already be set here, since it is subscribed now and
            // dereferenced by the cast.
            if (viewModel is IPackStateViewModel container)
            {
                ((INotifyPropertyChanged)container).PropertyChanged += OnContainerChanged;
                ((INotifyPropertyChanged)container.EnterKeyViewModel).PropertyChanged += OnEnterKeyChanged;
                Print(container);
            }
        }

        public void CloseByInstance(object viewModel)
        {
            Console.WriteLine($"  [window closed] {viewModel.GetType().Name}");
            if (viewModel is IPackStateViewModel container)
            {
                ((INotifyPropertyChanged)container).PropertyChanged -= OnContainerChanged;
                ((INotifyPropertyChanged)container.EnterKeyViewModel).PropertyChanged -= OnEnterKeyChanged;
            }
        }

        public void Close(Type viewModelType)
        {
            Console.WriteLine($"  [window closed] {viewModelType.Name}");
        }

        private static void OnContainerChanged(object sender, PropertyChangedEventArgs e)
        {
            // The container raises Title whenever it switches to another panel.
            if (e.PropertyName == nameof(IPackStateViewModel.Title))
            {
                Print((IPackStateViewModel)sender);
            }
        }

        private static void OnEnterKeyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IsCheckmarkVisible is what gets printed as accepted or refused.
            if (e.PropertyName == nameof(IEnterKeyViewModel.KeyValidationResult))
            {
                var enterKey = (IEnterKeyViewModel)sender;
                Console.WriteLine($"  [key field] \"{enterKey.Key}\": {(enterKey.IsCheckmarkVisible ? "accepted" : "refused")}, \"{enterKey.Text}\"");
            }
        }

        private static void Print(IPackStateViewModel container)
        {
            Console.WriteLine($"  [{container.Title}]");
            // Only the first visible panel is printed, tried in the order offer, discount, key; a
            // visible offer or discount panel of another concrete type prints only the title.
            if (container.OfferViewModel.IsVisible && container.OfferViewModel is OfferViewModel offer)
            {
                Console.WriteLine($"    {offer.Header}");
                foreach (var item in offer.Offers)
                {
                    // (*) marks each offer whose Type equals SelectedOfferType; if none matches,
                    // none is marked, though OfferViewModel then pays with its last offer.
                    Console.WriteLine($"    {(item.Type == offer.SelectedOfferType ? "(*)" : "( )")} {item.Type}: {Price(item)} ({item.Product})");
                }
                // A null PackFeatures prints as an empty list.
                Console.WriteLine($"    {offer.ExtraFeaturesTitle}: {string.Join("; ", offer.PackFeatures ?? Enumerable.Empty<string>())}");
                Console.WriteLine($"    [{offer.PayPalButtonText}] [{offer.FastspringButtonText}]");
            }
            else if (container.DiscountOfferViewModel.IsVisible && container.DiscountOfferViewModel is DiscountOfferViewModel discount)
            {
                Console.WriteLine($"    {discount.PackName} {discount.PackOffer}: {discount.OfferText}");
                Console.WriteLine($"    {discount.Offer.Type}: {Price(discount.Offer)} ({discount.Offer.Product})");
                Console.WriteLine($"    [{discount.PayPalButtonText}] [{discount.FastspringButtonText}]");
            }
            else if (container.EnterKeyViewModel.IsVisible)
            {
                Console.WriteLine($"    {container.EnterKeyViewModel.Text}");
            }
        }

        private static string Price(IOffer offer)
        {
            // The amount is formatted with the current culture, so 29.95 can print as 29,95,
            // followed by the sign of the offer's currency.
            return $"{offer.Price} {offer.Currency.ToCurrencySign()}";
        }
    }
}
