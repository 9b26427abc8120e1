/*
 * Holds one block of a media plan: its date, grid block, plan, user, position id, a first flag and
 * a set of phonogram references. Unlike the entities above, it does not derive from
 * BusinessEntity.
 */
namespace MediaPlanner.ObjectModel
{
  using System;
  using MediaPlanner.ObjectModel;

  public class MediaPlanBlock
  {
    private DateTime date;
    private bool first;
    private GridBlock gridBlock;
    private MediaPlan mediaPlan;
    private readonly ReferenceSet<Phonogram> phonograms;
    private User user;
    private int positionId;
    /// <summary>
    /// Adds three parameters to the phonogram set: "released" with a null bool, "release_date" as a
    /// nullable DateTime given no value, and "is_bonus" set to false.
    /// </summary>
    public MediaPlanBlock()
    {
      this.phonograms = new ReferenceSet<Phonogram>();
      this.phonograms.AddParameter("released", (bool?)null);
      this.phonograms.AddParameter<DateTime?>("release_date");
      this.phonograms.AddParameter("is_bonus", false);
    }
    public DateTime Date
    {
      get { return date; }
      set { date = value; }
    }
    public bool First
    {
      get { return first; }
      set { first = value; }
    }
    public GridBlock GridBlock
    {
      get { return gridBlock; }
      set { gridBlock = value; }
    }
    public MediaPlan MediaPlan
    {
      get { return mediaPlan; }
      set { mediaPlan = value; }
    }
    public int PositionId
    {
      get { return positionId; }
      set { positionId = value; }
    }
    public User User
    {
      get { return user; }
      set { user = value; }
    }
    /// <summary>
    /// There is no setter, so this always returns the set made in the constructor.
    /// </summary>
    public ReferenceSet<Phonogram> Phonograms
    {
      get { return this.phonograms; }
    }
  }
}
