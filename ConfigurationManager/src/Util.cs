using System;

using System.Runtime.CompilerServices;
using System.Windows.Forms;

using AlteRex;

namespace ConfigurationManager
{
    /// <summary>
    /// Static helpers for the configuration screens; the class keeps no state.
    /// </summary>
    public class Util
    {
        public static string GetRealEndPoint(ComboBox endpoint)
        {
            if (string.IsNullOrEmpty(endpoint.Text) == false )
            {
                return endpoint.Text.Trim();
            }
            return string.Empty;
        }

        /// <summary>
        /// Entity-escapes the five XML special characters. A null or empty input returns an empty
        /// string and never null.
        /// </summary>
        public static string EscapeXmlChars(string inField)
        {
            string outField = string.Empty;

            if (string.IsNullOrEmpty(inField) == false )
            {
                // The ampersand is replaced first so that the ampersands added by the later
                // replacements are not escaped again; "<" becomes "&lt;" rather than "&amp;lt;".
                outField = inField.Replace("&", "&amp;");
                outField = outField.Replace("\"", "&quot;");
                outField = outField.Replace("'", "&apos;");
                outField = outField.Replace("<", "&lt;");
                outField = outField.Replace(">", "&gt;");
            }

            return outField; 
        }

    }
}
