using System;
using System.Data;
using System.Globalization;
using System.Text;
using Renvirio.Common.Ui.ErrorHandling;

namespace Renvirio.Common.Bu.ExpressionEvaluator
{
    /// <summary>
    ///   Evaluates the expressions of screen definition files after their variables have been
    ///   replaced by values: comparisons, and/or/not, arithmetic and string concatenation.
    /// </summary>
    /// <remarks>
    ///   Strings are written in double quotes, operators as in C (==, !=, &amp;&amp;, ||, !) or as in
    ///   System.Data expressions (=, &lt;&gt;, AND, OR, NOT), which do the evaluation.
    /// </remarks>
    public class Evaluator
    {
        /// <summary>
        /// Only used for Compute; the table needs no columns or rows for constant expressions.
        /// </summary>
        private DataTable table = new DataTable();

        public bool EvalToBool(string expression)
        {
            return Convert.ToBoolean(Evaluate(expression, false), CultureInfo.InvariantCulture);
        }

        public double EvalToDouble(string expression)
        {
            return Convert.ToDouble(Evaluate(expression, 0.0), CultureInfo.InvariantCulture);
        }

        public string EvalToString(string expression)
        {
            return Convert.ToString(Evaluate(expression, ""), CultureInfo.InvariantCulture);
        }

        private object Evaluate(string expression, object defaultValue)
        {
            try
            {
                object result = table.Compute(ToDataExpression(expression), "");
                // Compute gives DBNull when the expression yields no value; callers then get the
                // type's default.
                return result == DBNull.Value ? defaultValue : result;
            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed, so callers get false, 0.0 or "" instead of an
                // exception.
                ErrorHandler.Instance.Error(ex, "Can not evaluate expression " + expression);
                return defaultValue;
            }
        }

        /// <summary>
        ///   Writes strings in single quotes and C operators as System.Data expects them.
        /// </summary>
        private static string ToDataExpression(string expression)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < expression.Length)
            {
                char c = expression[i];
                // Empty at the last character, so a trailing '!' or '=' falls through to the
                // single-character branch.
                string pair = (i + 1 < expression.Length) ? expression.Substring(i, 2) : "";
                if (c == '"' || c == '\'')
                {
                    // Only the same quote character closes a string, and there is no escape inside
                    // it. An unterminated string runs to the end of the expression.
                    int end = expression.IndexOf(c, i + 1);
                    if (end == -1)
                    {
                        end = expression.Length;
                    }
                    // Embedded single quotes are doubled as System.Data expects: "it's" becomes
                    // 'it''s'.
                    result.Append('\'').Append(expression.Substring(i + 1, end - i - 1).Replace("'", "''")).Append('\'');
                    i = end + 1;
                }
                else if (pair == "==" || pair == "!=" || pair == "&&" || pair == "||")
                {
                    // AND and OR are padded with spaces so a&&b does not become aANDb.
                    result.Append(pair == "==" ? "=" : pair == "!=" ? "<>" : pair == "&&" ? " AND " : " OR ");
                    i += 2;
                }
                else
                {
                    // Reached only after the "!=" test, so != is never split. For example, !(x ==
                    // 1) becomes " NOT (x = 1)".
                    result.Append(c == '!' ? " NOT " : c.ToString());
                    i++;
                }
            }
            return result.ToString();
        }
    }
}
