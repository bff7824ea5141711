/*
 * Declares how a token string is produced from a client's token request.
 */
using Selrifen.WebApi.Dto;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Services
{
    public interface ITokenService
    {
        Task<string> GenerateToken(TokenRequest client);
    }
}
