/// <summary>
/// The type code a box reports (SmarxRuntime's BoxType, cast as it is).
/// </summary>
internal enum BoxTypeCode
{
}
