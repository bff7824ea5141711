/*
 * Builds objects of type T for a given page and view, and keeps a string-to-string registry that
 * subclasses read through GetValue. Keys must be unique, because Dictionary.Add throws on a
 * repeated key.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace TormeVan.Factories
{
    public abstract class SelrifenBaseFactory<T, U> where T : class
    {
        public abstract T CreateInstance(Page page, View view);

        private void RegisterEntity(string strKey, string strValue)
        {
            _dict.Add(strKey, strValue);
        }

        public void RegisterEntityList(IEnumerable<KeyValuePair<string, string>> list)
        {
            foreach (var pair in list)
            {
                RegisterEntity(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when the key was never registered.
        /// </summary>
        protected string GetValue(string strKey)
        {
            var objKey = string.Empty;
            if (_dict.ContainsKey(strKey))
            {
                objKey = _dict[strKey];
            }

            return objKey;
        }

        private Dictionary<string, string> _dict = new Dictionary<string, string>();
    }
}
