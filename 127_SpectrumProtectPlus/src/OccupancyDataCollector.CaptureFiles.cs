/*
 * Gives the class two shared capture file names, set by the static constructor before the class is
 * first used.
 */
using Selrifen.ManagedAPI;
using DbLinq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace SpectrumProtectPlus
{
    internal partial class OccupancyDataCollector
    {
        public static string poolFileName;

        public static string detailFileName;

        /// <summary>
        /// The fields are public and not readonly, so other code can replace these names after this
        /// runs.
        /// </summary>
        static OccupancyDataCollector()
        {
            OccupancyDataCollector.poolFileName = "pool.txt";
            OccupancyDataCollector.detailFileName = "detail.txt";
        }
    }
}
