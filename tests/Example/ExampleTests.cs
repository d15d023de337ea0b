using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Example
{
    public class ExampleTests
    {
        /// <summary>
        /// The example as the README runs it, in its own process: the feature named on its command
        /// line is on, the key it types is refused, and the wizard completes.
        /// </summary>
        [Fact]
        public void ExampleSellsTheMp3PackWithTheFeatureNamedOnItsCommandLine()
        {
            // Built through the project reference: beside this output, or in example/bin/<configuration>/<framework>.
            var output = AppContext.BaseDirectory;
            var example = new[] { output, output.Replace(Path.Combine("tests", "bin"), Path.Combine("example", "bin")) }
                .Select(folder => Path.Combine(folder, "Example.dll")).First(File.Exists);
            var start = new ProcessStartInfo("dotnet", new[] { example, "mp3", "EXAMPLE-KEY-0000", "-WarmupInappBrowserFeature" })
            {
                RedirectStandardOutput = true
            };

            using (var process = Process.Start(start))
            {
                var printed = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                Assert.Contains("WarmupInappBrowserFeature is enabled", printed);
                Assert.Contains("[key field] \"EXAMPLE-KEY-0000\": refused", printed);
                Assert.Contains("Completed.", printed);
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
