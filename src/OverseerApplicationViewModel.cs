namespace SylaDor
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Media;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using SylaDor.Entities.Base;
    using SylaDor.Entities.Email;
    using SylaDor.Entities.Http;
    using SylaDor.Entities.IM;

    /// <summary>
    /// The main window's data: the persons, the loaded exports and their events, filtered by the
    /// timeline's selection into one list per tab.
    /// </summary>
    public class OverseerApplicationViewModel : INotifyPropertyChanged
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// Every loaded event, sorted by TimeBegin.
        /// </summary>
        public List<Event> NotFilteredEvents { get; private set; }

        /// <summary>
        /// The events inside the timeline's selection.
        /// </summary>
        public ObservableCollection<Event> Events { get; private set; }

        public ObservableCollection<EventHttp> HttpEvents { get; private set; }
        public ObservableCollection<EventIM> IMEvents { get; private set; }
        public ObservableCollection<EventEmail> EmailEvents { get; private set; }

        /// <summary>
        /// The image responses of the HTTP events inside the selection.
        /// </summary>
        public ObservableCollection<HttpResponse> Media { get; private set; }

        public ObservableCollection<LoadedFile> LoadedFiles { get; private set; }
        public ObservableCollection<Person> Persons { get; private set; }

        private Person selectedPerson;
        public Person SelectedPerson
        {
            get { return this.selectedPerson; }
            set { this.selectedPerson = value; OnPropertyChanged("SelectedPerson"); }
        }

        private Log log;
        /// <summary>
        /// The log of the last files read.
        /// </summary>
        public Log Log
        {
            get { return this.log; }
            private set { this.log = value; OnPropertyChanged("Log"); }
        }

        /// <summary>
        /// One entry per protocol with its number of loaded events, computed on every read.
        /// </summary>
        public List<ChartEntry> ChartEntries
        {
            get
            {
                return Enum.GetValues(typeof(ProtocolType)).Cast<ProtocolType>()
                    .Select(p => new ChartEntry(p, this.NotFilteredEvents.Count(e => e.ProtocolType == p)))
                    .ToList();
            }
        }

        public Timeline Timeline { get; private set; }

        private ICollectionView activeView;
        /// <summary>
        /// The list that the timeline's player steps through: the one of the selected tab, or null.
        /// </summary>
        public ICollectionView ActiveView
        {
            get { return this.activeView; }
            set { this.activeView = value; OnPropertyChanged("ActiveView"); OnPropertyChanged("HasActiveView"); }
        }

        public bool HasActiveView
        {
            get { return this.ActiveView != null; }
        }

        public OverseerApplicationViewModel()
        {
            this.NotFilteredEvents = new List<Event>();
            this.Events = new ObservableCollection<Event>();
            this.HttpEvents = new ObservableCollection<EventHttp>();
            this.IMEvents = new ObservableCollection<EventIM>();
            this.EmailEvents = new ObservableCollection<EventEmail>();
            this.Media = new ObservableCollection<HttpResponse>();
            this.LoadedFiles = new ObservableCollection<LoadedFile>();
            this.Persons = new ObservableCollection<Person>();
            this.Log = new Log();
            this.Timeline = new Timeline(this);
            // Loaded files need a person to belong to.
            this.NewPerson();
        }

        /// <summary>
        /// Refills Events from the timeline's selection, and the lists of the tabs from Events.
        /// </summary>
        public void RefreshViewsAfterFiltering()
        {
            Refill(this.Events, this.NotFilteredEvents.Where(e => e.TimeEnd >= this.Timeline.SelectionStart && e.TimeBegin <= this.Timeline.SelectionEnd));
            Refill(this.HttpEvents, this.Events.OfType<EventHttp>());
            Refill(this.IMEvents, this.Events.OfType<EventIM>());
            Refill(this.EmailEvents, this.Events.OfType<EventEmail>());
            Refill(this.Media, this.HttpEvents.SelectMany(e => e.RequestResponsePairs)
                .Where(p => p.Response != null && p.Response.MimeType.StartsWith("image/"))
                .Select(p => p.Response));
        }

        private static void Refill<T>(ObservableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Reads the files that are not loaded yet on a background worker into a new log, and
        /// gives their events to the selected person.
        /// </summary>
        public void LoadFiles(IEnumerable<string> paths)
        {
            var files = paths.Select(p => new LoadedFile() { FullPath = p }).Distinct().Where(f => !this.LoadedFiles.Contains(f)).ToList();
            var person = this.SelectedPerson;
            var events = new List<Event>();
            var newLog = new Log();
            newLog.AddSeparator(LogSeparatorType.User);

            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
            {
                foreach (var file in files)
                {
                    ReadFile(events, worker, person.GUID, file, newLog);
                }
            };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    newLog.AddMessage(e.Error.Message, LogLineInfo.Empty, LogMessagePriority.Error);
                }

                foreach (var file in files)
                {
                    this.LoadedFiles.Add(file);
                    person.FilesOfOrigin.Add(file);
                }
                this.NotFilteredEvents.AddRange(events);
                this.NotFilteredEvents.Sort((a, b) => a.TimeBegin.CompareTo(b.TimeBegin));
                this.Log = newLog;
                OnPropertyChanged("ChartEntries");

                if (this.NotFilteredEvents.Count > 0)
                {
                    this.Timeline.DataLoaded();
                    this.Timeline.VisiblePeriodStart = this.Timeline.PeriodStart;
                    this.Timeline.VisiblePeriodEnd = this.Timeline.PeriodEnd;
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Reads one export file into result, logging what it finds, and marks every new event as
        /// coming from file. Only XML exports are read.
        /// </summary>
        public static void ReadFile(List<Event> result, BackgroundWorker worker, string personGuid, LoadedFile file, Log log)
        {
            log.AddSeparator(LogSeparatorType.File);
            log.AddMessage(string.Format("Reading file '{0}'.", file.FullPath), LogLineInfo.Empty);

            if (file.Type != FileType.XML)
            {
                log.AddMessage("Only XML exports can be read. Skipping the file.", LogLineInfo.Empty, LogMessagePriority.Warning);
                return;
            }

            XDocument document;
            try
            {
                document = XDocument.Load(file.FullPath, LoadOptions.SetLineInfo);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
            {
                log.AddMessage(string.Format("Couldn't read the file: {0}", e.Message), LogLineInfo.Empty, LogMessagePriority.Error);
                return;
            }

            int firstNewEvent = result.Count;
            foreach (var protocol in document.Root.Elements("protocol"))
            {
                log.AddSeparator(LogSeparatorType.Protocol);

                ProtocolType type;
                if (protocol.Attribute("type") == null || !Enum.TryParse(protocol.Attribute("type").Value, out type))
                {
                    log.AddMessage("Tag 'protocol' doesn't name a known type. Skipping the protocol.", LogLineInfo.FromXElement(protocol), LogMessagePriority.Warning);
                    continue;
                }

                switch (type)
                {
                    case ProtocolType.HTTP:
                        ProtocolHttp.Process(result, worker, personGuid, protocol, log);
                        break;
                    case ProtocolType.YMSG:
                    case ProtocolType.XMPP:
                    case ProtocolType.MSN:
                    case ProtocolType.ICQ:
                        ProtocolIM.Process(result, worker, personGuid, protocol, log);
                        break;
                    case ProtocolType.EmailImap:
                    case ProtocolType.EmailSmtp:
                    case ProtocolType.EmailPop3:
                        ProtocolEmail.Process(result, worker, personGuid, protocol, log);
                        break;
                    default:
                        log.AddMessage(string.Format("Protocol '{0}' can't be read. Skipping the protocol.", type), LogLineInfo.FromXElement(protocol), LogMessagePriority.Warning);
                        break;
                }
            }

            for (int i = firstNewEvent; i < result.Count; i++)
            {
                result[i].FileOfOrigin = file;
            }
        }

        /// <summary>
        /// Adds a person with a new GUID and a colour of its own, and selects it.
        /// </summary>
        public void NewPerson()
        {
            var person = new Person()
            {
                GUID = Guid.NewGuid().ToString(),
                Color = new SolidColorBrush(Color.FromRgb((byte)random.Next(256), (byte)random.Next(256), (byte)random.Next(256)))
            };
            this.Persons.Add(person);
            this.SelectedPerson = person;
        }

        /// <summary>
        /// Reads a person saved by SavePerson and selects it; a person already open is not added
        /// again.
        /// </summary>
        public void OpenPerson(string path)
        {
            Person person;
            using (var stream = File.OpenRead(path))
            {
                person = (Person)new XmlSerializer(typeof(Person)).Deserialize(stream);
            }

            if (!this.Persons.Contains(person))
            {
                this.Persons.Add(person);
            }
            this.SelectedPerson = this.Persons[this.Persons.IndexOf(person)];
        }

        /// <summary>
        /// Saves the selected person as XML.
        /// </summary>
        public void SavePerson(string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(Person)).Serialize(stream, this.SelectedPerson);
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion //INotifyPropertyChanged
    }
}
