/*
 * Dialog that lets the user pick a schedule and a date, and serves as the parameter source for a
 * report. On load, the combo box is filled with the schedules from the data accessor. GetValue
 * computes its values on the first call, caching the chosen schedule, the date and the released
 * and not-released counts of that schedule's positions on that calendar day. Later calls reuse the
 * cache until the accept button clears it. GetTable ignores the cache and reads the controls
 * again, building XML with one item per matching position.
 */
namespace MediaPlanner.Reports
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Xml;

  using MediaPlanner.ObjectModel;

  public partial class TechnicalReportForm : Form, IReportParams
  {
    private MediaPlannerControl component;
    /// <summary>
    /// Starts false, so the first GetValue call always computes; the accept button sets it false
    /// again.
    /// </summary>
    private bool cached;

    private List<Position> positions;
    int total_released;
    int total_not_released;
    private DateTime reportDate;
    private Schedule selectedSchedule;

    public TechnicalReportForm(MediaPlannerControl component)
    {
      InitializeComponent();

      this.component = component;
    }

    private void TechnicalReportForm_Load(object sender, EventArgs e)
    {
      List<Schedule> schedules = component.DataAccessor.GetSchedules();

      this.schedulesComboBox.DataSource = schedules;
      this.schedulesComboBox.ValueMember = "Id";
      this.schedulesComboBox.DisplayMember = "Name";

    }

    private void acceptButton_Click(object sender, EventArgs e)
    {
      // Clears the cache so the next GetValue reads the selection just confirmed; setting
      // DialogResult closes the modal dialog with OK.
      this.cached = false;
      this.DialogResult = DialogResult.OK;
    }

    #region IReportParams Members

    public string GetValue(string key)
    {
     if (!this.cached)
      {
        // SelectedItem is null when the list is empty, and the "schedule" key then yields null.
        selectedSchedule = (Schedule)schedulesComboBox.SelectedItem;
        reportDate = datePicker.Value;    

        positions = component.DataAccessor.GetPositions();
        total_released = 0;
        total_not_released = 0;

        foreach (Position p in positions)
        {  
          // Matching on day, month and year ignores the time of day, so a position at 23:30 on the
          // chosen day counts, but one at 00:10 the next day does not.
          if( p.Date.Day == reportDate.Day &&
                 p.Date.Month == reportDate.Month &&
                   p.Date.Year == reportDate.Year &&
                   selectedSchedule == p.MediaPlan.Schedule 
                    )           
          {
            // A position whose Released is null is in neither total.
            if( p.Released != null )
            {
              if( p.Released.Value )
              {
                 total_released++;
              }
              else
              {
                 total_not_released++;
              }
            }
          }        
        }
        this.cached = true;
      }

      // Any other key returns null, as does "schedule" when nothing is selected.
      switch (key)
      {
        case "analys-date":
            return reportDate.ToShortDateString();        

        case "schedule":
           if (selectedSchedule != null)
           {
              return selectedSchedule.Name;
           }
           break;

        case "total-released":
           return total_released.ToString();
        
        case "total-not-released":
           return total_not_released.ToString();
      }

      return null;
    }

    /// <summary>
    /// Reads the dialog afresh on each call and returns null when no schedule is selected. Rows are
    /// the selected schedule's positions on the calendar day, as the totals count them.
    /// </summary>
    public XmlDocument GetTable()
    {
      DateTime reportDate = datePicker.Value; 
      Schedule selectedSchedule = (Schedule)schedulesComboBox.SelectedItem;

      List<Position> positions = component.DataAccessor.GetPositions();

      XmlDocument result = null;
      if (null != selectedSchedule)
      {       
        result = new XmlDocument();
        // The root uses the template namespace, while report-data is created with an empty
        // namespace URI.
        XmlNode root = result.CreateNode(XmlNodeType.Element, "vendort:vendor-data", ReportHelper.TemplateNamespace);
        result.AppendChild(root);

        XmlNode tpl = result.CreateNode(XmlNodeType.Element, "vendort:report-data", string.Empty);
        root.AppendChild(tpl);

        foreach (Position p in positions)
        {
          if (p.Date.Day == reportDate.Day &&
               p.Date.Month == reportDate.Month &&
                 p.Date.Year == reportDate.Year &&
                 selectedSchedule == p.MediaPlan.Schedule
                 )
          {
            XmlNode item = result.CreateNode(XmlNodeType.Element, "item", ReportHelper.TemplateNamespace);
            // "date" holds the spot's own date and time, "releasedDate" its ReleaseDate (empty when
            // unset), each as a short date plus a short time.
            item.AppendChild(ReportHelper.CreateColumn(result, "date", p.Date.ToShortDateString() + " " + p.Date.ToShortTimeString()));

            // Text of the first phonogram in the position's media plan with the same PlanNumber;
            // stays empty if none matches.
            string roll = "";
            foreach(Phonogram p1 in p.MediaPlan.Phonograms)
            {
              if( p1.PlanNumber == p.PlanNumber )
              {
                roll = p1.Text; break;
              }
            }


            item.AppendChild(ReportHelper.CreateColumn(result, "roll", roll));
            // An unset value is written as the text "null", otherwise as the bool's text, True or
            // False.
            item.AppendChild(ReportHelper.CreateColumn(result, "released", !p.Released.HasValue ? "null" : p.Released.ToString()));
            item.AppendChild(ReportHelper.CreateColumn(result, "releasedDate", !p.ReleaseDate.HasValue ? string.Empty : p.ReleaseDate.Value.ToShortDateString() + " " + p.ReleaseDate.Value.ToShortTimeString()));
            tpl.AppendChild(item);
          }
        }
      }

      return result;    
    }

    #endregion

    DialogResult IReportParams.ShowDialog()
    {
      // Forwards to the form's modal ShowDialog, so callers that use the interface get the user's
      // choice as the result.
      return this.ShowDialog(); 
    }
  }
}
