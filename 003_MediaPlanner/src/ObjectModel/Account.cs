/*
 * Holds one account record: an optional date, price, amount and number, links to a covenantee, an
 * organization and a media plan, and an id passed on to BusinessEntity. PaymentsSum adds up the
 * payments a MediaPlanDBAccessor returns for this account.
 */
namespace MediaPlanner.ObjectModel
{
  using System;
  using MediaPlanner.DataAccess;

  public class Account : BusinessEntity
  {
    #region Constructors (2)

    /// <summary>
    /// Initializes a new instance of Account class.
    /// </summary>
    public Account()
    {
    }

    public Account(int id)
      : base(id)
    {
    }

    #endregion Constructors

    #region Properties (7)

    private DateTime? date;

    public DateTime? Date
    {
      get { return date; }
      set { date = value; }
    }
    private decimal? price;
    private int? amount;
    private string number;
    private Covenantee covenantee;
    private Organization organization;
    private MediaPlan mediaplan;

    /// <summary>
    /// Returns the stored price as it is, so Sum and Price always agree and both are null when no
    /// price has been set.
    /// </summary>
    public decimal? Sum
    {
      get
      {
        try
        {
          return price;
        }
        catch
        {
          return null;
        }
      }
    }

    public decimal? Price
    {
      get { return price; }
      set { price = value; }
    }

    public int? Amount
    {
      get { return amount; }
      set { amount = value; }
    }

    public string Number
    {
      get { return number; }
      set { number = value; }
    }

    public Covenantee Covenantee
    {
      get { return covenantee; }
      set { covenantee = value; }
    }

    public Organization Organization
    {
      get { return organization; }
      set { organization = value; }
    }

    public MediaPlan Mediaplan
    {
      get { return mediaplan; }
      set { mediaplan = value; }
    }

    #endregion Properties


    /// <summary>
    /// Adds the Price of each payment that db.GetPayments returns for this account, starting from
    /// zero, so an account with no payments gives 0.
    /// </summary>
    public decimal PaymentsSum(MediaPlanDBAccessor db)
    {
      decimal sum = 0;



      foreach (Payment payment in db.GetPayments(this))
      {
        sum += payment.Price;
      }

      return sum;
    }
  }
}
