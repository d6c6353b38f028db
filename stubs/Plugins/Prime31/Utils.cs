// Stand-in for the Prime31 utilities: logging of plug-in results.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		/// <summary>
		/// Logs an object; dictionaries and lists are written out entry by entry.
		/// </summary>
		public static void logObject(object obj)
		{
			var builder = new StringBuilder();
			append(builder, obj);
			Debug.Log(builder.ToString());
		}

		private static void append(StringBuilder builder, object obj)
		{
			if (obj is IDictionary dictionary)
			{
				builder.Append('{');
				var first = true;
				foreach (DictionaryEntry entry in dictionary)
				{
					builder.Append(first ? " " : ", ").Append(entry.Key).Append(": ");
					append(builder, entry.Value);
					first = false;
				}
				builder.Append(" }");
			}
			else if (obj is IEnumerable list && !(obj is string))
			{
				builder.Append('[');
				var first = true;
				foreach (var item in list)
				{
					builder.Append(first ? " " : ", ");
					append(builder, item);
					first = false;
				}
				builder.Append(" ]");
			}
			else
			{
				builder.Append(obj == null ? "null" : obj.ToString());
			}
		}
	}
}
