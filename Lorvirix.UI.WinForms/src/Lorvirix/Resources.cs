namespace Lorvirix
{
    /// <summary>
    /// The texts of the licence and about dialogs. The status texts take {0} (days left), {1} (remaining runtime)
    /// and {2} (expiry date); the "generated on" texts take {0} (first name), {1} (last name) and {2} (date);
    /// the about dialog's address lines take {0} (product name), {1} (edition), {2} (version) and {3} (year).
    /// </summary>
    internal static class Resources
    {
        internal const string Planetpin = "Product License";

        internal const string ProductView_UnableToCopyLocalMachineCode = "Unable to copy the machine code.";

        internal const string TryAgainIfProblemPersist = "Please try again. If the problem persists, report this error: ";

        internal const string MachineCodeCouldNotBeCopied = "The machine code could not be copied to the clipboard.";

        internal const string MachineCodeCopiedToClipboard = "The machine code has been copied to the clipboard.";

        internal const string RemoveLicense = "Do you really want to remove the license?";

        internal const string ProductView_LicenseNeverExpiresAndUsageIsUnlimited = "The license never expires and its usage is unlimited.";

        internal const string ProductView_AnonymousLicenseGeneratedOn = "License generated on {2}.";

        internal const string ProductView_LicenseGeneratedOn = "Licensed to {0} {1} on {2}.";

        internal const string ProductView_LicenseIsValidButSoftwareReleaseDateIsGreaterThanSupportExpirtyDate = "The license is valid, but this release is newer than its support expiry date.";

        internal const string ProductView_WarningSupportHasExpired = "Warning: the support of this license has expired.";

        internal const string ProductView_LicenseWillExpire = "License: ";

        internal const string ProductView_And = ", ";

        internal const string ProductView_LicenseHasExpired = "The license has expired";

        internal const string ProductView_LicenseExpiresOn = "valid until {2}";

        internal const string ProductView_LicenseErxpiresSoon = "expires in {0} days";

        internal const string ProductView_runtimeHasExpired = "the runtime has expired";

        internal const string ProductView_LicenseUnlimited = "{1} minutes of runtime left";

        internal const string ProductView_TheVersionOfTheProductIsNotCovered = "; support";

        internal const string ProductView_IsExpired = " has expired and";

        internal const string ProductView_ForYourRelease = " does not cover this release";

        internal const string ProductView_LicenseIsForAnotherMachine = "The license is for another machine.";

        internal const string ProductView_ThereIsAProblemWithThisLicense = "There is a problem with this license.";

        internal const string LorvirixAboutView_NoLicense = "No license";

        internal const string LorvirixAboutView_ProductKey = "Product key";

        internal const string LorvirixAboutView_Dongle = "Dongle";

        internal const string LorvirixAboutView_Upgradeable = "unlimited";

        internal const string LorvirixAboutView_Address1 = "{0} {1}";

        internal const string LorvirixAboutView_Address2 = "Version: {2}";

        internal const string LorvirixAboutView_Address3 = "Copyright {3} Lorvirix Werk";

        internal const string LorvirixAboutView_Address4 = "All rights reserved.";
    }
}
