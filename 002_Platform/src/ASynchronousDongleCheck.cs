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
	private string[] serialNumbers;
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

		string[] foundSerialNumbers = found?.Select(box => box.GetSerialNumber()).ToArray();
		bool changed;

		lock (syncRoot)
		{
			changed = foundSerialNumbers == null || serialNumbers == null ? foundSerialNumbers != serialNumbers : !foundSerialNumbers.SequenceEqual(serialNumbers);
			boxes = found;
			serialNumbers = foundSerialNumbers;
		}

		if (changed)
			Complete?.Invoke(this, EventArgs.Empty);
	}
}
