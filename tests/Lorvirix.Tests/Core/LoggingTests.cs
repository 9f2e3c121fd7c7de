using System;
using System.IO;
using Lorvirix.Diagnostics.Logging;
using Xunit;

namespace Lorvirix.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void EntriesReachAFileWriterWithTheExceptionDetails()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "test.log");
            var writer = new FileLogWriter(path);
            Log.Writers.Add(writer);
            try
            {
                Log.Error(new InvalidOperationException("outer failure", new ArgumentException("inner failure")));
            }
            finally
            {
                Log.Writers.Remove(writer);
                writer.Dispose();
            }

            string text = File.ReadAllText(path);
            Assert.Contains("Type: Error", text);
            Assert.Contains("outer failure", text);
            Assert.Contains("inner failure", text);
            Assert.Contains("{ Type = InvalidOperationException }", text);
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Fact]
        public void AWriterPassesOnlyEntriesAtOrAboveItsVerbosity()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            var writer = new ConsoleLogWriter { Verbosity = Verbosity.Console };
            Console.SetOut(output);
            Log.Writers.Add(writer);
            try
            {
                Log.Analytic("hidden {0}", 1);
                Log.Information("shown {0}", 2);
                Log.Warning("warned");
            }
            finally
            {
                Log.Writers.Remove(writer);
                Console.SetOut(console);
            }

            Assert.DoesNotContain("hidden", output.ToString());
            Assert.Contains("shown 2", output.ToString());
            Assert.Contains("warned", output.ToString());
        }
    }
}
