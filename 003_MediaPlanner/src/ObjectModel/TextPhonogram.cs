using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Текстовый элемент ролика (прямое включение или спонсорский текст) со своей длительностью в
    /// секундах.
    /// </summary>
    public class TextPhonogram : IPhonogramItem
    {
        private string text;
        private int duration;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        /// <summary>
        /// The columns of mp_phonograms that a text item fills.
        /// </summary>
        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>
            {
                { "text", text },
                { "duration", duration },
            };
        }
    }
}
