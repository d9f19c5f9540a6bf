/*
 * Marks an event as Valid or Malformed; Valid, being zero, is the default.
 */
namespace SylaDor.Entities.Base
{
    public enum EventState
    {
        Valid,
        Malformed
    }
}
