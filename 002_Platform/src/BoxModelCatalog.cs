using System;

/// <summary>
/// Holds one shared BoxModel per ModelId, built once in the static constructor. FromId and the
/// getters return these same instances.
/// </summary>
internal sealed class BoxModelCatalog
{
	private static readonly BoxModel none;
	private static readonly BoxModel alpha;
	private static readonly BoxModel beta;
	private static readonly BoxModel gamma;
	private static readonly BoxModel delta;
	private static readonly BoxModel epsilon;
	private static readonly BoxModel zeta;

	static BoxModelCatalog()
	{
		none = BoxModel.Create(ModelId.None);
		alpha = BoxModel.Create(ModelId.Alpha);
		beta = BoxModel.Create(ModelId.Beta);
		gamma = BoxModel.Create(ModelId.Gamma);
		delta = BoxModel.Create(ModelId.Delta);
		epsilon = BoxModel.Create(ModelId.Epsilon);
		zeta = BoxModel.Create(ModelId.Zeta);
	}

	public static BoxModel GetNone()
	{
		return none;
	}

	public static BoxModel GetAlpha()
	{
		return alpha;
	}

	public static BoxModel GetBeta()
	{
		return beta;
	}

	public static BoxModel GetGamma()
	{
		return gamma;
	}

	public static BoxModel GetDelta()
	{
		return delta;
	}

	public static BoxModel GetEpsilon()
	{
		return epsilon;
	}

	public static BoxModel GetZeta()
	{
		return zeta;
	}

	public static BoxModel FromId(ModelId id)
	{
		if (id == ModelId.None)
			return none;
		if (id == ModelId.Alpha)
			return alpha;
		if (id == ModelId.Beta)
			return beta;
		if (id == ModelId.Gamma)
			return gamma;
		if (id == ModelId.Delta)
			return delta;
		if (id == ModelId.Epsilon)
			return epsilon;
		if (id == ModelId.Zeta)
			return zeta;
		// Any id not listed above gives null.
		return null;
	}

	public static BoxModel FromIdWithOption(ModelId id, ModelOption option)
	{
		BoxModel model = FromId(id);
		if (model != null)
		{
			// Option 0 means no option, and the shared instance is then returned as is.
			if (option != 0)
				model = model.WithOption(option);
		}
		return model;
	}

	public static BoxModel FromName(string name)
	{
		ArgumentValidator.ValidateNotEmpty(name, ResourceStrings.LookupString(-1276213546));

		BoxModel model = null;
		// Only the text before the first backslash is matched, so "name\rest" resolves like
		// "name". Each model accepts two names, compared case-insensitively. These are the same
		// pairs ToNameVariant returns. No match gives null.
		string prefix = name;
		int index = name.IndexOf('\\');
		if (index != -1)
			prefix = prefix.Substring(0, index);

		if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276213568))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276213553)))
			model = none;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276213529))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276215022)))
			model = alpha;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276215032))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214985)))
			model = beta;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214993))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214950)))
			model = gamma;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214962))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214923)))
			model = delta;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214894))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214887)))
			model = epsilon;
		else if (TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214859))
			|| TextHelper.EqualsIgnoreCase(prefix, ResourceStrings.LookupString(-1276214877)))
			model = zeta;

		return model;
	}

	public static BoxModel FromNameWithOption(string name, ModelOption option)
	{
		BoxModel model = FromName(name);
		if (model != null)
		{
			if (option != 0)
				model = model.WithOption(option);
		}
		return model;
	}

	public static string ToName(ModelId id)
	{
		return (ToNameVariant(id, false));
	}

	/// <summary>
	/// primary selects the first name of each pair that FromName checks, and ToName returns the
	/// second. Either result passed to FromName gives back the model for id. An unlisted id gives
	/// null.
	/// </summary>
	public static string ToNameVariant(ModelId id, bool primary)
	{
		if (id == ModelId.None)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276213568);
			return ResourceStrings.LookupString(-1276213553);
		}
		if (id == ModelId.Alpha)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276213529);
			return ResourceStrings.LookupString(-1276215022);
		}
		if (id == ModelId.Beta)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276215032);
			return ResourceStrings.LookupString(-1276214985);
		}
		if (id == ModelId.Gamma)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214993);
			return ResourceStrings.LookupString(-1276214950);
		}
		if (id == ModelId.Delta)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214962);
			return ResourceStrings.LookupString(-1276214923);
		}
		if (id == ModelId.Epsilon)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214894);
			return ResourceStrings.LookupString(-1276214887);
		}
		if (id == ModelId.Zeta)
		{
			if (primary)
				return ResourceStrings.LookupString(-1276214859);
			return ResourceStrings.LookupString(-1276214877);
		}
		return null;
	}

	/// <summary>
	/// Returns the part after a recognised model prefix. "name\123" gives "123", and a bare model
	/// name gives an empty string. Text whose prefix is not a model name comes back unchanged. Only
	/// the first backslash splits.
	/// </summary>
	public static string StripModelPrefix(string name)
	{
		ArgumentValidator.ValidateNotEmpty(name, ResourceStrings.LookupString(-1276213546));

		BoxModel model = null;
		int index = name.IndexOf('\\');
		if (index == -1)
		{
			model = FromName(name);
			if (model != null)
				name = string.Empty;
		}
		else
		{
			model = FromName(name.Substring(0, index));
			if (model != null)
				name = name.Substring(index + 1);
		}
		return name;
	}

	public static BoxModel FromNameSimple(string name)
	{
		return (FromNameFlagged(name, false));
	}

	public static BoxModel FromNameFlagged(string name, bool flag)
	{
		// Passes option 0, so no option is applied.
		return (FromNameWithOptionAndSerial(name, 0, flag));
	}

	public static BoxModel FromNameOptionOnly(string name, ModelOption option)
	{
		return (FromNameWithOptionAndSerial(name, option, false));
	}

	public static BoxModel FromNameWithOptionAndSerial(string name, ModelOption option, bool flag)
	{
		ArgumentValidator.ValidateNotEmpty(name, ResourceStrings.LookupString(-1276213546));

		// The option is applied to the model found by name before the serial is attached. A name
		// that matches no model gives null, as FromName does.
		BoxModel model = FromName(name);
		if (option != 0)
			model = model?.WithOption(option);

		// The serial is the name with its model prefix removed, so a bare model name yields an
		// empty serial.
		string serial = StripModelPrefix(name);
		return (model?.WithSerial(serial, flag));
	}

	public static BoxModel FromIdAndSerial(ModelId id, string serial)
	{
		return (FromIdAndSerialFlagged(id, serial, false));
	}

	public static BoxModel FromIdAndSerialFlagged(ModelId id, string serial, bool flag)
	{
		ArgumentValidator.ValidateNotEmpty(serial, ResourceStrings.LookupString(-1276213546));

		BoxModel model = FromId(id);
		// A model prefix in serial is dropped and has no effect. The model comes from id only.
		string stripped = StripModelPrefix(serial);
		return (model.WithSerial(stripped, flag));
	}

	public static BoxModel FromIdOptionAndSerial(ModelId id, ModelOption option, string serial)
	{
		return (FromIdOptionAndSerialFlagged(id, option, serial, false));
	}

	public static BoxModel FromIdOptionAndSerialFlagged(ModelId id, ModelOption option, string serial, bool flag)
	{
		ArgumentValidator.ValidateNotEmpty(serial, ResourceStrings.LookupString(-1276213546));

		BoxModel model = FromId(id);
		if (option != 0)
			model = model.WithOption(option);

		string stripped = StripModelPrefix(serial);
		return (model.WithSerial(stripped, flag));
	}
}
