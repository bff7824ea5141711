/*
 * Assembles the email settings from separate configuration parameters read concurrently, and
 * stores the email password as a parameter of its own.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;

namespace Selrifen.WebApi.Bll;

public class EmailSettingsService(IConfigParamRepository configParamRepository)
    : IEmailSettingsService
{
    private readonly IConfigParamRepository _configParamRepository = configParamRepository;

    public async Task<EmailSettingsResponse> GetEmailSettings()
    {
        // Task.WhenAll returns results in argument order, so each index used below depends on this
        // list's order.
        string[] configParams = await Task.WhenAll(
            _configParamRepository.GetConfigParam("EmailServer", false),
            _configParamRepository.GetConfigParam("EmailPort", false),
            _configParamRepository.GetConfigParam("EmailSendAnon", false),
            _configParamRepository.GetConfigParam("EmailAccountName", false),
            _configParamRepository.GetConfigParam("EmailFromEmail", false),
            _configParamRepository.GetConfigParam("EmailFromName", false),
            _configParamRepository.GetConfigParam("RequireSSL", false),
            _configParamRepository.GetConfigParam("StartTLS", false),
            _configParamRepository.GetConfigParam("LinkToSavedReport", false),
            _configParamRepository.GetConfigParam("EmailReportURL", false),
            _configParamRepository.GetConfigParam("TestEmailRecipient", false)
        );

        // A value that fails to parse leaves the flag false rather than throwing.
        bool.TryParse(configParams[2], out bool sendAnon);
        bool.TryParse(configParams[6], out bool requireSsl);
        bool.TryParse(configParams[7], out bool useStartTls);
        bool.TryParse(configParams[8], out bool useReportUrl);

        // The password is always returned empty. Port uses int.Parse, so a missing or non-numeric
        // EmailPort makes this call throw.
        return new EmailSettingsResponse
        {
            Server = configParams[0],
            Port = int.Parse(configParams[1]),
            SendAnon = sendAnon,
            AccountName = configParams[3],
            Password = string.Empty,
            SenderEmail = configParams[4],
            SenderName = configParams[5],
            RequireSSL = requireSsl,
            UseStartTLS = useStartTls,
            UseReportUrl = useReportUrl,
            ReportUrl = configParams[9],
            TestEmailRecipient = configParams[10]
        };
    }

    /// <summary>
    /// The password is written under a separate parameter name and is never read back by
    /// GetEmailSettings.
    /// </summary>
    public async Task UpdateEmailPassword(string password)
        => await _configParamRepository.UpdateConfigParam("EmailPassword", password, true);
}
