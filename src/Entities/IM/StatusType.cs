/*
 * Lists contact presence states plus LogOn and LogOff; Online is the zero default.
 */
namespace SylaDor.Entities.IM
{
    public enum StatusType
    {
        Online,
        Offline,
        Away,
        Busy,
        NotAvailable,
        LogOn,
        LogOff,
        FreeForChat,
        Unknown
    }
}
