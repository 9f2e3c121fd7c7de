namespace Lorvirix
{
    /// <summary>
    /// An application built on the library: its product data and its run cycle.
    /// </summary>
    public interface ILorvirixApplication
    {
    }
}
