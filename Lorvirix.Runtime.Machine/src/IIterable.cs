/// <summary>
/// Exposes the enumerator, which supports a simple iteration over a collection.
/// </summary>
internal interface IIterable
{
	/// <summary>
	/// Returns an enumerator that can iterate through the collection.
	/// </summary>
	/// <returns>A <see cref="IIterator"/> that can be used to iterate through the collection.</returns>
	IIterator GetIterator();
}
