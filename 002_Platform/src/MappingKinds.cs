/// <summary>
/// The kind of value a MappingAttribute maps; Integer is its default.
/// </summary>
internal enum bp
{
	Integer
}

/// <summary>
/// The owner a MappingAttribute is given.
/// </summary>
internal enum ak
{
}
