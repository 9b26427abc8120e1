/*
 * Text value of a phonogram attribute, with its id and attribute fixed at construction and
 * equality based on id, text and attribute.
 */
namespace MediaPlanner.ObjectModel
{
    public class PhonogramAttributeValue
    {
        private readonly int id;
        private readonly PhonogramAttribute attribute;
        private string text;

        public PhonogramAttributeValue(int id, PhonogramAttribute attribute)
        {
            this.id = id;
            this.attribute = attribute;
        }

        public static bool operator ==(PhonogramAttributeValue a, PhonogramAttributeValue b)
        {
            // A null left side equals only another null; otherwise Equals decides, and it returns
            // false for a null or a different type on the right.
            if (ReferenceEquals(a, null)) return ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(PhonogramAttributeValue a, PhonogramAttributeValue b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj is PhonogramAttributeValue)
            {
                PhonogramAttributeValue other = (PhonogramAttributeValue)obj;
                // Attribute is compared with its own == operator. Because Text is settable, two
                // values that are equal now can differ after one is edited.
                return Id == other.Id && Text == other.Text && Attribute == other.Attribute;
            } return false;
        }

        public override int GetHashCode()
        {
            // Combines the same three fields that Equals compares, so equal values give equal
            // hashes.
            return Text.GetHashCode() ^ Id ^ Attribute.GetHashCode();
        }

        public int Id
        {
            get { return this.id; }
        }

        public PhonogramAttribute Attribute
        {
            get { return attribute; }
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
    }
}
