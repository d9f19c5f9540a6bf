/*
 * Lists top-level MIME media types plus Unknown; Application, being zero, is the default.
 */
namespace SylaDor.Entities.Base
{
    public enum MimeType
    {
        Application,
        Audio,
        Image,
        Message,
        Multipart,
        Text,
        Video,
        Unknown
    }
}
