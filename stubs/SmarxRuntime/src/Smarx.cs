// Stand-in for the Smarx runtime of the USB dongle SDK (SmarxRuntime.dll), which cannot be had:
// it is a computer with no dongle plugged in.
using SmarxRuntime.CBIOS;

namespace SmarxRuntime
{
    /// <summary>
    /// The dongle runtime of this computer: it lists the boxes plugged in, and none is.
    /// </summary>
    public class Smarx
    {
        /// <summary>
        /// Lists the boxes that are plugged in; without a dongle the list is empty.
        /// </summary>
        public IBoxHandle[] FindBoxes()
        {
            return new IBoxHandle[0];
        }
    }
}
