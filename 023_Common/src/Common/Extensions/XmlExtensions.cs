/*
 * XML helpers that round-trip an object through XmlSerializer as a string, walk one element of an
 * XmlReader with callbacks, and build XmlDocument trees from flat name/value argument lists.
 * AddElement and AddRoot pass their pairs to AddAttributes, and AddCriteria builds on AddElement
 * to append typed Criteria children.
 */
namespace Common.Extensions
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using System.Xml.Linq;
	using System.Xml.Serialization;

	public static class XmlExtensions
	{
		const string const_CriteriaElementName = "Criteria";

		public static string XmlSerialize<TObject>(this TObject self)
		{
			string xml = null;
			XmlSerializer serializer = new XmlSerializer(typeof(TObject));
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, self);
				xml = writer.ToString();
			}
			return xml;
		}

		/// <summary>
		/// The result is null when the deserialized object is not a TObject, and malformed XML
		/// throws from Deserialize.
		/// </summary>
		public static TObject XmlDeserialize<TObject>(this string xml) where TObject : class, new()
		{
			TObject result = default(TObject);

			XmlSerializer serializer = new XmlSerializer(typeof(TObject));
			using (StringReader reader = new StringReader(xml))
			{
				result = serializer.Deserialize(reader) as TObject;
			}
			return result;
		}



		/// <summary>
		/// Expects the reader on a start element and leaves it on the node after that element's
		/// end.
		/// </summary>
		public static void ReadElement(this XmlReader reader, string localName
										, Action<string, string> attrFunc
										, Action<string> textFunc = null
										, Action<XmlReader> otherFunc = null)
		{
			// This is read before moving through the attributes, because IsEmptyElement describes
			// the element only while the reader sits on the element itself.
			var hasContent = !reader.IsEmptyElement;

			// (1)	Check current element
			if (reader.NodeType != XmlNodeType.Element)
			{
				throw new ArgumentException($"Expecting element of node type \"Element\" but found \"{reader.NodeType.ToString()}\".");
			}
			// Name includes any namespace prefix, so a prefixed element must be given with its
			// prefix. A mismatch throws a plain Exception.
			if (reader.Name != localName)
			{
				throw new Exception($"Expecting element name \"{localName}\" but found \"{reader.Name}\".");
			}
			// (2)	Reader attribute
			while (reader.MoveToNextAttribute())
			{
				if ((reader.NodeType == XmlNodeType.Attribute) && (attrFunc != null))
				{
					attrFunc(reader.Name, reader.Value);
				}
			}

			// (3)	Read content
			while (hasContent && reader.Read())
			{
				// Text nodes go to textFunc, and the first EndElement ends the loop. So otherFunc
				// must consume a nested element through its own end tag, or that child's end tag
				// ends this element's loop early.
				switch (reader.NodeType)
				{
					case XmlNodeType.Text:
						if (textFunc != null)
						{
							textFunc(reader.Value);
						}
						break;
					// The end tag stops the loop. The Read after the loop then moves past that
					// tag, or past the whole element when it was empty.
					case XmlNodeType.EndElement:
						hasContent = false;
						break;

					default:
						if (otherFunc != null)
						{
							otherFunc(reader);
						}
						break;
				}
			}

			// (4)	Move next
			reader.Read();
		}

		public static XmlAttribute AddAttribute(this XmlElement xelement, string attributeName, string attributeValue)
		{
			// OwnerDocument creates the attribute, so the element must belong to an XmlDocument.
			var xattr = xelement.OwnerDocument.CreateAttribute(attributeName);
			xattr.Value = attributeValue;
			xelement.Attributes.Append(xattr);
			return xattr;
		}

		public static XmlElement AddAttributes(this XmlElement xelement, IEnumerable<string> attributeValuePairs)
		{
			var result = xelement;
			string key = null;
			foreach (var item in attributeValuePairs)
			{
				// Items alternate name then value. A null or blank item in the name slot is
				// skipped, and a trailing name without a value is dropped; for example, "a", "1",
				// "b" adds only a="1".
				if (string.IsNullOrWhiteSpace(key))
				{
					key = item;
				}
				else
				{
					AddAttribute(result, key, item);
					key = null;
				}
			}
			return result;
		}

		public static XmlElement AddAttributes(this XmlElement xelement, params string[] attributeValuePairs)
		{
			return AddAttributes(xelement, (IEnumerable<string>)attributeValuePairs);
		}

		public static XmlElement AddElement(this XmlElement xelement, string elementName, params string[] attributeValuePairs)
		{
			var xchild = xelement.OwnerDocument.CreateElement(elementName);
			AddAttributes(xchild, attributeValuePairs);
			xelement.AppendChild(xchild);
			return xchild;
		}

		public static XmlElement AddRoot(this XmlDocument xdoc, string elementName, params string[] attributeValuePairs)
		{
			var xroot = xdoc.CreateElement(elementName);
			AddAttributes(xroot, attributeValuePairs);
			xdoc.AppendChild(xroot);
			return xroot;
		}

		public static void AddCriteria(this XmlElement xcriteriaSet, string name, string value, bool isNegated = false, string qualifier = null)
		{
			// Yields a Criteria element with Type "String", Name and Value, and adds
			// isNegated="true" and Qualifier only when they are requested.
			var xcriteria = xcriteriaSet.AddElement(const_CriteriaElementName
								, "Type", "String"
								, "Name", name
								, "Value", value
								);
			if (isNegated)
			{
				xcriteria.AddAttribute("isNegated", "true");
			}
			if (qualifier != null)
			{
				xcriteria.AddAttribute("Qualifier", qualifier);
			}
		}

		public static void AddCriteria(this XmlElement xcriteriaSet, string name, int value, bool isNegated = false, string qualifier = null)
		{
			var xcriteria = xcriteriaSet.AddElement(const_CriteriaElementName
								, "Type", "Int32"
								, "Name", name
								, "Value", value.ToString()
								);
			if (isNegated)
			{
				xcriteria.AddAttribute("isNegated", "true");
			}
			if (qualifier != null)
			{
				xcriteria.AddAttribute("Qualifier", qualifier);
			}
		}

		public static void AddCriteria(this XmlElement xcriteriaSet, string name, bool value, bool isNegated = false, string qualifier = null)
		{
			// bool.ToString gives "True" or "False", which is lowered here to "true" or "false".
			var xcriteria = xcriteriaSet.AddElement(const_CriteriaElementName
								, "Type", "Boolean"
								, "Name", name
								, "Value", value.ToString().ToLower()
								);
			if (isNegated)
			{
				xcriteria.AddAttribute("isNegated", "true");
			}
			if (qualifier != null)
			{
				xcriteria.AddAttribute("Qualifier", qualifier);
			}
		}

		public static void AddCriteria(this XmlElement xcriteriaSet, string name, DateTime value, bool isNegated = false, string qualifier = null)
		{
			// Formats to the millisecond with no time zone offset.
			var xcriteria = xcriteriaSet.AddElement(const_CriteriaElementName
								, "Type", "DateTime"
								, "Name", name
								, "Value", value.ToString(@"yyyy-MM-ddTHH:mm:ss.fff")
								);

			if (isNegated)
			{
				xcriteria.AddAttribute("isNegated", "true");
			}
			if (qualifier != null)
			{
				xcriteria.AddAttribute("Qualifier", qualifier);
			}
		}
	}
}
