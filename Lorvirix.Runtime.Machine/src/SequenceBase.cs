/// <summary>
/// Exposes the enumerator, which supports a simple iteration over a generic collection.
/// </summary>
internal interface SequenceBase<T0> : IIterable
{
	/// <summary>
	/// Returns an enumerator that iterates through the collection.
	/// </summary>
	/// <returns>A <see cref="SequenceEnumerator{T0}"/> that can be used to iterate through the collection.</returns>
	SequenceEnumerator<T0> GetEnumerator();
}
