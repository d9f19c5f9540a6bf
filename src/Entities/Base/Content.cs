using System;

namespace SylaDor.Entities.Base
{
    /// <summary>
    /// Contains the data of an http responses
    /// </summary>
    public class Content
    {
        /// <summary>
        /// MimeType of contents
        /// </summary>
        public MimeType Type { get; set; }

        /// <summary>
        /// Length
        /// </summary>
        public uint Length { get; set; }

        /// <summary>
        /// Path in the archiv
        /// </summary>
        public string Path { get; set; }
    }
}
