// Stand-in for the Boo runtime (Boo.Lang, Boo.Lang.Runtime) that UnityScript-converted code calls:
// equality across boxed numbers, unboxing, coercion through conversion operators, string concatenation.
using System;
using System.Reflection;

namespace Boo.Lang
{
	// The game has `using Boo.Lang;`; the namespace holds nothing it calls.
	internal static class Placeholder { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumeric(TypeCode c) { return c >= TypeCode.SByte && c <= TypeCode.Decimal; }

		// As Boo's `==`: same reference, numbers by value across types, else Equals either way.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null) return rhs.Equals(lhs);
			if (rhs == null) return lhs.Equals(rhs);
			TypeCode lc = Type.GetTypeCode(lhs.GetType()), rc = Type.GetTypeCode(rhs.GetType());
			if (IsNumeric(lc) && IsNumeric(rc))
			{
				if (lc == TypeCode.Single || lc == TypeCode.Double || rc == TypeCode.Single || rc == TypeCode.Double)
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static float UnboxSingle(object value)
		{
			if (value is float) return (float)value;
			return ((IConvertible)value).ToSingle(null);
		}

		// As Boo: an instance of the type is kept; numbers are converted; else a user-defined
		// conversion operator of either type is used; failing that the value comes back unchanged.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (IsNumeric(Type.GetTypeCode(toType)) && value is IConvertible && IsNumeric(Type.GetTypeCode(value.GetType())))
				return Convert.ChangeType(value, toType);
			Type from = value.GetType();
			foreach (Type t in new Type[] { from, toType })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if ((m.Name != "op_Implicit" && m.Name != "op_Explicit") || m.ReturnType != toType) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(from)) return m.Invoke(null, new object[] { value });
				}
			return value;
		}

		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}
