/// <summary>
/// The seven registry hives, in the order of Lorvirix.Windows.Registry: classes root, current
/// config, current user, dyn data, local machine, performance data, users.
/// </summary>
internal enum ModelId
{
	None,
	Alpha,
	Beta,
	Gamma,
	Delta,
	Epsilon,
	Zeta
}
