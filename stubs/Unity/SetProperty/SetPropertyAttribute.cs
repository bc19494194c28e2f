// Stand-in for the small editor plug-in that gives a serialized field a property name in the inspector.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class SetPropertyAttribute : Attribute
{
    public SetPropertyAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; private set; }
}
