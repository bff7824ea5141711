using System.Collections.Concurrent;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Factories
{
    /// <summary>
    /// Turns virtual machine summaries into event items to persist; the documented exception is
    /// ArgumentException, so callers should expect it on bad input.
    /// </summary>
    internal interface IVmEventItemFactory
    {
        /// <summary>
        /// Returns the model ready to persist in database
        /// </summary>
        /// <param name="machines">Machines</param>
        /// <returns>VM Event Item</returns>
        /// <exception cref="System.ArgumentException"></exception>
        ConcurrentBag<VmEventItem> GetVmEvents(ConcurrentDictionary<string, VirtualMachineSummary> machines);
    }
}
