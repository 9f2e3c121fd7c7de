// Stand-in for CryptoboxLoginType of the USB dongle SDK (SmarxRuntime.dll), which cannot be had.
namespace SmarxRuntime.CBIOS
{
    /// <summary>
    /// How a box is logged in to.
    /// </summary>
    public enum CryptoboxLoginType
    {
        Standard
    }
}
