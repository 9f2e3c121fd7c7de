using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("Lorvirix User Interface for Windows Forms")]
[assembly: AssemblyDescription("Lorvirix User Interface for Microsoft Windows Forms.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Lorvirix Group Ltd. and Co. KG")]
[assembly: AssemblyProduct("Lorvirix User Interface for Windows Forms")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("4BF4B87D-4527-4E39-9C35-FDAEDF8710C6")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("$(InformationalVersion)")]
[assembly: TargetFramework(Constant.TargetFrameworkName, FrameworkDisplayName = Constant.TargetFrameworkDisplayName)]
[assembly: InternalsVisibleTo("Lorvirix.Example")]


#region AssemblyBuildInfoAttribute

namespace System.Reflection
{
    /// <summary>
    /// Defines a custom <see cref="T:System.Attribute"/> which allows to obtain meta informations of the compiled
    /// assembly.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    internal sealed class AssemblyBuildInfoAttribute : Attribute
    {
        #region Fields

        private readonly DateTime buildDate;
        private readonly int buildNumber;
        private readonly string buildId;

        #endregion // Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyBuildInfoAttribute"/> class.
        /// Specifies the build date and number of the compiled assembly.
        /// </summary>
        /// <param name="buildDate">
        /// The build date, which is passed as string data by the compiler.
        /// </param>
        /// <param name="buildNumber">
        /// The build number of the compiled assembly.
        /// </param>
        public AssemblyBuildInfoAttribute(string buildDate, int buildNumber) {
            this.buildDate = DateTime.ParseExact(
                buildDate,
                Constant.ISO8601DateTimeFormat,
                Globalization.CultureInfo.InvariantCulture,
                Globalization.DateTimeStyles.RoundtripKind);
            this.buildNumber = buildNumber;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyBuildInfoAttribute"/> class.
        /// Specifies the build date, build number and build ID of the compiled assembly.
        /// </summary>
        /// <param name="buildDate">
        /// The build date, which is passed as string data by the compiler.
        /// </param>
        /// <param name="buildNumber">
        /// The build number of the compiled assembly.
        /// </param>
        /// <param name="buildId">
        /// The build ID of the compiled assembly. The build ID can identify later builds, if the
        /// build number was patched to lower levels.
        /// </param>
        public AssemblyBuildInfoAttribute(string buildDate, int buildNumber, string buildId)
            : this (buildDate, buildNumber) {
            this.buildId = buildId;
        }

        /// <summary>
        /// The build date.
        /// </summary>
        public DateTime BuildDate {
            get { return this.buildDate; }
        }

        /// <summary>
        /// The build number.
        /// </summary>
        public int BuildNumber {
            get { return this.buildNumber; }
        }

        /// <summary>
        /// The build ID.
        /// </summary>
        public string BuildId {
            get { return this.buildId; }
        }
    }
}

#endregion // AssemblyBuildInfoAttribute
