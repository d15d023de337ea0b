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
    }
}
