/*
 * Declares how zones are listed for a correlation id and how zone criteria are built in the keyed
 * type that report queries take.
 */
using AppServerReference;
using Selrifen.WebApi.Dto;
using System;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Services
{
    public interface IZonesService
    {
        Task<ZonesResponse[]> GetZones(Guid correlationId);
        /// <summary>
        /// zoneCorrelationId is nullable here, unlike the correlationId that GetZones requires.
        /// </summary>
        Task<ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e> BuildZonesCriteria(Guid? zoneCorrelationId, string zoneId);
    }
}
