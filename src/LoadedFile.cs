/*
 * Wraps a file path and derives its name, folder, type and icon from that one string; equality
 * rests on the path alone.
 */
using System;
using System.IO;

namespace SylaDor
{
    public class LoadedFile
    {
        public string FullPath { get; set; }
        public string FileName { get { return Path.GetFileNameWithoutExtension(FullPath); } }
        public string FileNameWithExtension {  get { return Path.GetFileName(FullPath); } }
        public FileType Type
        {
            get
            {
                var extension = Path.GetExtension(FullPath);
                // The comparison is ordinal and case-sensitive, so only a lowercase '.xml'
                // extension counts as XML; 'CAPTURE.XML', other extensions or none are treated as
                // PCAP.
                if (string.Equals(extension, ".xml"))
                    return FileType.XML;

                return FileType.PCAP;
            }
        }
        public string TypeIcon { get { return Type == FileType.XML ? "../Images/xml_file.png" : "../Images/pcap_file.png"; } }
        public string Directory { get { return Path.GetDirectoryName(FullPath); } }

        public override bool Equals(object obj)
        {
            LoadedFile other = obj as LoadedFile;
            if (other == null)
            {
                return false;
            }
            else
            {
                // Equality and the hash both use FullPath alone, which keeps them consistent for
                // sets and dictionaries; paths that differ only in case count as different files.
                return other.FullPath.Equals(this.FullPath);
            }
        }

        public override int GetHashCode()
        {
            return this.FullPath.GetHashCode();
        }
    }
}
