using System;

namespace Lorvirix.Example
{
    /// <summary>
    /// Starts the example application.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            new ExampleApplication().Run();
        }
    }
}
