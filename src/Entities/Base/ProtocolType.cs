using System;

namespace SylaDor.Entities.Base
{
    /// <summary>
    /// The default value is HTTP, not Unknown, so unset fields read as HTTP.
    /// </summary>
    public enum ProtocolType
    {
        HTTP,
        SIP,
        EmailImap,
        EmailSmtp,
        EmailPop3,
        YMSG,
        XMPP,
        MSN,
        ICQ,
        Unknown //Used when the Protocol Type does not match any of the above
    }
}
