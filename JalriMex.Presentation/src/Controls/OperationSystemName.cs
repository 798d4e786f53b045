/*
 * Names Windows releases up to Vista; Unknow comes first, so it is the default value.
 */
namespace JalriMex.Presentation.Controls
{
    public enum OperationSystemName
    {
        Unknow,
        Windows95,
        Windows98,
        WindowsMe,
        WindwsNT351,
        WindowsNT4,
        Windows2000,
        WindowsXP,
        WindowsServer2003,
        Vista
    }
}
