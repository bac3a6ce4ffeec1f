/*
 * Turns a command line into a Cmd. The lexer yields words until it returns null, the first word
 * becomes the command name, and DoArgs turns the rest into positional arguments.
 */
using System;
using System.Collections.Generic;

namespace Mmo.Shell
{
	/// <summary>
	/// Command line parser.
	/// </summary>
	public class CmdParser
	{
		private readonly System.String PREFIX = "-";
		private readonly System.String LONG_OPTION_PREFIX = "--";
		private readonly System.String OPTION_VALUE_SEPARATOR = "=";

		public Cmd Parse(System.String input)
		{
			if (input == null)
			{
				throw new System.NullReferenceException("input null");
			}

			// tokenize
			var lexer = new CmdLexer(input);
			var tokens = new List<string>();
			while (true)
			{
				string ident = lexer.NextIdent();
				if (ident == null)
				{
					break;
				}
				tokens.Add(ident);
			}

			// Empty or all-whitespace input gives no tokens, so null is returned instead of a Cmd.
			if (tokens.Count == 0)
			{
				return null;
			}

			string name = tokens[0];

			var shortArgs = tokens.GetRange(1, tokens.Count - 1);
			CmdArguments arguments = DoArgs(shortArgs);

			return new Cmd(input, name, arguments);
		}

		private CmdArguments DoArgs(IList<String> tokenList)
		{
			var items = new List<String>();
			foreach (var token in tokenList)
			{
				// Option-like tokens are dropped, so for "/go -x 5" the arguments hold only "5" at
				// index 0.
				if (!token.StartsWith(LONG_OPTION_PREFIX) && !token.StartsWith(PREFIX))
				{
					items.Add(token);
					continue;
				}
			}

			return new CmdArguments(items);
		}
	}
}
