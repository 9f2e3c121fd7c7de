using System.Windows.Forms;
using Lorvirix.Views;

namespace Lorvirix.UI.WinForms
{
    /// <summary>
    /// Base form of the views that show a product (about, evaluation, licence). Each view brings its own
    /// Show methods.
    /// </summary>
    public class LorvirixProductView : Form, IProductView
    {
        /// <summary>
        /// Gets or sets the product shown; by default the product of the running <see cref="LorvirixApplication"/>.
        /// </summary>
        public ProductInfo Product { get; set; } = new ProductInfo();
    }
}
