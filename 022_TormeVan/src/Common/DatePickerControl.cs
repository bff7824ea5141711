/*
 * A TextBox that attaches a jQuery UI datepicker when the page pre-renders and exposes its text as
 * a DateTime. The single DateFormat pattern drives both sides. ServerDateFormat escapes the time
 * specifiers for .NET parsing and formatting, ClientDateFormat rewrites the pattern into the
 * plugin's tokens, and the min and max bounds are rendered with DateFormat. Value reads and writes
 * Text through ServerDateFormat with the invariant culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using TormeVan.CommonUI;

namespace TormeVan.Common
{
    public class DatePickerControl : System.Web.UI.WebControls.TextBox
    {
        protected const string defaultButtonImage = "images/calendar.png";

        #region Properties

        [Category( "Behavior" )]
        public ShowOnMode ShowOn { get; set; }

        [UrlProperty]
        [Category( "Appearance" )]
        public string ButtonImage { get; set; }

        [Category( "Format" )]
        public string DateFormat { get; set; }

        /// <summary>
        /// Regex string which escapes all time format specifiers.
        /// </summary>
        protected string ServerDateFormat
        {
            get
            {
                // Each f, F, h, H, g, K, m, s, t or z gets a backslash so .NET reads it as a
                // literal character. For example, "dd.MM.yyyy HH:mm" becomes "dd.MM.yyyy
                // \H\H:\m\m".
                return Regex.Replace( DateFormat, "([fFhHgKmstz])", @"\$1" );
            }
        }

        /// <summary>
        /// Regex string which replaces short date format specifiers with uppercase (y, M, D).
        /// </summary>
        protected string ClientDateFormat
        {
            get
            {
                // The replacements run from the innermost call outward, so each one sees the
                // previous result. The lookarounds match only whole runs of M. For example,
                // "dd/MM/yyyy" becomes "dd/MM/yy" after the yy step, and the two-M rule then turns
                // it into "dd/mm/yy".
                return Regex.Replace( Regex.Replace( Regex.Replace( Regex.Replace( Regex.Replace( Regex.Replace( Regex.Replace(
                    DateFormat, "(y{2})", "y" ), "(\\d{4})", "DD" ), "(\\d{3})", "D" ), "(?<!M)(M)(?!M)", "m" ),
                    "(?<!M)(M{2})(?!M)", "mm" ), "(?<!M)(M{3})(?!M)", "M" ), "(?<!M)(M{4,})(?!M)", "MM" );
            }
        }

        [Category( "Data" )]
        public string EmptyValue { get; set; }

        [Category( "Data" )]
        public DateTime MaxValue { get; set; }

        [Category( "Data" )]
        public DateTime MinValue { get; set; }

        public new DateTime Value
        {
            get
            {
                DateTime dateTime = MinValue;
                // Parses with ServerDateFormat and the invariant culture. Unparsable or empty text
                // falls back to MinValue.
                if( DateTime.TryParseExact( Text, ServerDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime ) )
                {
                    return dateTime;
                }
                return MinValue;
            }
            set
            {
                // Dates that fall on or outside the bounds are written as EmptyValue. With the
                // default empty EmptyValue, setting MinValue stores "", which fails to parse and
                // reads back as MinValue.
                Text = ConverToString( value );
            }
        }

        #endregion Properties

        #region Constructors

        public DatePickerControl()
        {
            // The bounds default to the DateTime extremes, so out of the box only those two dates
            // are blanked.
            DateFormat = ApplicationConfiguration.Instance.GetShortDatePattern();
            EmptyValue = String.Empty;
            MaxValue = DateTime.MaxValue;
            MinValue = DateTime.MinValue;
            ButtonImage = defaultButtonImage;
        }

        #endregion Constructors

        #region Public methods

        protected override void OnPreRender( EventArgs e )
        {
            base.OnPreRender( e );
            // The element is found with an ends-with selector on the server ID. Doubled braces are
            // literal braces in string.Format. The bounds are formatted with DateFormat under the
            // current culture.
            string script = string.Format( @"$('input[id$=""{0}""]').datepicker(
{{
    showOn: '{1}',
    buttonImage: '{2}',
    buttonImageOnly : true,
    maxDate: '{3}',
    minDate: '{4}',
    dateFormat: '{5}'
}});",
                ID,
                ShowOn.ToString().ToLowerInvariant(),
                ButtonImage,
                MaxValue.ToString( DateFormat ),
                MinValue.ToString( DateFormat ),
                ClientDateFormat );

            // Using ClientID as the key registers one script per control instance. The true
            // argument wraps the script in script tags.
            ScriptManager.RegisterStartupScript( this, GetType(), ClientID, script, true );
        }

        #endregion Public methods

        #region Protected methods

        protected string ConverToString( DateTime dateTime )
        {
            // Both bounds are exclusive. A date equal to MinValue or MaxValue is written as
            // EmptyValue.
            if( dateTime <= MinValue || dateTime >= MaxValue )
                return EmptyValue;

            return dateTime.ToString( ServerDateFormat, CultureInfo.InvariantCulture );
        }

        #endregion Protected methods

    }
}
