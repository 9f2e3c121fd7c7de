using System;

namespace Lorvirix.ServiceProcess
{
    /// <summary>
    /// Defines the access modes to connect with the service manager.
    /// </summary>
    [Flags]
    public enum ServiceAccessModes : long
        {
            /// <summary>
            /// Required to call the QueryServiceConfig and QueryServiceConfig2 functions to query the service configuration.
            /// </summary>
            QueryConfig = 0x00000001,
            /// <summary>
            /// Required to call the ChangeServiceConfig or ChangeServiceConfig2 function to change the service configuration.
            /// Because this grants the caller the right to change the executable file that the system runs, it should be granted only to administrators. 
            /// </summary>
            ChangeConfig = 0x00000002,
            /// <summary>
            /// Required to call the QueryServiceStatusEx function to ask the service control manager about the status of the service. 
            /// </summary>
            QueryStatus = 0x00000004,
            /// <summary>
            /// Required to call the EnumDependentServices function to enumerate all the services dependent on the service. 
            /// </summary>
            EnumerateDepdents = 0x00000008,
            /// <summary>
            /// Required to call the StartService function to start the service. 
            /// </summary>
            Start = 0x00000010,
            /// <summary>
            /// Required to call the ControlService function to stop the service. 
            /// </summary>
            Stop = 0x00000020,
            /// <summary>
            /// Required to call the ControlService function to pause or continue the service. 
            /// </summary>
            PauseContinue = 0x00000040,
            /// <summary>
            /// Required to call the ControlService function to ask the service to report its status immediately. 
            /// </summary>
            Interrogte = 0x00000080,
            /// <summary>
            /// Required to call the ControlService function to specify a user-defined control code.
            /// </summary>
            UserDefinedControl = 0x00000100,
            /// <summary>
            /// Includes STANDARD_REQUIRED and all of the other service-specific access rights in the preceding list.
            /// </summary>
            All= 0x000F01FF
        }
}
