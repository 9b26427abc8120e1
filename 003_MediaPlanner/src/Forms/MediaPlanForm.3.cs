#define USETIMER4PROPOSALDISPLAYNAME


using System.Windows.Forms;

using Objects;
using Objects.Interfaces; 
using BusinessObjectLayer;
using storm.DataObjects;
using storm.forms;
using storm.controls.planningGrid;
using storm.util;
using storm.app;
using Utils.controls;
using ObjectListView;
using Utils;

using Storm.App.Forms;
using Storm.Managers;
using Storm.Controls;
using Storm.Objects;

using BookingManager;
using Storm.BusinessLogicLayer;
using Storm.Framework.Concrete;

using VideoLogger.Controls;
using VideoLogger.Objects;

using MediaPlanner.Modules;
using MediaPlanner.Objects;
using MediaPlanner.Modules.Forms;
using MediaPlanner.Modules.Reports;
using MediaPlanner.Managers;

using HistoryModule;
using PricingModule;
using VideoLoggerModule;

using Plan = MediaPlanner.Objects.Plan;


namespace MediaPlanner.Forms {
	/// <summary>
	/// Media Planning form.
	/// </summary>
	public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm {
		/// <summary>
		/// Product edition the form serves, as described for this planner: the planning manager,
		/// the traffic manager, or both.
		/// </summary>
		public enum Versions {
			Manager,
			Traffic_Manager,
			/// <summary>
			/// Values are 0, 1 and 2 with no Flags attribute, so Manager | Traffic_Manager gives 1,
			/// not Both; compare against Both directly.
			/// </summary>
			Both
		}
	}
}
