// Stand-in for the UnityScript runtime's Array, which the scripts use to join values into a string.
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
			for (int i = 0; i < parts.Length; i++)
				parts[i] = items[i] is System.IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : items[i]?.ToString() ?? "";
			return string.Join(separator, parts);
		}
	}
}
