// The start's stand-in for the inspector: sets serialized fields (public or private [SerializeField])
// by name, as Unity loads them from a scene or asset.
using System;
using System.Reflection;

public static class Inspector
{
	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public static T Set<T>(T target, string field, object value) where T : class
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, Flags);
			if (f != null)
			{
				f.SetValue(target, value);
				return target;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	public static object Get(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, Flags);
			if (f != null)
				return f.GetValue(target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}
}
