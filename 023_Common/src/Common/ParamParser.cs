/*
 * Parses comma-separated name=value pairs into a case-sensitive lookup.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class ParamParser
    {
        private Dictionary<string, string> _parsedParams = null;

        public ParamParser(string parameters)
        {
            _parsedParams = new Dictionary<string, string>();
            string[] paramList = parameters.Split(',');
            foreach (string param in paramList)
            {
                // Splits at the first '=', so 'b=x=y' gives b='x=y'. Pieces without '=' are
                // dropped, nothing is trimmed, and a repeated name makes Add throw.
                int index = param.IndexOf("=");
                if (index != -1)
                {
                    _parsedParams.Add(param.Substring(0, index), param.Substring(index + 1));
                }
            }
        }

        public Boolean TryGetValue(string name, out string value)
        {
            return _parsedParams.TryGetValue(name, out value);
        }
    }
}
