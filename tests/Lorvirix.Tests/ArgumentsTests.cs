using Lorvirix;
using Lorvirix.Configuration;
using Xunit;

namespace Lorvirix.Tests
{
    public class ArgumentsTests
    {
        private class SampleArguments : ArgumentsBase
        {
            public SampleArguments(params string[] arguments) : base(arguments) { }

            [ArgumentAlias("dialog")]
            [DefaultArgument]
            [DefaultArgumentValue(null)]
            public string Dialog => (string)this["Dialog"];
        }

        [Fact]
        public void ParsesNamedAndBareArguments()
        {
            var arguments = new SampleArguments("/lic.apply=ABC", "/verbose", "about");

            Assert.Equal("ABC", arguments.ApplyLicenseCode);
            Assert.Equal(Verbosity.Console, arguments.Verbosity);
            Assert.Equal("about", arguments.Dialog);
        }
    }
}
