// Stands in for the outside web services the code calls: runs the stand-in until Enter is pressed.
using System;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        /// <summary>
        /// Servers [port]: serves the stand-in endpoints on 127.0.0.1 (a free port when none is
        /// given) and prints each request it receives.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var server = new StandInServer())
            {
                server.RequestReceived += request => Console.WriteLine(request);
                server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
                Console.WriteLine($"Listening on http://127.0.0.1:{server.Port}/ for {string.Join(", ", server.Handlers.Keys)}");
                Console.WriteLine("Press Enter or Ctrl+C to stop.");
                var stopped = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, eventArgs) =>
                {
                    eventArgs.Cancel = true;
                    stopped.Set();
                };
                // Without an input console ReadLine returns null at once: then only Ctrl+C stops.
                if (Console.ReadLine() == null)
                {
                    stopped.Wait();
                }
            }
        }
    }
}
