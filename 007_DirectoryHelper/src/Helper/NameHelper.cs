using System.Text;

namespace DirectoryHelper.Helper
{
    /// <summary>
    /// Cleans names for use as SIP user id / SIP user name.
    /// </summary>
    public static class NameHelper
    {
        // Characters besides ASCII letters and digits that the user part of a SIP URI allows unescaped (RFC 3261).
        private const string ValidSpecialChars = "-_.!~*'()&=+$,;?/";

        /// <summary>
        /// Removes whitespace and every character that is not valid in a SIP user id or name.
        /// </summary>
        public static string RemoveNonValidChars(string name)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in name)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || ValidSpecialChars.IndexOf(c) >= 0)
                    result.Append(c);
            }
            return result.ToString();
        }
    }
}
