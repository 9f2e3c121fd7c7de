/// <summary>
/// The model information a box reports (SmarxRuntime's ModelInfo, cast as it is).
/// </summary>
internal enum BoxModelDetails
{
}
