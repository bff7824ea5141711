using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Globalization;

namespace Selrifen.ManagedAPI.Extensions
{
	public static class ObjectExtensions
	{
		public static TObject DisposeObject<TObject>(this TObject value) where TObject : class
		{
			if (value != null && typeof(IDisposable).IsAssignableFrom(typeof(TObject)))
			{
				try
				{
					((IDisposable)value).Dispose();
				}
				catch { }
			}
			return null;
		}

		/* Note: http://stackoverflow.com/questions/19276418/using-json-net-serializeobject-to-create-a-json-that-has-a-flat-structure-despit
		 */
		public static Dictionary<string, string> ToKeyValue(this object dataObject, bool allowDuplicateKeys = false)
		{
			if (dataObject == null) { return null; }
			var token = dataObject as JToken;
			if (token == null) { return ToKeyValue(JObject.FromObject(dataObject)); }
			if (token.HasValues)
			{
				Dictionary<string, string> contentData = new Dictionary<string, string>();
				foreach (var child in token.Children().ToList())
				{
					var childContent = child.ToKeyValue();
					if (childContent != null)
					{
						if (allowDuplicateKeys)
						{
							contentData =
								childContent.Concat(contentData).ToLookup(t => t.Key, t => t.Value)
											.ToDictionary(k => k.Key, v => v.First());
						}
						else
						{
							contentData = childContent.Concat(contentData).ToDictionary(k => k.Key, v => v.Value);
						}
					}
				}
				return contentData;
			}
			var jValue = token as JValue;
			if (jValue?.Value == null) { return null; }
			var value = jValue.Type == JTokenType.Date ?
#if NET35
								((DateTime)jValue).ToString("o", CultureInfo.InvariantCulture) :
#else
								jValue.ToString("o", CultureInfo.InvariantCulture) :
#endif
								jValue.ToString(CultureInfo.InvariantCulture);

			return new Dictionary<string, string> { { token.Path, value } };
		}

		public static void RetrieveSerializationFlags(this StreamingContext context, out object[] flags, out bool includeKeys)
		{
			flags = null;
			includeKeys = false;
			var args = context.Context as Tuple<object[], bool>;
			if (args?.Item1 != null)
			{
				flags = args.Item1;
				includeKeys = args.Item2;
			}
			else
			{
				var flg = context.Context as object[];
				if (flg != null)
				{
					flags = flg;
				}
				else
				{
					bool keys = false;
					if ((context.Context != null) && (bool.TryParse(context.Context.ToString(), out keys)))
					{
						includeKeys = keys;
					}
				}
			}
		}
	}
}
