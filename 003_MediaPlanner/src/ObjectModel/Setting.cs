using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A named setting of the component, kept in mp_settings; an id of -1 marks one not yet saved.
    /// Changing the value or the flag raises Changed.
    /// </summary>
    public class Setting<T> : BusinessEntity
    {
        private readonly string name;
        private T value;
        private bool enabled;

        public Setting(int id, string name)
            : base(id)
        {
            this.name = name;
        }

        public event EventHandler Changed;

        public string Name
        {
            get { return name; }
        }

        public T Value
        {
            get { return value; }
            set
            {
                this.value = value;
                OnChanged(EventArgs.Empty);
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                OnChanged(EventArgs.Empty);
            }
        }

        private void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }
    }
}
