/*
 * Carries one settable Name string per item, with no logic or validation.
 */
namespace MSSQLNative.DTO
{
    public class BackupClientDto
    {
        public string Name { get; set; }
    }
}
