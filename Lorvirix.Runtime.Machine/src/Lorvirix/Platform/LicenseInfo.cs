using System;

namespace Lorvirix.Platform
{
	/// <summary>
	/// The licence read from an opened dongle (the licence code's holder is ::LicenseInfo). Until a
	/// box is read it holds nothing: no features, no dates, no expiry.
	/// </summary>
	internal sealed class LicenseInfo
	{
		public DateTime DateExpires { get; } = DateTime.MaxValue;

		public DateTime DateFirstUsed { get; }

		public DateTime DateGenerated { get; }

		public DateTime DateLastUsed { get; }

		public DateTime DateSupportExpires { get; }

		public int Edition { get; }

		public int Features { get; }

		public long ID { get; }

		public bool IsEvaluation { get; }

		public byte[] MachineCode { get; }

		public short MaxInstances { get; }

		public short MaxUsageDays { get; }

		public int Model { get; }

		public short RemainingUsageDays { get; }

		public string SerialNumber { get; private set; }

		public bool UseNoBranding { get; }

		public object User { get; }

		public int Volume { get; }

		/// <summary>
		/// Reads what the box tells about itself: its serial number. The SDK calls used here give no
		/// access to the box memory that holds the licence record, so the record stays empty.
		/// </summary>
		public void InitializeData(CryptoboxSession session)
		{
			SerialNumber = session.GetSerialNumber();
		}
	}
}
