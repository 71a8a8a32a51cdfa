// Stand-in for the MarkupConverter library's RTF-to-HTML conversion: takes the plain text of the RTF
// (control words dropped, header groups skipped, \par and \line as line breaks, \'hh and \uN characters
// decoded) and wraps it, HTML-encoded, in a simple HTML document. Formatting is not carried over.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace MarkupConverter
{
    public class MarkupConverter1
    {
        private static readonly HashSet<string> SkippedGroups = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "listtable", "listoverridetable", "generator", "themedata", "datastore", "latentstyles"
        };

        public string ConvertRtfToHtml(string rtfText)
        {
            StringBuilder text = new StringBuilder();
            Stack<bool> skipStack = new Stack<bool>();
            bool skip = false;
            int pendingSkip = 0;
            Encoding ansi = Encoding.GetEncoding(1252);
            string rtf = rtfText ?? "";
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{')
                {
                    skipStack.Push(skip);
                }
                else if (c == '}')
                {
                    skip = skipStack.Count > 0 && skipStack.Pop();
                }
                else if (c == '\\' && i + 1 < rtf.Length)
                {
                    char next = rtf[i + 1];
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        if (!skip) text.Append(next);
                        i++;
                    }
                    else if (next == '*')
                    {
                        skip = true;
                        i++;
                    }
                    else if (next == '\'' && i + 3 < rtf.Length)
                    {
                        if (!skip && pendingSkip == 0) text.Append(ansi.GetString(new[] { Convert.ToByte(rtf.Substring(i + 2, 2), 16) }));
                        pendingSkip = Math.Max(0, pendingSkip - 1);
                        i += 3;
                    }
                    else if (char.IsLetter(next))
                    {
                        int start = i + 1, end = start;
                        while (end < rtf.Length && char.IsLetter(rtf[end])) end++;
                        string word = rtf.Substring(start, end - start);
                        int numberStart = end;
                        if (end < rtf.Length && rtf[end] == '-') end++;
                        while (end < rtf.Length && char.IsDigit(rtf[end])) end++;
                        string number = rtf.Substring(numberStart, end - numberStart);
                        if (end < rtf.Length && rtf[end] == ' ') end++;
                        i = end - 1;
                        if (SkippedGroups.Contains(word))
                        {
                            skip = true;
                        }
                        else if (!skip)
                        {
                            if (word == "par" || word == "line") text.Append('\n');
                            else if (word == "tab") text.Append('\t');
                            else if (word == "u" && number.Length > 0)
                            {
                                text.Append((char)(short)int.Parse(number));
                                pendingSkip = 1;
                            }
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
                else if (c != '\r' && c != '\n' && !skip)
                {
                    if (pendingSkip > 0) pendingSkip--;
                    else text.Append(c);
                }
            }
            string body = WebUtility.HtmlEncode(text.ToString().Trim('\n')).Replace("\n", "<br />\r\n");
            return "<html><body>" + body + "</body></html>";
        }
    }
}
