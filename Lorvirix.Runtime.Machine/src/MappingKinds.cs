/// <summary>
/// The kind of value a MappingAttribute maps; Integer is its default.
/// </summary>
internal enum MappingKind
{
	Integer
}

/// <summary>
/// The owner a MappingAttribute is given.
/// </summary>
internal enum MappingOwner
{
}
