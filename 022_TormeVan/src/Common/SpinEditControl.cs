/*
 * A TextBox that attaches a jQuery UI spinner at pre-render and exposes its text as an int, a
 * double or a decimal. Each getter parses with the en-US culture and also accepts the currency
 * style when NumberFormat is "C". It falls back to MinValue, then to 0. Each setter writes
 * value.ToString(). MinValue, MaxValue, Step and NumberFormat are plain strings passed to the
 * spinner as options only when they are non-empty.
 */
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Common
{
    public class SpinEditControl : System.Web.UI.WebControls.TextBox
    {
        protected const string defaultButtonImage = "images/calendar.png";

        #region Properties

        [Category( "Behavior" )]
        public string MinValue { get; set; }

        [Category("Behavior")]
        public string MaxValue { get; set; }

        [Category("Behavior")]
        public string Step { get; set; }

        public int ValueInt
        {
            get
            {
                // allow integer inputs to also have a 'currency' format
                NumberStyles numberStyle = NumberStyles.Integer;
                // Integer allows surrounding whitespace and a leading sign. Adding Currency also
                // allows a symbol and thousands separators. With "C", "$1,200" parses to 1200.
                // Without it, "1,200" fails and the getter falls back.
                if (NumberFormat == "C")
                    numberStyle |= NumberStyles.Currency;

                int integer;
                // Fallback order: Text, then MinValue, then 0. For example, empty text with
                // MinValue "5" returns 5.
                if ( int.TryParse( Text, numberStyle, CultureInfo.GetCultureInfo( "en-US" ), out integer ) )
                    return integer;
                else if( int.TryParse( MinValue, numberStyle, CultureInfo.GetCultureInfo( "en-US" ), out integer ) )
                    return integer;

                return 0;
            }
            set
            {
                Text = value.ToString();
            }
        }
        
        public double ValueDouble
        {
            get
            {
                // allow integer inputs to also have a 'currency' format
                NumberStyles numberStyle = NumberStyles.Number;
                // Number already accepts separators and a decimal point, so "1,234.5" parses
                // without "C". Currency adds the symbol and parentheses.
                if (NumberFormat == "C")
                    numberStyle |= NumberStyles.Currency;

                double doubleResult;
                if ( System.Double.TryParse( Text, numberStyle, CultureInfo.GetCultureInfo( "en-US" ), out doubleResult ) )
                    return doubleResult;
                else if (System.Double.TryParse(MinValue, numberStyle, CultureInfo.GetCultureInfo("en-US"), out doubleResult))
                    return doubleResult;

                return 0;
            }
            set
            {
                Text = value.ToString();
            }
        }
        
        public decimal ValueDecimal
        {
            get
            {
                // allow integer inputs to also have a 'currency' format
                NumberStyles numberStyle = NumberStyles.Number;
                if (NumberFormat == "C")
                    numberStyle |= NumberStyles.Currency;

                decimal decimalResult;
                if ( decimal.TryParse( Text, numberStyle, CultureInfo.GetCultureInfo( "en-US" ), out decimalResult ) )
                    return decimalResult;
                else if (decimal.TryParse(MinValue, numberStyle, CultureInfo.GetCultureInfo("en-US"), out decimalResult))
                    return decimalResult;

                return 0;
            }
            set
            {
                Text = value.ToString();
            }
        }

        [Category("Behavior")]
        public string NumberFormat { get; set; }

        #endregion Properties

        #region Constructors

        public SpinEditControl()
        {
            // These defaults are set at construction, before any markup attributes are applied.
            Height = Unit.Parse( "15" );
            Font.Size = FontUnit.Parse( "Small" );
        }

        #endregion Constructors

        #region Public methods

        protected override void OnPreRender( System.EventArgs e )
        {
            base.OnPreRender( e );

            // render the opts for the spinner function
            StringBuilder scriptOpts = new StringBuilder();

            // The comma is empty before the first emitted option and "," before each later one.
            // For example, "min:0\n,max:10\n".
            string comma = "";

            if ( !string.IsNullOrEmpty( MinValue ) )
            {
                scriptOpts.AppendFormat("{1}min:{0}\n", MinValue, comma);
                comma = ",";
            }
            if (!string.IsNullOrEmpty( MaxValue ))
            {
                scriptOpts.AppendFormat("{1}max:{0}\n", MaxValue, comma);
                comma = ",";
            }
            if (!string.IsNullOrEmpty( Step ) )
            {
                scriptOpts.AppendFormat("{1}step:{0}\n", Step, comma);
                comma = ",";
            }
            if (!string.IsNullOrEmpty( NumberFormat ) )
            {
                // Only numberFormat is quoted. The min, max and step strings are inserted into the
                // script as written.
                scriptOpts.AppendFormat("{1}numberFormat:'{0}'\n", NumberFormat, comma);
                comma = ",";
            }

            // If no option is set, this renders spinner({}).
            string script = @"$($get(""" + ClientID + @""")).spinner({" + scriptOpts.ToString() + "});";

            ScriptManager.RegisterStartupScript(this, GetType(), ClientID, script, true);
        }

        #endregion Public methods
    }
}
