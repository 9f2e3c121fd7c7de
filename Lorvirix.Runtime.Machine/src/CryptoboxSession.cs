/*
 * Wraps one Smarx cryptobox handle in a session object that reads the box's identity fields,
 * switches the shared context between logged-in and logged-out states, and releases the handle on
 * disposal. SmarxContext holds the runtime handle. CryptoboxSession.Login replaces the context
 * with a LoginSession that keeps the same handle plus the box, mode and PIN. Logout puts back a
 * plain SmarxContext.
 */
using System;
using Smarx = SmarxRuntime.Smarx;
using CBIOS = SmarxRuntime.CBIOS;

class SmarxContext
{
	private SmarxRuntime.Smarx smarx;

	internal SmarxContext(Smarx smarx)
	{
		this.smarx = smarx;
	}

	internal Smarx GetSmarx()
	{
		return (this.smarx);
	}
}

internal sealed class CryptoboxSession : SessionBase, IDisposable
{
	private CBIOS.ICryptobox icryptobox;
	private Uri uri = null;

	internal CryptoboxSession(SmarxContext reference, CBIOS.ICryptobox icryptobox) : base(reference)
	{
		this.icryptobox = icryptobox;
	}

	public int GetDeveloperId()
	{
		return (this.icryptobox.DeveloperID);
	}

	public bool IsBoxLocked()
	{
		return (this.icryptobox.IsLocked);
	}

	public string GetLabel()
	{
		// The label comes as a byte field; it is decoded as ASCII, and trailing NUL characters are
		// cut so fixed-width padding does not reach callers.
		return System.Text.Encoding.ASCII.GetString(this.icryptobox.Label).TrimEnd('\0');
	}

	public BoxModelDetails GetModelInfo()
	{
		return (BoxModelDetails)(this.icryptobox.ModelInfo);
	}

	public int GetBoxName()
	{
		return (this.icryptobox.BoxName);
	}

	public string GetSerialNumber()
	{
		return System.Text.Encoding.ASCII.GetString(this.icryptobox.SerialNumber).TrimEnd('\0');
	}

	public BoxTypeCode GetBoxType()
	{
		return (BoxTypeCode)(this.icryptobox.BoxType);
	}

	public Uri GetUri()
	{
		// The URI is read from the box once and cached; a null result is not cached, so the box is
		// asked again next time.
		if (this.uri == null)
			this.uri = this.icryptobox.GetURI();

		return this.uri;
	}

	internal CBIOS.ICryptobox GetCryptobox()
	{
		return (this.icryptobox);
	}

	public void Dispose()
	{
		this.DisposeManaged(true);
		GC.SuppressFinalize(this);
	}

	internal void Login(LoginMode type, string pin)
	{
		// The box login runs first, so if it throws, SetContext is never reached and the previous
		// context stays in place.
		this.icryptobox.Login((CBIOS.CryptoboxLoginType)type, pin);
		SetContext(new LoginSession(GetContext().GetSmarx(),
			this, type, pin));
	}

	internal void Logout()
	{
		this.icryptobox.Logout();
		// Only the Smarx handle is carried into the new context, which drops the box, mode and PIN
		// held by the LoginSession.
		SetContext(new SmarxContext(GetContext().GetSmarx()));
	}

	private void DisposeManaged(bool disposing)
	{
		// Clearing the field after Dispose makes a second Dispose call do nothing.
		if ((disposing == true) && (this.icryptobox != null))
		{
			this.icryptobox.Dispose();
			this.icryptobox = null;
		}
	}
}

internal sealed class LoginSession : SmarxContext
{
	private CryptoboxSession cryptobox;
	private string password;
	private LoginMode type;

	internal LoginSession(Smarx smarx, CryptoboxSession cryptobox, LoginMode type, string password) : base(smarx)
	{
		this.cryptobox = cryptobox;
		this.type = type;
		this.password = password;
	}

	public CryptoboxSession GetBox()
	{
		return (this.cryptobox);
	}

	public string GetPin()
	{
		return (this.password);
	}

	public LoginMode GetLoginType()
	{
		return (this.type);
	}
}
