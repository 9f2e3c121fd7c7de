using Lorvirix.Configuration;

namespace Lorvirix.Example
{
    /// <summary>
    /// The example's command line: the library's arguments and the bare name of the dialog to show
    /// (about, evaluation, license or message).
    /// </summary>
    public class ExampleArguments : ArgumentsBase
    {
        [ArgumentAlias("dialog")]
        [ArgumentDescription("The dialog to show: about, evaluation, license or message.")]
        [DefaultArgument]
        [DefaultArgumentValue(null)]
        public string Dialog => (string)this[nameof(Dialog)];
    }
}
