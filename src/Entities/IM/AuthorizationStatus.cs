namespace SylaDor.Entities.IM
{
    /// <summary>
    /// Default is Permit, so an unset status reads as permitted.
    /// </summary>
    public enum AuthorizationStatus
    {
        Permit,
        Deny,
        Unknown //Used when the actual value doesnt match Permit or Deny. e.g. "Success", "Failed"
    }
}
