/*
 * Holds tenant DTOs keyed by string, as filled by the API mapper's GetTenants.
 */
using System.Collections.Generic;
using AcronisCyberCloud.Api.Dto;

namespace AcronisCyberCloud.Mappers.Dto
{
    public class AcronisTenantCollectionDto
    {
        public IDictionary<string, AcronisTenantDto> TenantMap { get; set; }
    }
}
