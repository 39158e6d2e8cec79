// Stand-in for the engine's field serialisation, as far as Instantiate needs it: public and
// [SerializeField] fields are copied; engine objects inside the copied hierarchy are remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialisation
	{
		internal static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialised = (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly;
					if (serialised && IsSerialisable(field.FieldType))
					{
						field.SetValue(to, Copy(field.GetValue(from), map));
					}
				}
			}
		}

		/// <summary>
		/// As the engine's serialiser leaves a new script: serialised strings, arrays, lists and
		/// serialisable classes are never null (engine object references may be).
		/// </summary>
		internal static void InitNulls(object target, int depth = 0)
		{
			// The walk into nested serialisable classes stops at depth seven, while Unity's
			// serialiser goes down to a depth of ten.
			for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object) && depth < 7; t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type type = field.FieldType;
					bool serialised = (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly;
					if (!serialised || !IsSerialisable(type) || type.IsValueType || typeof(Object).IsAssignableFrom(type) || field.GetValue(target) != null)
					{
						continue;
					}
					object value = type == typeof(string) ? string.Empty : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type, true);
					if (!type.IsArray && !(value is string) && !(value is IList))
					{
						InitNulls(value, depth + 1);
					}
					field.SetValue(target, value);
				}
			}
		}

		static bool IsSerialisable(Type type)
		{
			// Arrays and lists may nest inside one another here, while Unity does not serialise a
			// field whose element type is itself an array or list.
			if (type.IsArray)
			{
				return IsSerialisable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerialisable(type.GetGenericArguments()[0]);
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| (type.IsValueType && type.Namespace == "UnityEngine") || type.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType && value.GetType().IsPrimitive)
			{
				return value;
			}
			if (value is Object obj)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Copy(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Copy(item, map));
				}
				return copy;
			}
			if (value.GetType().IsValueType)
			{
				return value;
			}
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, typeof(object), map);
			return clone;
		}
	}
}
