/*
 * Holds one base cost entry: the cost for a tariff scale, day and hour, together with a trailer
 * show type.
 */
namespace MediaPlanner.ObjectModel
{
  using MediaPlanner.ObjectModel;

  public class BaseCost : BusinessEntity
  {
    /// <summary>
    /// A new entry starts with the show type built from value 0. The id constructor below does not
    /// set it, so there ShowType stays null until it is assigned.
    /// </summary>
    public BaseCost()
    {
      this.showType = TrailerShowType.FromValue(0);
    }

    public BaseCost(int id)
      : base(id)
    {

    }
    private TariffScale tariffScale;
    private TrailerShowType showType;
    private Day day;
    private short hour;
    private decimal cost;

    public TariffScale TariffScale
    {
      get
      {
        return tariffScale;
      }
      set
      {
        tariffScale = value;
      }
    }

    public Day Day
    {
      get
      {
        return day;
      }
      set
      {
        day = value;
      }
    }

    /// <summary>
    /// Stored as a short with no range check.
    /// </summary>
    public short Hour
    {
      get
      {
        return hour;
      }
      set
      {
        hour = value;
      }
    }

    public decimal Cost
    {
      get
      {
        return cost;
      }
      set
      {
        cost = value;
      }
    }

    public TrailerShowType ShowType
    {
      get
      {
        return showType;
      }
      set
      {
        showType = value;
      }
    }
  }
}
