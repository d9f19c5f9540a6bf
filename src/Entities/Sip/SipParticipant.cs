using SylaDor.Entities;
namespace SylaDor.Entities.Sip
{

    /// <summary>
    /// Plain data holder with no validation; every property stays null until set, and
    /// StreamFilePath is read according to StreamType.
    /// </summary>
    public class SipParticipant
    {
        /// <summary>
        /// Person 
        /// </summary>
        public Person Participant { get; set; }
        /// <summary>
        /// PersonGUID from videoIndexer, to be used in xml and autolabeling
        /// </summary>
        public string PersonGUID { get; set; }
        /// <summary>
        /// Type of Stream eg. video
        /// </summary>
        public string StreamType { get; set; }
        /// <summary>
        /// file path for the filetype set in StreamType eg. video path if StreamType==video
        /// </summary>
        public string StreamFilePath { get; set; }
    }
}
