/*
 * Names email part dispositions; Attachment, first and zero, is the default value.
 */
namespace SylaDor.Entities.Email
{
    public enum Disposition
    {
        Attachment,
        Inline,
    }
}
