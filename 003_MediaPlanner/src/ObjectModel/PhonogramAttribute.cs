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
        // the attributes unequal.
        for (int i = 0; i != this.Values.Count; i++)
        {
          if (this.Values[i] != b.Values[i])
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
      return this.Name.GetHashCode() ^ this.Id ^ this.Values.GetHashCode();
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
