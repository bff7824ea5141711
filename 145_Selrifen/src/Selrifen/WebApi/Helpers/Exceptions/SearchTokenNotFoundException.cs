/*
 * Signals a missing nextToken, with a fixed message.
 */
using System;

namespace Selrifen.WebApi.Helpers.Exceptions
{
    public class SearchTokenNotFoundException : Exception
    {
        public SearchTokenNotFoundException() : base("nextToken not found.")
        {
        }
    }
}
