/*
 * Copies an SshCommand's Result and Error text into a plain object; nothing else from the command
 * is kept.
 */
using Renci.SshNet;

namespace Selrifen.DataCollection.Connectors.Dtos;

public class SshCommandResponseDto
{
    public string? Result { get; set; }
    public string? Error { get; set; }

    public static SshCommandResponseDto MapFromSshCommand(SshCommand cmd)
    {
        return new SshCommandResponseDto()
        {
            Result = cmd.Result,
            Error = cmd.Error
        };
    }
}
