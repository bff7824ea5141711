/*
 * Deserializes JSON text into a class type; when the text is itself a quoted JSON string, it first
 * unwraps that string, then parses the inner JSON.
 */
using System;
using System.Runtime.ExceptionServices;
using Selrifen.ManagedAPI;
using System.Web.Script.Serialization;

namespace Cohesity
{
  internal class ParserJson
  {
    private JavaScriptSerializer _serializer;

    public ParserJson()
    {
      _serializer = new JavaScriptSerializer();
      // Raises the default length limit so large payloads can be parsed.
      _serializer.MaxJsonLength = Int32.MaxValue;
    }
    public T Parse<T>(string json) where T : class, new()
    {
      string json2 = json;
      // Example: a quoted, escaped object text becomes the plain object text, which then maps to
      // T.
      if (json2.StartsWith("\""))
      {
        json2 = _serializer.Deserialize<string>(json2);
      }
      return _serializer.Deserialize<T>(json2);
    }
  }
}
