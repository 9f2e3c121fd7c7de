using System;
using System.Collections.Generic;
using System.Linq;
using Lorvirix.Configuration;
using Lorvirix.Diagnostics.Logging;
using Xunit;

namespace Lorvirix.Tests
{
    public class ArgumentsTests
    {
        private class SampleArguments : ArgumentsBase
        {
            public SampleArguments(params string[] arguments) : base(arguments) { }

            [ArgumentAlias("count")]
            [DefaultArgumentValue(3)]
            public int Count => (int)this[nameof(Count)];
        }

        [Fact]
        public void ParsesTheLibraryArguments()
        {
            var arguments = new SampleArguments("/lic.apply=ABC", "/verbose=console", "-lic.key:KEY", "/count=5", "/help");

            Assert.Equal("ABC", arguments.ApplyLicenseCode);
            Assert.Equal(Verbosity.Console, arguments.Verbosity);
            Assert.True(arguments.ShowHelp);
            Assert.Equal("KEY", arguments.LicenseValidationKey);
            Assert.Equal(5, arguments.Count);
            Assert.Equal("/lic.apply=ABC", arguments.GetValue("ApplyLicenseCode").Argument);
            Assert.Equal("/lic.apply=ABC /verbose=console -lic.key:KEY /count=5 /help", arguments.ToString());
        }

        [Fact]
        public void BareSwitchesTakeTheirOptionalValueAndAbsentArgumentsTheirDefault()
        {
            var arguments = new SampleArguments("/verbose", "/uac");

            Assert.Equal(Verbosity.Console, arguments.Verbosity);
            Assert.True(arguments.IsUserAccountControlMode);
            Assert.False(arguments.ShowHelp);
            Assert.Null(arguments.RemoveLicenseCode);
            Assert.Equal(3, arguments.Count);
            Assert.Null(arguments.GetValue("ShowHelp"));
            Assert.True(new SampleArguments("/count=3").GetValue("Count").IsDefault);
        }

        [Fact]
        public void EachDocumentedVerbosityLetsThroughTheEntriesItNames()
        {
            string Passed(string verbosity)
            {
                var writer = new PassedTypes { Verbosity = new SampleArguments("/verbose=" + verbosity).Verbosity };
                foreach (LogEntryType type in Enum.GetValues(typeof(LogEntryType)))
                    writer.Write(new LogEntry(type, "entry"));
                return verbosity + ": " + string.Join(",", writer.Types);
            }

            Assert.Equal(
                new[] { "debug: Analytic,Information,Warning,Error", "INFO: Information,Warning,Error", "gui: Information,Warning,Error", "warn: Warning,Error", "error: Error", "fatal: Error", "off: ", "none: " },
                new[] { "debug", "INFO", "gui", "warn", "error", "fatal", "off", "none" }.Select(Passed));
        }

        private class PassedTypes : LogWriter
        {
            public List<LogEntryType> Types { get; } = new List<LogEntryType>();

            protected override void WriteCore(LogEntry entry) => this.Types.Add(entry.Type);
        }

        [Fact]
        public void TheFirstOccurrenceWinsAndUnknownNamesAreIgnored()
        {
            var arguments = new SampleArguments("/lic.apply=FIRST", "/unknown=1", "/license.apply=SECOND");

            Assert.Equal("FIRST", arguments.ApplyLicenseCode);
            Assert.Null(arguments.GetValue("unknown"));
            Assert.Equal(Verbosity.None, new SampleArguments("/verbose=typo").Verbosity);
            Assert.Throws<KeyNotFoundException>(() => arguments["unknown"]);
        }
    }
}
