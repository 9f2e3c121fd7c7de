/// <summary>
/// Supports a simple iteration over a generic collection.
/// </summary>
internal interface SequenceEnumerator<T0> : IIterator, IDisposeHandle
{
	/// <summary>
	/// Gets the element at the current position of the enumerator.
	/// </summary>
	new T0 CurrentValue();
}
