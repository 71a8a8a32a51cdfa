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
            foreach (char c in text ?? "")
            {
                if (c > 127)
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
