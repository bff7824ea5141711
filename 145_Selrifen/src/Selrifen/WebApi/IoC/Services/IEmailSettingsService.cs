/*
 * Declares how email settings are read as a response object, with the email password as the only
 * value it changes.
 */
using Selrifen.WebApi.Dto;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Services
{
    public interface IEmailSettingsService
    {
        Task<EmailSettingsResponse> GetEmailSettings();
        Task                        UpdateEmailPassword(string password);
    }
}
