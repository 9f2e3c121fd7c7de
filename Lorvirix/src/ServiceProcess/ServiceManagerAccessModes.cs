using System;

namespace Lorvirix.ServiceProcess
{
    /// <summary>
    /// Defines the access modes to connect with the service manager.
    /// </summary>
    [Flags]
    public enum ServiceManagerAccessModes : long
    {
        /// <summary>
        /// Required to connect to the SCM.
        /// </summary>
        Connect = 0x0001,
        /// <summary>
        /// Required to call the CreateService function to create a service object and add it to the database.
        /// </summary>
        Create = 0x0002,
        /// <summary>
        /// Required to call the EnumDependentServices function to enumerate all the services dependent on the service. 
        /// </summary>
        Enumerate = 0x0004,
        /// <summary>
        /// Required to call the LockServiceDatabase function to acquire a lock on the database. 
        /// </summary>
        Lock = 0x0008,
        /// <summary>
        /// Required to call the QueryServiceLockStatus function to retrieve the lock status information for the database. 
        /// </summary>
        QueryLockStatus = 0x0010,
        /// <summary>
        /// Required to call the NotifyBootConfigStatus function.
        /// </summary>
        ModifyBootConfig = 0x0020,
        /// <summary>
        /// Includes STANDARD_REQUIRED and all of the other service-specific access rights in the preceding list.
        /// </summary>
        All = 0x000F003F
    }
}
