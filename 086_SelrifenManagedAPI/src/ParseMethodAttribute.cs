/*
 * Declares a method attribute that carries one or more regular-expression strings and an optional
 * numeric parser state. It also declares a holder that pairs a Regex with a ParserMethod under an
 * integer ID. The attribute can be applied several times to one method, and overrides inherit it.
 */
using System;
using System.Text.RegularExpressions;

namespace Selrifen.ManagedAPI
{
	[AttributeUsageAttribute(AttributeTargets.Method, 
		         AllowMultiple = true, // multiuse attribute
				 Inherited = true // Derived classes inherit this attribute
	)]
	public class ParseMethodAttribute : Attribute
	{
		public string[] Expressions {get; private set;}
		/// <summary>
		/// Stays 0 when the constructor without a state is used.
		/// </summary>
		public long ParserState { get; private set; }

		public ParseMethodAttribute(params string[] expressions)
		{
			this.Expressions = expressions;
		}
		public ParseMethodAttribute(long parserState, params string[] expressions)
		{
			this.ParserState = parserState;
			this.Expressions = expressions;
		}
	}

	public class ParserExpression
	{
		public ParserExpression(int id, Regex regex, ParserMethod method)
		{
			   this.ID = id;
			   this.Regex = regex;
			   this.Method = method;
		}
        public int ID { get; private set; }
        public Regex Regex { get; private set; }

		public ParserMethod Method { get; private set; }

	}
}
