using System.Drawing;

namespace Lorvirix
{
    /// <summary>
    /// Images of the dialogs that are not kept in a form's resources.
    /// </summary>
    internal static class ImageResources
    {
        /// <summary>
        /// Gets the retailer logo shown by the about dialog: a blank placeholder image.
        /// </summary>
        public static object GetRetailerLogo()
        {
            return new Bitmap(16, 16);
        }
    }
}
