using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SmarxRuntime;

/// <summary>
/// Watches the dongles in the background: it lists the boxes through the Smarx runtime at once and
/// then every few seconds, and raises Complete when a check finds other boxes than the one before, until
/// it is disposed.
/// </summary>
internal sealed class ASynchronousDongleCheck : ISynchronousDongleCheck
{
	private static readonly TimeSpan interval = TimeSpan.FromSeconds(5);

	private readonly Smarx smarx = new Smarx();
	private readonly ManualResetEvent stop = new ManualResetEvent(false);
	private readonly object syncRoot = new object();
	private BoxAccessor[] boxes;
	private volatile bool isRunning = true;

	public ASynchronousDongleCheck()
	{
		Check();
		new Thread(Run) { IsBackground = true, Name = "Dongle check" }.Start();
	}

	public event EventHandler Complete;

	public bool IsRunning
	{
		get { return isRunning; }
	}

	public IEnumerable<BoxAccessor> GetLicenseDongles()
	{
		lock (syncRoot)
		{
			if (boxes == null)
				throw new SmarxException("The dongles could not be listed.");

			return boxes;
		}
	}

	public void Dispose()
	{
		isRunning = false;
		stop.Set();
	}

	private void Run()
	{
		while (!stop.WaitOne(interval))
			Check();
	}

	private void Check()
	{
		BoxAccessor[] found = null;

		try
		{
			found = smarx.FindBoxes().Select(handle => new BoxAccessor(new SmarxContext(smarx), handle)).ToArray();
		}
		catch (SmarxException)
		{
		}

		bool changed;

		lock (syncRoot)
		{
			changed = SerialNumbers(found) != SerialNumbers(boxes);
			boxes = found;
		}

		if (changed)
			Complete?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// The boxes' serial numbers in one text; null when the boxes could not be listed.
	/// </summary>
	private static string SerialNumbers(BoxAccessor[] boxes)
	{
		return boxes == null ? null : string.Join("\0", boxes.Select(box => box.GetSerialNumber()));
	}
}
