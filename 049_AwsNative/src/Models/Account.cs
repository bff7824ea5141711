/*
 * Holds an account's display name and identifier as plain strings.
 */
namespace AwsNative.Models;
public class Account
{
    public string Name { get; set; }
    public string Id { get; set; }
}
