// Stand-in for the UnityScript and Boo runtime helpers that converted scripts call (not their code):
// enumeration over anything enumerable and a plain type coercion.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj is IEnumerable) return ((IEnumerable)obj).GetEnumerator();
			return new[] { obj }.GetEnumerator();
		}
		/// <summary>Writes a changed loop value back to a list; nothing to do for a transform's children.</summary>
		public static void Update(IEnumerator e, object newValue) { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}
	}
}
