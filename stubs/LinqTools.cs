// Stands in for LinqTools (small LINQ helpers); hands on to System.Linq.
using System.Collections.Generic;

namespace LinqTools
{
	public static class Enumerable
	{
		public static float Sum(IEnumerable<float> source)
		{
			return System.Linq.Enumerable.Sum(source);
		}

		public static T Last<T>(this List<T> list)
		{
			return System.Linq.Enumerable.Last(list);
		}
	}
}
