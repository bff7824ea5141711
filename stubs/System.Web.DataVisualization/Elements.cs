// Stand-in for System.Web.DataVisualization: the chart's element classes (areas, axes, series,
// points, legends, titles) with the members the callers set; Chart draws from them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Web.UI.DataVisualization.Charting
{
    /// <summary>Properties shared by a series and its points; the indexer holds custom properties.</summary>
    public class DataPointCustomProperties
    {
        private readonly Dictionary<string, string> custom = new Dictionary<string, string>();

        public string this[string name]
        {
            get { return custom.TryGetValue(name, out var v) ? v : null; }
            set { custom[name] = value; }
        }

        public Color Color { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        public string MapAreaAttributes { get; set; } = "";
        public string ToolTip { get; set; } = "";
        public string LegendText { get; set; } = "";
        public bool IsValueShownAsLabel { get; set; }
        public Color LabelBackColor { get; set; } = Color.Empty;
        public string LabelFormat { get; set; } = "";
        public Font Font { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public Color MarkerColor { get; set; } = Color.Empty;
        public string AxisLabel { get; set; } = "";
    }

    public class DataPoint : DataPointCustomProperties
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        public bool IsEmpty { get; set; }

        /// <summary>The X value as given, kept for labels.</summary>
        internal object XObject { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>
        /// A DateTime X is stored as an OLE date and a number as itself; any other X (text) gets the
        /// point's position, 1-based, and becomes the axis label. A null or DBNull Y makes the point empty.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            var point = new DataPoint { XObject = xValue };
            if (xValue is DateTime dt)
                point.XValue = dt.ToOADate();
            else if (xValue != null && !(xValue is DBNull) && !(xValue is string) && xValue is IConvertible)
                point.XValue = Convert.ToDouble(xValue);
            else
            {
                point.XValue = Count + 1;
                point.AxisLabel = xValue == null || xValue is DBNull ? "" : xValue.ToString();
            }

            var ys = (yValue == null || yValue.Length == 0) ? new object[] { null } : yValue;
            point.YValues = new double[ys.Length];
            for (int i = 0; i < ys.Length; i++)
            {
                if (ys[i] == null || ys[i] is DBNull) point.IsEmpty = true;
                else point.YValues[i] = Convert.ToDouble(ys[i]);
            }
            Add(point);
            return Count - 1;
        }

        public int AddXY(double xValue, double yValue)
        {
            return AddXY((object)xValue, (object)yValue);
        }
    }

    public class Series : DataPointCustomProperties
    {
        public Series() { }
        public Series(string name) { Name = name; }

        public string Name { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public string ChartArea { get; set; } = "";
        public DataPointCollection Points { get; } = new DataPointCollection();
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public string XValueMember { get; set; } = "";
        public string YValueMembers { get; set; } = "";
    }

    /// <summary>Items added without a name are named "{prefix}{n}", as the real collections do.</summary>
    public class NamedCollection<T> : Collection<T>
    {
        private readonly string prefix;
        private readonly Func<T, string> getName;
        private readonly Action<T, string> setName;

        internal NamedCollection(string prefix, Func<T, string> getName, Action<T, string> setName)
        {
            this.prefix = prefix;
            this.getName = getName;
            this.setName = setName;
        }

        public T this[string name]
        {
            get
            {
                var item = FindByName(name);
                if (item == null) throw new ArgumentException("No element named '" + name + "'.", nameof(name));
                return item;
            }
        }

        public T FindByName(string name)
        {
            return this.FirstOrDefault(x => getName(x) == name);
        }

        protected override void InsertItem(int index, T item)
        {
            if (string.IsNullOrEmpty(getName(item)))
            {
                int n = Count + 1;
                while (FindByName(prefix + n) != null) n++;
                setName(item, prefix + n);
            }
            base.InsertItem(index, item);
        }
    }

    public class SeriesCollection : NamedCollection<Series>
    {
        internal SeriesCollection() : base("Series", s => s.Name, (s, n) => s.Name = n) { }
    }

    public class ChartAreaCollection : NamedCollection<ChartArea>
    {
        internal ChartAreaCollection() : base("ChartArea", a => a.Name, (a, n) => a.Name = n) { }
    }

    public class LegendCollection : Collection<Legend> { }

    public class TitleCollection : Collection<Title> { }

    /// <summary>Position in percent of the chart; Auto until one of its values is set.</summary>
    public class ElementPosition
    {
        private float x, y, width, height;
        public bool Auto { get; set; } = true;
        public float X { get { return x; } set { x = value; Auto = false; } }
        public float Y { get { return y; } set { y = value; Auto = false; } }
        public float Width { get { return width; } set { width = value; Auto = false; } }
        public float Height { get { return height; } set { height = value; Auto = false; } }
    }

    public class LabelStyle
    {
        public int Angle { get; set; }
        public string Format { get; set; } = "";
        public Font Font { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class Axis
    {
        /// <summary>0 means automatic, as in the real library; Maximum and Minimum are NaN until set.</summary>
        public double Interval { get; set; }
        public double Maximum { get; set; } = double.NaN;
        public double Minimum { get; set; } = double.NaN;
        public DateTimeIntervalType IntervalType { get; set; }
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; }
        public int LabelAutoFitMinFontSize { get; set; } = 6;
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Inclination { get; set; } = 30;
        public int Rotation { get; set; } = 30;
        public int Perspective { get; set; }
        public LightStyle LightStyle { get; set; } = LightStyle.Simplistic;
        public int PointDepth { get; set; } = 100;
        public bool IsRightAngleAxes { get; set; } = true;
        public int WallWidth { get; set; } = 7;
        public bool IsClustered { get; set; }
    }

    public class ChartArea
    {
        public ChartArea() { }
        public ChartArea(string name) { Name = name; }

        public string Name { get; set; } = "";
        public ElementPosition Position { get; } = new ElementPosition();
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public string AlignWithChartArea { get; set; } = "NotSet";
    }

    public class Legend
    {
        public bool Enabled { get; set; } = true;
        public Docking Docking { get; set; } = Docking.Right;
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public int TextWrapThreshold { get; set; } = 25;
        public bool IsTextAutoFit { get; set; } = true;
        public float MaximumAutoSize { get; set; } = 50;
        public Font Font { get; set; }
    }

    public class Title
    {
        public Title() { }
        public Title(string text) { Text = text; }

        public string Text { get; set; } = "";
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
    }
}
