using System;

[AttributeUsage(AttributeTargets.Field)]
sealed class MappingAttribute : Attribute
{
    /// <summary>
    /// Kind, Index and Priority are named properties, so they can be set in the attribute usage
    /// itself.
    /// </summary>
    bp kind;
    int index;
    int priority;
    ak owner;

    public MappingAttribute(ak owner)
    {
        // A priority of -1 stays in place until a value is set, and the kind starts as Integer.
        priority = -1;
        this.owner = owner;
        kind = bp.Integer;
    }

    public bp Kind
    {
        get
        {
            return kind;
        }
        set
        {
            kind = value;
        }
    }

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    public int Priority
    {
        get
        {
            return priority;
        }
        set
        {
            priority = value;
        }
    }

    public ak GetOwner()
    {
        return owner;
    }
}
