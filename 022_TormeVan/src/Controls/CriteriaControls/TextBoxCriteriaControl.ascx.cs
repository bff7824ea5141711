/*
 * A single text-box criterion whose text is treated as custom SQL. PopulateCriteriaItems first
 * runs FilterSql, which blanks out quoted literals and "--" comments. FilterSql then splits the
 * rest into words and throws on keywords the admin settings do not allow. The settings come from
 * ClientExecutorHolder and are fetched once per control instance. LoadCriteria and BindCriteria
 * only copy stored values back into the box.
 */
namespace TormeVan.Controls.CriteriaControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using TormeVan.Common;
    using TormeVan.CommonUI;

    using TormeVan.PelroRix;
    /// <summary>
    /// The Name Filter control renders a text box where the user
    /// can specify a text criteria.
    /// </summary>
    public class TextBoxCriteriaControl : BaseCriteriaControl
    {

        /// <summary>
        /// Cached on first use. If the fetch returns null it is tried again on the next call, and
        /// in the meantime every guarded keyword is refused.
        /// </summary>
        private AdminCustomSqlSettings adminCustomSqlSettings;

        protected HtmlGenericControl CriteriaControlTitle;
        protected TextBox CriteriaControlValue;

        private AdminCustomSqlSettings GetAdminCustomSqlSettings()
        {
            if (adminCustomSqlSettings == null)
                adminCustomSqlSettings = ClientExecutorHolder.Holder.Client.GetAdminCustomSqlSettings();

            return adminCustomSqlSettings;
        }
        protected void Page_Load(object sender, EventArgs e) { }

        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            // Create a new Criteria Items container
            CriteriaItems = new Dictionary<string, global::Entities.QueryCriteriaItem>();

            // Create the new entry
            var item = new global::Entities.QueryCriteriaItem();
            // A thrown exception leaves CriteriaItems as the new empty dictionary, because it is
            // replaced before the check.
            FilterSql(CriteriaControlValue.Text);
            // Stores the raw text, not the blanked copy used for checking.
            item.Values = new List<object>{ CriteriaControlValue.Text};
            item.Name = CriteriaName;

            // Add the criteria item
            CriteriaItems.Add(CriteriaName, item);
        } // PopulateCriteriaItems

        /// <summary>
        /// For "drop" this builds: Error: "drop" cannot be used in custom SQL. A null word gives
        /// empty quotes.
        /// </summary>
        private string SqlExceptionString(string sqlWord)
        {
            StringBuilder sb = new StringBuilder("Error: \"");
            sb.Append((sqlWord == null) ? string.Empty : sqlWord);
            sb.Append("\" cannot be used in custom SQL.");
            return sb.ToString();
        }
        /// <summary>
        /// Works on a copy of the characters, so words inside string literals or comments are never
        /// checked. A null sql throws at ToCharArray.
        /// </summary>
        private void FilterSql(string sql)
        {
            char[] parsed_chars = sql.ToCharArray();
            bool inside_quote = false;
            bool inside_comment = false;
            char quote_char = ' ';

            for (int count = 0; count < parsed_chars.Count(); count++)
            {
                // A quote of the other kind inside a literal does not close it. The opening quote
                // is blanked by the step below and the closing one here, so 'drop' becomes all
                // spaces. An unclosed quote blanks the rest of the text.
                if (parsed_chars[count] == '\'' || parsed_chars[count] == '\"')
                {
                    if (inside_quote)
                    {
                        if (parsed_chars[count] == quote_char)
                        {
                            inside_quote = false;
                            parsed_chars[count] = ' ';
                        }
                    }
                    else
                    {
                        quote_char = parsed_chars[count];
                        inside_quote = true;
                    }
                }

                // The last-character test keeps count + 1 inside the array. Dashes inside a
                // literal do not start a comment.
                if (parsed_chars[count] == '-' && !inside_comment && !inside_quote && count != parsed_chars.Count() - 1)
                {
                    if (parsed_chars[count + 1] == '-')
                    {
                        inside_comment = true;
                    }
                }

                // A comment ends at CR or LF. That newline itself is not blanked, because the flag
                // is cleared before the blanking step.
                if (inside_comment)
                {
                    if (parsed_chars[count] == '\r' || parsed_chars[count] == '\n')
                    {
                        inside_comment = false;
                    }
                }

                if (inside_quote || inside_comment)
                {
                    parsed_chars[count] = ' ';
                }


            }

            string filteredSql = new string(parsed_chars);
            // Delimiters that follow each other yield empty words, which match no case below.
            char[] delimiterChars = { ' ', ';', '\t', '\r', '\n', '(', ')', '\"', '\'', '/', '*' };

            string[] words = filteredSql.Split(delimiterChars);
            AdminCustomSqlSettings customSqlSettings = GetAdminCustomSqlSettings();
            foreach (string word in words)
            {
                // Lower-casing makes the check case-insensitive, so "DROP" and "Drop" are both
                // caught.
                string loweredWored = word.ToLower();
                  switch (loweredWored)
                  {
                        // These three need AllowDelete. The first disallowed word throws, and
                        // later words are not examined.
                        case "truncate":
                        case "delete":
                        case "drop":
                            if (customSqlSettings == null || !customSqlSettings.AllowDelete)
                                throw new Exception(SqlExceptionString(word));    
                            break;
                        // These five need AllowUpdate.
                        case "create":
                        case "insert":
                        case "update":
                        case "alter":
                        case "use":
                            if (customSqlSettings == null || !customSqlSettings.AllowUpdate)
                                throw new Exception(SqlExceptionString(word));
                            break;
                        default:
                            // Any word beginning with "sp_", such as "sp_who", needs AllowToRunSp.
                            if (loweredWored.StartsWith("sp_"))
                            {
                                if (customSqlSettings == null || !customSqlSettings.AllowToRunSp)
                                    throw new Exception(SqlExceptionString(word));
                            }
                            break;
                                         
                  }
            }

        }
        /// <summary>
        /// Each stored value overwrites the box in turn, so the last one wins. An empty list leaves
        /// the text unchanged.
        /// </summary>
        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0
                && CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null)
            {

                CriteriaItems[CriteriaName].Values.ToList<object>()
                    .ForEach(item =>
                             {
                                 CriteriaControlValue.Text = item.ToString();
                             });
            }
        } // LoadCriteria

        /// <summary>
        /// There is no list to data-bind, so binding only restores the saved text.
        /// </summary>
        public override void BindCriteria()
        {
            LoadCriteria();
        } // BindCriteria
    }
}
