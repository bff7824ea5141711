/*
 * Three internal enums with explicit numbers, usable only inside this assembly; the fixed values
 * keep casts to and from integers stable.
 */
namespace Selrifen.ManagedAPI
{
    internal enum ResourceDisplaytype
    {
        Generic = 0x00000000,
        Domain = 0x00000001,
        Server = 0x00000002,
        Share = 0x00000003,
        File = 0x00000004,
        Group = 0x00000005,
        Network = 0x00000006,
        Root = 0x00000007,
        Shareadmin = 0x00000008,
        Directory = 0x00000009,
        Tree = 0x0000000a,
        Ndscontainer = 0x0000000b
    }

    internal enum ResourceScope
    {
        Connected = 0x00000001,
        GlobalNetwork = 0x00000002,
        Remembered = 0x00000003,
        Recent = 0x00000004,
        Context = 0x00000005
    }

    internal enum ResourceType
    {
        Any = 0x00000000,
        Disk = 0x00000001,
        Print = 0x00000002,
        /// <summary>
        /// Reserved jumps to 8; the values 3 through 7 have no member here.
        /// </summary>
        Reserved = 0x00000008
    }
}
