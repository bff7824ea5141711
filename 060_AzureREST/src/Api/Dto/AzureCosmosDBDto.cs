/*
 * Azure Cosmos DB resource carrying only the shared base resource fields.
 */
namespace AzureREST.Api.Dto;

public class AzureCosmosDBDto : BaseAzureResourceDto
{
}
