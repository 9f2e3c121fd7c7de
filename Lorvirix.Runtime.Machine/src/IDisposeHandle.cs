/// <summary>
/// Provides a method to release resources.
/// </summary>
internal interface IDisposeHandle
{
	/// <summary>
	/// Releases resources used by the object.
	/// </summary>
	void Dispose();
}
