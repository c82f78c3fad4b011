// Stand-in for UnityScript's runtime (Boo.Lang.Runtime and UnityScript.Lang), which the scripts
// turned from UnityScript into C# still call: boxed numbers and booleans converted as UnityScript
// converts them, and a Transform's children enumerated.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static float UnboxSingle(object value) => Convert.ToSingle(value);
		public static bool UnboxBoolean(object value) => Convert.ToBoolean(value);
		public static object Coerce(object value, Type toType) => Convert.ChangeType(value, toType);

		/// <summary>UnityScript's truth: false, zero and null are false, anything else is true.</summary>
		public static bool ToBool(object value) => value is IConvertible number ? number.ToDouble(null) != 0 : value != null;
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();

		/// <summary>Writes a changed value-type element back; a Transform is a reference, so nothing is written.</summary>
		public static void Update(IEnumerator enumerator, object current)
		{
		}
	}
}
