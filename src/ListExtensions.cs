using System;
using System.Collections.Generic;

/// <summary>
/// Helpers on <see cref="List{T}"/>.
/// </summary>
public static class ListExtensions
{
	/// <summary>
	/// Returns the first item that matches, or the default value when none does.
	/// </summary>
	public static T FindFirst<T>(this List<T> list, Predicate<T> match)
	{
		return list.Find(match);
	}
}
