using System.Collections.Generic;
using System.Text;

namespace GardaBex
{
    // Text helpers of the contact preview.
    public static class clsUtils
    {
        // An address list (or any other value) as one line of text.
        public static string getStringFromObject(object value)
        {
            List<OLMEmailAddress> addresses = value as List<OLMEmailAddress>;
            if (addresses != null)
            {
                return new OLMParsing.OLMItemReader().FormatAddresses(addresses);
            }
            return value == null ? "" : value.ToString();
        }

        // Writes every character beyond ASCII as an HTML numeric character reference.
        public static string txtTochkiToHTMLUnicode(string text)
        {
            StringBuilder result = new StringBuilder();
            text = text ?? "";
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsSurrogatePair(text, i))
                {
                    result.Append("&#").Append(char.ConvertToUtf32(text, i++)).Append(';');
                }
                else if (c > 127)
                {
                    result.Append("&#").Append((int)c).Append(';');
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}
