using System;
using Lorvirix.Diagnostics.Logging;

namespace Lorvirix.Example
{
    /// <summary>
    /// The example program: parses its arguments and logs what it found.
    /// </summary>
    public class ExampleApplication : LorvirixApplication
    {
        protected override int RunCore()
        {
            var arguments = new ExampleArguments();

            if (arguments.Verbosity != Verbosity.None)
                Log.Writers.Add(new ConsoleLogWriter { Verbosity = arguments.Verbosity });

            Console.WriteLine("Arguments: {0}", arguments);
            Log.Information("Dialog: {0}, verbosity: {1}", arguments.Dialog, arguments.Verbosity);
            return 0;
        }
    }
}
