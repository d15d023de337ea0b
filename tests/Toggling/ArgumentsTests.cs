/*
 * Checks that `Arguments.Parse` skips the leading program path, even when it is quoted and has
 * spaces. It reads `-name` and `/name=value` options, maps a flag with no value to an empty
 * string, and collects a repeated option's values into a list in the order given.
 */
using System.Collections.Generic;
using Toggling;
using Xunit;

namespace Tests.Toggling
{
    public class ArgumentsTests
    {
        [Fact]
        public void ParsesOptionsAfterTheProgram()
        {
            var arguments = Arguments.Parse("\"C:\\Program Files\\app.exe\" -FunnelsFeature /Mode=fast");

            Assert.Equal("", arguments["FunnelsFeature"]);
            Assert.Equal("fast", arguments["Mode"]);
            Assert.False(arguments.ArgumentDictionary.ContainsKey("C:\\Program Files\\app.exe"));
        }

        [Fact]
        public void RepeatedOptionBecomesAList()
        {
            var arguments = Arguments.Parse("app.exe -x=a -x=b -x=c");

            // Repeats produce a `List<object>` holding the three values in command-line order.
            Assert.Equal(new List<object> { "a", "b", "c" }, arguments["x"]);
        }
    }
}
