using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>
    /// Base form of an application's own windows; the licence dialog prefers an open one as its owner.
    /// </summary>
    public class LorvirixWindow : Form
    {
    }
}
