/*
 * Describes a person stored as an XML Person element and bound to a WPF view through property
 * change events. Each name setter also announces FullName, because FullName is built from those
 * three fields and has no storage of its own. The brush in Color is not serialized directly;
 * XmlColorBrush carries it as a color string in the Color element. Equality and hashing use the
 * GUID alone, and the list of source files is not serialized.
 */
namespace SylaDor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml.Serialization;

    [Serializable()]
    [XmlRoot(ElementName = "Person", IsNullable = false)]
    public class Person : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string guid;
        [XmlElement("GUID")]
        public string GUID
        {
            get { return this.guid; }
            set { this.guid = value; OnPropertyChanged("GUID"); }
        }

        private string firstName;
        [XmlElement("FirstName")]
        public string FirstName
        {
            get { return this.firstName; }
            set { this.firstName = value; OnPropertyChanged("FirstName"); OnPropertyChanged("FullName"); }
        }

        private string nickName;
        [XmlElement("NickName")]
        public string NickName
        {
            get { return this.nickName; }
            set { this.nickName = value; OnPropertyChanged("NickName"); OnPropertyChanged("FullName"); }
        }

        private string lastName;
        [XmlElement("LastName")]
        public string LastName
        {
            get { return this.lastName; }
            set { this.lastName = value; OnPropertyChanged("LastName"); OnPropertyChanged("FullName"); }
        }
        /// <summary>
        /// Builds "Last, First" and appends " (Nick)" only when the nickname is not blank. For last
        /// X, first Y and nick Z it yields "X, Y (Z)"; with a blank nick it yields "X, Y", because
        /// the format then has no {2} slot.
        /// </summary>
        [XmlIgnore]
        public String FullName
        {
            get
            {
                return String.Format(
                    "{0}, {1}" + (String.IsNullOrWhiteSpace(this.nickName) ? "" : " ({2})"),
                    LastName,
                    FirstName,
                    NickName);
            }
        }

        private SolidColorBrush color;
        [XmlIgnore]
        public SolidColorBrush Color
        {
            get { return this.color; }
            set { this.color = value; OnPropertyChanged("Color"); }
        }

        /// <summary>
        /// Writes the brush's color in a string form that ColorConverter parses back. On reading,
        /// it builds a new brush through the Color setter, so a loaded value also raises the Color
        /// notification.
        /// </summary>
        [XmlElement("Color")]
        public string XmlColorBrush
        {
            get { return this.Color.Color.ToString(); }
            set { this.Color = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString(value)); }
        }

        private string notes;
        [XmlElement("Notes")]
        public string Notes
        {
            get { return this.notes; }
            set { this.notes = value; OnPropertyChanged("Notes"); }
        }

        [XmlIgnore]
        public List<LoadedFile> FilesOfOrigin { get; private set; }

        public Person()
        {
            FilesOfOrigin = new List<LoadedFile>();
        }

        public override string ToString()
        {
            return FullName;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            
            // Identity is the GUID alone, so two persons whose GUID is not set are equal.
            return obj is Person && string.Equals(((Person)obj).guid, this.guid);
        }

        /// <summary>
        /// Null GUIDs hash to 0, matching Equals, which treats all persons without a GUID as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return this.guid == null ? 0 : this.guid.GetHashCode();
        }

        protected void OnPropertyChanged(String name)
        {
            // The handler is copied first so that a subscriber removed between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
