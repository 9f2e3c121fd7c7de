/// <summary>
/// A box that belongs to a Smarx context; logging in or out replaces the context.
/// </summary>
internal abstract class SessionBase
{
	private SmarxContext context;

	protected SessionBase(SmarxContext context)
	{
		this.context = context;
	}

	internal SmarxContext GetContext()
	{
		return (this.context);
	}

	internal void SetContext(SmarxContext context)
	{
		this.context = context;
	}
}
