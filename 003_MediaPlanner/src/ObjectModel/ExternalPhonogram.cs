/*
 * Holds the attributes of one phonogram read from the host as settable values around an id that
 * cannot change. Duration is a read-only view of PlannedDuration rather than a separate value.
 * Through GetParameters the item offers only its id, under the key "ph_id", as the data to store
 * for it.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Физический ролик хоста (строка таблицы ph) с его атрибутами.
    /// </summary>
    public class ExternalPhonogram : IPhonogramItem
    {
        /// <summary>
        /// Set once by the constructor and readonly, so Id has no setter and the object cannot be
        /// pointed at another host row.
        /// </summary>
        private readonly int id;
        private string name;
        /// <summary>
        /// Only stored here: nothing in this class skips or hides an item whose flag is set.
        /// </summary>
        private bool removedFlag;
        private string fileName;
        /// <summary>
        /// Backs both PlannedDuration and Duration, in seconds.
        /// </summary>
        private int plannedDuration;
        private int sampleSize;
        private int frequency;
        private int phStart;
        private int phStop;
        private int phStartThis;
        private int phStartNext;
        private int ddbId;
        private string idNumber;
        private string category;
        private string activity;
        private string cast;
        private string voice;

        public ExternalPhonogram(int id)
        {
            this.id = id;
        }

        public int Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool RemovedFlag
        {
            get { return removedFlag; }
            set { removedFlag = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Длительность в секундах.
        /// </summary>
        public int PlannedDuration
        {
            get { return plannedDuration; }
            set { plannedDuration = value; }
        }

        /// <summary>
        /// Длительность в секундах; the planned duration read from the host.
        /// </summary>
        public int Duration
        {
            // Returns the same field PlannedDuration sets: after PlannedDuration = 30, Duration is
            // 30.
            get { return plannedDuration; }
        }

        public int SampleSize
        {
            get { return sampleSize; }
            set { sampleSize = value; }
        }

        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public int PhStart
        {
            get { return phStart; }
            set { phStart = value; }
        }

        public int PhStop
        {
            get { return phStop; }
            set { phStop = value; }
        }

        public int PhStartThis
        {
            get { return phStartThis; }
            set { phStartThis = value; }
        }

        public int PhStartNext
        {
            get { return phStartNext; }
            set { phStartNext = value; }
        }

        /// <summary>
        /// Stored as given, with no link to Id.
        /// </summary>
        public int DDB_ID
        {
            get { return ddbId; }
            set { ddbId = value; }
        }

        public string ID_Number
        {
            get { return idNumber; }
            set { idNumber = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public string Activity
        {
            get { return activity; }
            set { activity = value; }
        }

        public string Cast
        {
            get { return cast; }
            set { cast = value; }
        }

        public string Voice
        {
            get { return voice; }
            set { voice = value; }
        }

        /// <summary>
        /// An external item links its row of mp_phonograms to the host's phonogram.
        /// </summary>
        public Dictionary<string, object> GetParameters()
        {
            // Builds a new dictionary on each call, so a caller may change it without touching
            // this object. Name, file, duration and the other attributes are not part of it; only
            // the id is.
            return new Dictionary<string, object>
            {
                { "ph_id", id },
            };
        }
    }
}
