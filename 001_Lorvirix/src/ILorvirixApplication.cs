using System;

namespace Lorvirix
{
    /// <summary>
    /// An application built on the library: its product data and its run cycle.
    /// </summary>
    public interface ILorvirixApplication
    {
        string ExecutablePath { get; }

        string ProductCompany { get; }

        object ProductIcon { get; }

        ILicense ProductLicense { get; }

        string ProductName { get; }

        ProductRetailer ProductRetailer { get; }

        Version ProductVersion { get; }

        void Exit();

        void Run();
    }
}
