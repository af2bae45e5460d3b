// Stand-in for the UnityScript/Boo runtime that the converted scripts call: Boo.Lang.Runtime's
// RuntimeServices.Coerce and UnityScript.Lang.Array. Written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The value as the type: itself where it is one, a typed array from a list, else converted.</summary>
		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsArray && value is IEnumerable)
			{
				object[] items = ((IEnumerable)value).Cast<object>().ToArray();
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Coerce(items[i], type.GetElementType()), i);
				return array;
			}
			return Convert.ChangeType(value, type);
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable, untyped array.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }

		public static explicit operator Array(System.Array values) { return new Array(values); }

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void push(object value) { items.Add(value); }
		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}
		public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }
		public override string ToString() { return string.Join(",", items); }
	}
}
