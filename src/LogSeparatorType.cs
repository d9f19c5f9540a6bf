/*
 * Three log separator kinds, User, Protocol and File; User is the zero default.
 */
namespace SylaDor
{
    public enum LogSeparatorType
    {
        User,
        Protocol,
        File
    }
}
