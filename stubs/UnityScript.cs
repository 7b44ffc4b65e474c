// Stand-in for the UnityScript and Boo runtime helpers the compiled scripts call: Array.Join, get_length, parseFloat, op_Addition.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly ArrayList items = new ArrayList();

		public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }

		public string Join(string separator)
		{
			var parts = new string[items.Count];
			for (int i = 0; i < parts.Length; i++) parts[i] = UnityBuiltins.Str(items[i]);
			return string.Join(separator, parts);
		}
	}

	public static class Extensions
	{
		public static int get_length(this System.Array array) { return array.Length; }
	}

	public static class UnityBuiltins
	{
		internal static string Str(object v) { return v is System.IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v?.ToString() ?? ""; }
		public static float parseFloat(int value) { return value; }
		public static float parseFloat(float value) { return value; }
		public static float parseFloat(string value) { return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object a, object b) { return UnityScript.Lang.UnityBuiltins.Str(a) + UnityScript.Lang.UnityBuiltins.Str(b); }
	}
}

namespace Boo.Lang
{
	public static class Builtins { }
}
