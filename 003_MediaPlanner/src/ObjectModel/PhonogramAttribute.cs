namespace MediaPlanner.ObjectModel
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// An attribute of a phonogram, identified by a fixed id, with a name and an ordered list of
  /// values.
  /// </summary>
  public class PhonogramAttribute
  {
    private readonly int id;
    private string name;
    private List<PhonogramAttributeValue> values = new List<PhonogramAttributeValue>();

    public PhonogramAttribute(int id)
    {
      this.id = id;
    }

    public static bool operator ==(PhonogramAttribute a, PhonogramAttribute b)
    {
      // A null left side equals only a null right side; otherwise Equals decides.
      if (ReferenceEquals(a, null)) return ReferenceEquals(b, null);
      return a.Equals(b);
    }

    public static bool operator !=(PhonogramAttribute a, PhonogramAttribute b)
    {
      return !(a == b);
    }

    public override bool Equals(object obj)
    {
      if (obj is PhonogramAttribute)
      {
        PhonogramAttribute b = (PhonogramAttribute)obj;
        // The count check comes first so that indexing b.Values below stays in range.
        if (this.Values.Count != b.Values.Count)
        {
          return false;
        }

        // Values are compared pairwise by position, so the same values in a different order make
        // the attributes unequal. Their id and text are compared, not their attribute, which is
        // the one being compared.
        for (int i = 0; i != this.Values.Count; i++)
        {
          if (this.Values[i].Id != b.Values[i].Id || this.Values[i].Text != b.Values[i].Text)
          {
            return false;
          }
        }

        return this.Id == b.Id && this.Name == b.Name;
      }

      return false;
    }

    public override int GetHashCode()
    {
      return this.Name.GetHashCode() ^ this.Id ^ this.Values.Count;
    }

    public int Id
    {
      get { return this.id; }
    }

    public string Name
    {
      get { return this.name; }
      set { this.name = value; }
    }

    public IList<PhonogramAttributeValue> Values
    {
      get { return this.values; }
    }
  }
}
