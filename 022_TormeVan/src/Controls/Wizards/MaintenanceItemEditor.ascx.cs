/*
 * Wraps a checkbox, a spin edit box and two labels as one numeric setting with an enabled flag.
 * Its range comes from the spin box's string bounds, falling back to 0 and 10000 when those do not
 * parse.
 */
using TormeVan.Base;
using System;

namespace TormeVan.Controls.Wizards
{
    public partial class MaintenanceItemEditor : System.Web.UI.UserControl
    {

        public bool Active
        {
            get { return cbActive.Checked; }
            set { cbActive.Checked = value; }
        }

        public int Data
        {
            get
            {
                // Reading Data clamps the spin box value and writes the clamped value back into
                // the box. The lower bound is checked first and the upper bound last, so an
                // inverted range returns MaxValue. For example, with min 10, max 5 and value 7,
                // the value becomes 10 and then 5.
                int minValValue = MinValue;
                int maxValValue = MaxValue;

                if (tbData.ValueInt < minValValue)
                    tbData.ValueInt = minValValue;
                if (tbData.ValueInt > maxValValue)
                    tbData.ValueInt = maxValValue;

                return tbData.ValueInt;
            }

            set
            {
                tbData.ValueInt = value;
            }
        }

        public string Description
        {
            get { return lbDescription.Text; }
            set { lbDescription.Text = value; }
        }

        public string MeasureTitle
        {
            get { return lbMeasureTitle.Text; }
            set { lbMeasureTitle.Text = value; }
        }

        public int MinValue
        {

            get
            {
                int minVal;
                // An unset or non-numeric bound gives 0.
                if (!int.TryParse(tbData.MinValue, out minVal))
                    minVal = 0;

                return minVal;
            }

            set
            {
                tbData.MinValue = value.ToString();
            }
        }

        public int MaxValue
        {
            get
            {
                int maxVal;
                // An unset or non-numeric bound gives 10000.
                if (!int.TryParse(tbData.MaxValue, out maxVal))
                    maxVal = 10000;

                return maxVal;
            }

            set
            {
                tbData.MaxValue = value.ToString();
            }
        }

        public bool ActiveSettingVisible
        {
            get { return tdActive.Visible; }
            set { tdActive.Visible = value; }
        }

        public string Width
        {
            get { return EditorPanel.Width; }
            set { EditorPanel.Width = value; }
        }

        public void LoadTooltip()
        {
            tbData.ToolTip = String.Format("{0} - {1}", MinValue.ToString(), MaxValue.ToString());
        }

    }
}
