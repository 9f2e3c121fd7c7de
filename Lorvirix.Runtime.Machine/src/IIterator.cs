using System;

/// <summary>
/// Supports a simple iteration over a collection.
/// </summary>
internal interface IIterator
{
	/// <summary>
	/// Gets the element at the current position of the enumerator.
	/// </summary>
	Object CurrentValue();

	/// <summary>
	/// Advances the enumerator to the next element.
	/// </summary>
	Boolean MoveNext();

	/// <summary>
	/// Sets the enumerator to its initial position, which is before the first element in the collection.
	/// </summary>
	void Reset();
}
