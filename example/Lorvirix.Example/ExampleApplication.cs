using System;
using Lorvirix.Diagnostics.Logging;
using Lorvirix.Dialogs;

namespace Lorvirix.Example
{
    /// <summary>
    /// The example program: its licence is a code (with the example's own, made-up product, vendor and
    /// evaluation codes) or a dongle. It applies or removes a code given on the command line, logs the
    /// licence status and shows the dialog named on the command line.
    /// </summary>
    public class ExampleApplication : LorvirixApplication
    {
        private const string ProductCode = "LORVIRIX-EXAMPLE";
        private const string VendorCode = "LORVIRIX-EXAMPLE-VENDOR";
        private const string EvaluationCode = "LORVIRIX-EXAMPLE-EVALUATION";
        private const int DongleAppID = 1001;

        private readonly LicenseCode licenseCode = new LicenseCode(ProductCode, VendorCode, EvaluationCode, true);
        private readonly License license;

        public ExampleApplication()
        {
            this.license = new License(typeof(ExampleApplication).Assembly, this.licenseCode, new LicenseDongle(DongleAppID));
        }

        public override ILicense ProductLicense => this.license;

        protected override int RunCore()
        {
            var arguments = new ExampleArguments();

            if (arguments.Verbosity != Verbosity.None)
                Log.Writers.Add(new ConsoleLogWriter { Verbosity = arguments.Verbosity });

            Console.WriteLine("Arguments: {0}", arguments);

            if (arguments.ApplyLicenseCode != null)
                Log.Information(this.licenseCode.Apply(arguments.ApplyLicenseCode) ? "The licence code was applied." : "The licence code was refused.");

            if (arguments.RemoveLicenseCode != null)
                Log.Information(this.licenseCode.Remove() ? "The licence code was removed." : "The licence code was not removed.");

            Log.Information("Licence status: {0}, valid: {1}, evaluation: {2}", this.license.Status, this.license.IsValid, this.license.IsEvaluation);

            switch (arguments.Dialog ?? (this.license.IsEvaluation || !this.license.IsValid ? "evaluation" : "about"))
            {
                case "about":
                    AboutDialog.Show(ProductInfo.GetCurrent());
                    return 0;
                case "evaluation":
                    EvaluationDialog.Show(ProductInfo.GetCurrent());
                    return 0;
                case "license":
                    return (int)Dialogs.LicenseDialog.Show(ProductInfo.GetCurrent());
                case "message":
                    MessageDialog.ShowInformation(ProductName, "Licence status: " + this.license.Status);
                    return 0;
                default:
                    Log.Error("Unknown dialog: {0}", arguments.Dialog);
                    return 1;
            }
        }
    }
}
