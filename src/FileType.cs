/*
 * Two file formats, XML and PCAP; XML is zero, so it is the default.
 */
namespace SylaDor
{
    public enum FileType
    {
        XML,
        PCAP
    }
}
