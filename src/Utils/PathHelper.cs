using System.IO;

namespace SylaDor.Utils
{
    /// <summary>
    /// Helpers for file system paths.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// Gives the folder count levels above path, so UpDirectories(1, file) is the file's folder.
        /// </summary>
        public static string UpDirectories(int count, string path)
        {
            for (int i = 0; i < count; i++)
            {
                path = Path.GetDirectoryName(path);
            }
            return path;
        }
    }
}
