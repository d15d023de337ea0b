/*
 * The recording doubles keep every URL, event or closed view-model type in a public list for later
 * assertions, and each adds under a lock on its own list. The other doubles give fixed answers:
 * Staging as the environment, euros as the currency, and a licence key held in memory. The
 * dispatcher double runs each action on the calling thread.
 */
using System;
using System.Collections.Generic;
using Analytics;
using Common.Interfaces;
using Common.Services;
using Common.Tools;
using Common.Tools.Web;
using Monetization.Payments;
using Monetization.Services;

namespace Tests.Monetization
{
    // Minimal doubles of the services a host hands in.
    public class RecordingUrlOpener : IUrlOpener
    {
        public List<Uri> Opened { get; } = new List<Uri>();
        public void OpenUrl(Uri url) { lock (Opened) Opened.Add(url); }
    }

    public class RecordingAnalytics : IAnalytics
    {
        public List<IEvent> Events { get; } = new List<IEvent>();
        public void HandleEvent(IEvent e) { lock (Events) Events.Add(e); }
    }

    public class RecordingNavigator : INavigator
    {
        public List<Type> Closed { get; } = new List<Type>();
        /// <summary>
        /// NavigateTo and CloseByInstance do nothing and record nothing; only Close by type is
        /// kept.
        /// </summary>
        public void NavigateTo(object viewModel) { }
        public void CloseByInstance(object viewModel) { }
        public void Close(Type viewModelType) { lock (Closed) Closed.Add(viewModelType); }
    }

    public class ImmediateDispatcher : IThreadDispatcher
    {
        /// <summary>
        /// The priority is ignored and the action runs at once, before Invoke returns.
        /// </summary>
        public void Invoke(ThreadDispatcherPriority priority, Action action) => action();
    }

    public class Environment : IEnvironmentProvider
    {
        public ApplicationEnvironment GetEnvironment() => ApplicationEnvironment.Staging;
    }

    public class EuroCurrency : IOfferCurrencyProvider
    {
        public Currency GetCurrency() => Currency.Euro;
    }

    public class MemoryLicenseStorage : ILicenseStorage
    {
        public string Key { get; set; }
        /// <summary>
        /// Save replaces any earlier key, and after Delete, Read returns null.
        /// </summary>
        public void Save(string key) => Key = key;
        public void Delete() => Key = null;
        public string Read() => Key;
    }
}
