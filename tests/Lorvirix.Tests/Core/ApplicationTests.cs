using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Lorvirix.Tests
{
    public class ApplicationTests
    {
        private class SampleApplication : LorvirixApplication
        {
            public bool HasExited { get; private set; }

            public string Executable { get; set; } = "/bin/true";

            public override string ExecutablePath => this.Executable;

            public override string ProductName => "Sample Product";

            public override ProductRetailer ProductRetailer => ProductRetailer.LorvirixWerk;

            public override Version ProductVersion => new Version(2, 1);

            protected override int RunCore() => 7;

            protected override void ExitCore() => this.HasExited = true;
        }

        [Fact]
        public void RunGivesTheExitCodeAndTheFirstApplicationSuppliesTheProductData()
        {
            SampleApplication application = null;
            int exitCode = 0;
            Exception secondOnSameThread = null;
            var thread = new Thread(() =>
            {
                application = new SampleApplication();
                secondOnSameThread = Record.Exception(() => new SampleApplication());
                application.Run();
                exitCode = Environment.ExitCode;
                Environment.ExitCode = 0;
                application.Exit();
            });
            thread.Start();
            thread.Join();

            Assert.Equal(7, exitCode);
            Assert.True(application.HasExited);
            Assert.IsType<InvalidOperationException>(secondOnSameThread);
            Assert.Null(LorvirixApplication.Current);
            Assert.Same(application, LorvirixApplication.Root);
            Assert.Equal("Sample Product", LorvirixApplication.Name);
            Assert.Equal(new Version(2, 1), LorvirixApplication.Version);
            Assert.Equal("/bin/true", LorvirixApplication.Path);
            using (var process = LorvirixApplication.Start("--version"))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
            application.Executable = "/bin/sh";
            using (var process = LorvirixApplication.Start("-c", "exit 3"))
            {
                process.WaitForExit();
                Assert.Equal(3, process.ExitCode);
            }
            application.Executable = " ";
            Assert.True(File.Exists(LorvirixApplication.Path), LorvirixApplication.Path);

            var product = new ProductInfo();
            Assert.Equal("Sample Product", product.Name);
            Assert.Equal(ProductRetailer.LorvirixWerk, product.Retailer);
            Assert.Null(product.License);
        }
    }
}
