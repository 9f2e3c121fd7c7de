using System;
using System.Collections.Generic;

/// <summary>
/// Keeps track of the dongles plugged in and tells when they change.
/// </summary>
internal interface ISynchronousDongleCheck : IDisposable
{
	event EventHandler Complete;

	bool IsRunning { get; }

	/// <summary>
	/// The boxes found by the latest check; throws when that check failed.
	/// </summary>
	IEnumerable<BoxAccessor> GetLicenseDongles();
}
