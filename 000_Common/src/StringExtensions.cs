using System.Text.RegularExpressions;

namespace MyLibrary
{
    /// <summary>
    /// Joins a caller's parts into a repository's SQL text. Empty parts leave the text as it is.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// pSELECT stands in place of the select list, pWHERE's "AND …" lines join the WHERE
        /// clause and pORDER stands in place of the ORDER BY list.
        /// </summary>
        public static string SelectExtension(this string pSQL, string pSELECT, string pWHERE, string pORDER)
        {
            string ret = pSQL;
            if (!string.IsNullOrEmpty(pSELECT))
                ret = Regex.Replace(ret, @"^(\s*SELECT\s+(TOP\s+\d+\s+PERCENT\s+)?).*?(?=\s+FROM\s)", m => m.Groups[1].Value + pSELECT, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match order = Regex.Match(ret, @"\bORDER\s+BY\b", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            string head = order.Success ? ret.Substring(0, order.Index) : ret + "\n";
            string tail = order.Success ? ret.Substring(order.Index) : string.Empty;
            if (!string.IsNullOrEmpty(pORDER)) tail = "ORDER BY " + pORDER + "\n";
            return head + (string.IsNullOrEmpty(pWHERE) ? string.Empty : pWHERE + "\n") + tail;
        }

        /// <summary>
        /// pWHERE's "AND …" lines join the statement's WHERE clause, which ends the text.
        /// </summary>
        public static string DeleteSqlExtension(this string pSQL, string pWHERE)
        {
            return string.IsNullOrEmpty(pWHERE) ? pSQL : pSQL + "\n" + pWHERE + "\n";
        }

        /// <summary>
        /// pSET (", column = value" items) follows the SET list, which ends at FROM or WHERE; pWHERE
        /// joins the WHERE clause, which ends the text.
        /// </summary>
        public static string UpdateSqlExtension(this string pSQL, string pSET, string pWHERE)
        {
            string ret = pSQL;
            if (!string.IsNullOrEmpty(pSET))
                ret = new Regex(@"\s(FROM|WHERE)\s", RegexOptions.IgnoreCase).Replace(ret, "\n" + pSET + "$0", 1);
            return ret.DeleteSqlExtension(pWHERE);
        }
    }
}
