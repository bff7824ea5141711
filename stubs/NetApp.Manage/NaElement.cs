// Stand-in for NetApp.Manage.NaElement of the ONTAP Manageability SDK: a ZAPI element (name, text content,
// child elements) that prints as its XML.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NetApp.Manage
{
    public class NaElement
    {
        private readonly List<NaElement> _children = new List<NaElement>();

        public string Name { get; }
        public string Content { get; }

        public NaElement(string name)
        {
            Name = name;
        }

        public NaElement(string name, string content)
        {
            Name = name;
            Content = content;
        }

        public void AddChildElement(NaElement child) => _children.Add(child);

        /// <summary>The text of the first child of that name; null when there is none.</summary>
        public string GetChildContent(string name) => _children.FirstOrDefault(c => c.Name == name)?.Content;

        /// <summary>The first child of that name read as an integer; the default when it is missing or not a number.</summary>
        public int GetChildIntValue(string name, int defaultValue) =>
            int.TryParse(GetChildContent(name), out int value) ? value : defaultValue;

        internal XElement ToXElement() =>
            _children.Count == 0 ? new XElement(Name, Content ?? "") : new XElement(Name, _children.Select(c => c.ToXElement()));

        internal static NaElement FromXElement(XElement element)
        {
            var result = element.HasElements ? new NaElement(element.Name.LocalName) : new NaElement(element.Name.LocalName, element.Value);
            foreach (var child in element.Elements())
                result.AddChildElement(FromXElement(child));
            return result;
        }

        public override string ToString() => ToXElement().ToString();
    }
}
