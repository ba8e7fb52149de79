using System.Collections.Generic;
using System.Linq;

public static class PrintExtensions
{
	/// <summary>
	/// The elements' ToString joined by ", " inside brackets, e.g. "[a, b]"; null elements show as
	/// "null".
	/// </summary>
	public static string PrintToString<T>(this IEnumerable<T> items)
	{
		if (items == null)
			return "null";
		return "[" + string.Join(", ", items.Select(i => i == null ? "null" : i.ToString()).ToArray()) + "]";
	}
}
