/*
 * A field-only attribute that carries a mapping owner, fixed at construction, together with a
 * settable kind, index and priority.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
sealed class MappingAttribute : Attribute
{
    MappingKind kind;
    int index;
    int priority;
    MappingOwner owner;

    public MappingAttribute(MappingOwner owner)
    {
        // Unless named arguments set them, Priority starts at -1 and Kind at Integer, while Index
        // keeps its default of 0.
        priority = -1;
        this.owner = owner;
        kind = MappingKind.Integer;
    }

    public MappingKind Kind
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

    public MappingOwner GetOwner()
    {
        return owner;
    }
}
