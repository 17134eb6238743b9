// Stands in for MathFunctions.MathParser (a formula evaluator with named parameters); hands on to NCalc.
using System;
using System.Collections.Generic;
using System.Globalization;
using NCalc;

namespace MathFunctions
{
	public class MathParser
	{
		readonly Dictionary<string, double> _params = new Dictionary<string, double>();

		public void SetParam(string name, double value)
		{
			_params[name] = value;
		}

		// Throws on a bad formula, an unknown parameter, or a value that is not a number.
		public double Parse(string formula)
		{
			var e = new Expression(formula, CultureInfo.InvariantCulture);
			foreach (var p in _params)
				e.Parameters[p.Key] = p.Value;
			return Convert.ToDouble(e.Evaluate(), CultureInfo.InvariantCulture);
		}
	}
}
