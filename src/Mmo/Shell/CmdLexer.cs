using System;
using System.Text;

namespace Mmo.Shell
{

	/// <pre>
	/// brief:
	///     回车、制表等特殊字符请当成空格处理。
	/// 
	/// example:
	///     输入:
	///         /go A城 折扣 八 折  变态  7  怎么样
	///     输出:
	///         /go
	///         A城
	///         折扣
	///         八
	///         折
	///         变态
	///         7
	///         怎么样
	/// 
	/// example:
	///     输入:
	///         /go "A城" 折扣 八 折 "变态" 7  怎么样
	///     输出:
	///         /go
	///         A城
	///         折扣
	///         八
	///         折
	///         变态
	///         7
	///         怎么样
	/// </pre>
	public class CmdLexer
	{
		readonly char QUOTATION_MARK = '"';
		readonly char ESCAPE = '\\';
		readonly bool withEscape;
		readonly String input;
		readonly String canonicalInput;
		int cursorPosition;
		char currentChar;
		int startPosition = -1;
		String lastIdent;

		public CmdLexer(String input)
		{
			// Escaping is off, so a backslash is an ordinary character.
			withEscape = false;

			// 将全角全半自动转成半角
			input = input.Replace('　', ' ');

			this.canonicalInput = input;
			this.cursorPosition = 0;
			this.input = input;
		}

		public String NextIdent()
		{
			StringBuilder sb = new StringBuilder();
			bool previousEscape = false;
			bool inQuote = false;
			int quoteBeginPos = -1; // 只用于异常信息提示。
			while (HasNext())
			{
				NextChar();

				if (previousEscape)
				{
					sb.Append(currentChar);
					previousEscape = false;
					continue;
				}

				if (withEscape && currentChar == ESCAPE)
				{
					previousEscape = true;

				}
				// quote begin / end
				else if (currentChar == QUOTATION_MARK)
				{
					// A closing quote ends the token even with no whitespace after it: "ab"cd
					// gives ab, then cd.
					if (inQuote) // quote terminated
					{
						break;
					}

					inQuote = true;
					// startPosition is the index of the opening quote just read.
					quoteBeginPos = startPosition;
				}
				// whitespace
				else if (IsWhitespace(currentChar))
				{
					if (inQuote) // in quotation not whitespace
					{
						sb.Append(currentChar);
						continue;
					}

					// not in quotation
					if (sb.Length > 0)
					{
						// The whitespace is consumed, so the next call starts right after it.
						UnreadLastChar();
						break;
					}
					//忽略token前的空格
					else
					{
						continue;
					}
				}
				else
				{
					sb.Append(currentChar);
				}
			}

			if (inQuote)
			{
				// The closing quote is the last char read, and not the opening one itself.
				if (currentChar == QUOTATION_MARK && startPosition != quoteBeginPos)
				{

				}
				else
				{
					throw new ShellException("not found end quotation startPos:" + quoteBeginPos);
				}
			}

			// Null signals end of input; an empty quoted pair "" is an empty argument.
			if (sb.Length == 0 && !inQuote)
			{
				lastIdent = null;
			}
			else
			{
				lastIdent = sb.ToString();
			}

			return lastIdent;
		}

		char NextChar()
		{
			if (cursorPosition < input.Length)
			{
				startPosition = cursorPosition;
				currentChar = input[cursorPosition++];
				return currentChar;
			}

			// Only reached if called past the end, because NextIdent checks HasNext first.
			throw new ShellException("EOF");
		}

		void UnreadLastChar()
		{
			// Steps back and then re-reads the same character, so the cursor ends where it was and
			// currentChar is unchanged.
			cursorPosition--;
			NextChar();
		}

		private bool IsWhitespace(char ch)
		{
			// Other Unicode whitespace does not split tokens.
			return ch == ' ' || ch == '\n' || ch == '\r' || ch == '\t' || ch == '\f' || ch == '\b';
		}

		private bool HasNext()
		{
			return cursorPosition < input.Length;
		}
	}
}
