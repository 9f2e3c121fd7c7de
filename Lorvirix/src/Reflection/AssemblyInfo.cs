using System;
using System.Linq;
using System.Reflection;

namespace Lorvirix.Reflection
{
    /// <summary>
    /// The product data an assembly declares in its attributes.
    /// </summary>
    public class AssemblyInfo
    {
        private readonly Assembly assembly;

        public AssemblyInfo(Assembly assembly)
        {
            this.assembly = assembly;
        }

        public Assembly Assembly => this.assembly;

        /// <summary>
        /// Gets the build date of an AssemblyBuildInfoAttribute on the assembly (found by name), or
        /// null when there is none.
        /// </summary>
        public DateTime? BuildDate
        {
            get
            {
                object attribute = this.assembly.GetCustomAttributes(false)
                    .FirstOrDefault(a => a.GetType().Name == "AssemblyBuildInfoAttribute");

                return attribute == null ? (DateTime?)null : new ReflectionObject(attribute).GetValue<DateTime>("BuildDate");
            }
        }

        public string Company => this.assembly.GetAttribute<AssemblyCompanyAttribute>()?.Company;

        /// <summary>
        /// Gets the file version, or the assembly version when no file version is declared.
        /// </summary>
        public Version FileVersion
        {
            get
            {
                string version = this.assembly.GetAttribute<AssemblyFileVersionAttribute>()?.Version;

                return string.IsNullOrEmpty(version) ? this.assembly.GetName().Version : new Version(version);
            }
        }

        public string Product => this.assembly.GetAttribute<AssemblyProductAttribute>()?.Product;
    }
}
