/*
 * A Table control that lists selected values under category headers and rebuilds its rows from
 * Data on every pre-render. Each category writes a shaded header row, then one indented row per
 * value, or a single italic NoDataText row when it has no values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;

namespace TormeVan.Common
{
    public class CategorySelectedValues
    {
        public string Header { get; set; }
        public List<string> Values { get; set; }

        public CategorySelectedValues()
        {
            Values = new List<string>();
        }
    }

    public class SelectedValuesList : Table
    {
        public List<CategorySelectedValues> Data { get; set; }
        public string NoDataText { get; set; }

        public SelectedValuesList()
        {
            Data = new List<CategorySelectedValues>();

        }

        protected override void OnPreRender( System.EventArgs e )
        {
            base.OnPreRender( e );
            BuildTable();
        }

        private void BuildTable()
        {
            // Clearing first keeps repeated pre-renders from duplicating rows.
            Rows.Clear();
            // isEmpty records whether NoDataText is set. When it is, empty categories still get a
            // header. For example, with "None", an empty category shows its header and an italic
            // "None". Without it, the category shows only a blank italic row.
            bool isEmpty = !string.IsNullOrEmpty( NoDataText );
            foreach (CategorySelectedValues data in Data)
            {
                if ( isEmpty || data.Values.Count > 0 )
                    CreateHeaderRow(data.Header);

                if ( data.Values.Count > 0 )
                {
                    foreach (string value in data.Values)
                    {
                        CreateDetailsRow(value);
                    }
                }
                else
                {
                    CreateDetailsRow(string.Empty);
                }
            }
        }

        private void CreateHeaderRow(string header)
        {
            TableRow row = new TableRow();

            TableCell cell = new TableCell { Text = header };
            row.Cells.Add(cell);
            row.BackColor = Color.PapayaWhip;
            Rows.Add(row);
        }

        private void CreateDetailsRow(string text)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();
            cell.Style.Add("padding-left", "10px");
            if (string.IsNullOrEmpty(text))
            {
                // An empty string inside Values is also shown as the italic placeholder.
                text = NoDataText;
                cell.Font.Italic = true;
            }
            cell.Text = text;
            row.Cells.Add(cell);
            Rows.Add(row);
        }
    }
}
