namespace Lorvirix
{
    /// <summary>
    /// The library's fixed strings. Each PropertyName value equals the C# property name it keys.
    /// </summary>
    internal static class Resources
    {
        internal const string ExceptionMessageParameterIsNull = "The parameter must not be null.";

        internal const string ExceptionMessageParameterIsNullOrEmpty = "The parameter must not be null or empty.";

        /// <summary>
        /// Splits one argument ("/name=value", "-name:value", "/name" or a bare value, optionally
        /// quoted) into the property and value groups.
        /// </summary>
        internal const string RegexExtractArgument =
            @"^(?: [/-] (?<property>[^=:\s]+) (?: [=:] ""? (?<value>.*?) ""? )?
                 | ""? (?<value>.*?) ""? )$";

        internal const string RegexGroupNameProperty = "property";

        internal const string RegexGroupNameValue = "value";

        internal const string PropertyNameApplyLicenseCode = "ApplyLicenseCode";

        internal const string PropertyNameIsUserAccountControlMode = "IsUserAccountControlMode";

        internal const string PropertyNameLicenseValidationKey = "LicenseValidationKey";

        internal const string PropertyNameRemoveLicenseCode = "RemoveLicenseCode";

        internal const string PropertyNameShowHelp = "ShowHelp";

        internal const string PropertyNameVerbosity = "Verbosity";
    }
}
