namespace Lorvirix
{
    /// <summary>
    /// The product edition a licence grants; the dongle stores it as a number.
    /// </summary>
    public enum Edition
    {
        Standard = 0,
        Advanced = 1,
        Expert = 2,
        Evaluation = 3
    }
}
