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
        public void AFileWriterAddsToTheEndAndWritesAnExceptionMessageAsItIs()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");
            foreach (object content in new object[] { "first run", new FormatException("bad json {\"a\":1}") })
            {
                using (var writer = new FileLogWriter(path))
                {
                    Log.Writers.Add(writer);
                    try
                    {
                        Log.Error(content);
                    }
                    finally
                    {
                        Log.Writers.Remove(writer);
                    }
                }
            }

            string text = File.ReadAllText(path);
            File.Delete(path);
            Assert.Contains("first run", text);
            Assert.Contains("bad json {\"a\":1}", text);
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
