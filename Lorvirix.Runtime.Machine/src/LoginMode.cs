/// <summary>
/// How a box is logged in to; the values are those of SmarxRuntime.CBIOS.CryptoboxLoginType.
/// </summary>
internal enum LoginMode
{
	Standard
}
