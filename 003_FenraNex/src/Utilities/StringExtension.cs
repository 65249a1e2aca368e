/*
 * Returns a copy of the string with all spaces, tabs, carriage returns and line feeds removed. For
 * example, "a b\tc\r\n" becomes "abc". Other whitespace characters are kept.
 */
using System;
using System.Text;

namespace RealPresenceContent.Utilities
{
	public static class StringExtension
	{
        public static string ExceptBlanks(this String str)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
			    char ch = str[i];
                switch (ch)
                {
                    case '\t':
                    case '\n':
                    case '\r':
                    case ' ':
                        continue;
                }
                sb.Append(ch);
            }

            return sb.ToString();
		}
	}
}
