/*
 * Sets a compile symbol scoped to this file only and nests a three-value version enum in the form
 * class.
 */
#define USETIMER4PROPOSALDISPLAYNAME

using System.Windows.Forms;

using storm.controls.planningGrid;
using Utils;

namespace MediaPlanner.Forms {
	/// <summary>
	/// Media Planning form.
	/// </summary>
	public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm {
		/// <summary>
		/// Both is its own value, not a combination of the other two, since no Flags attribute is
		/// applied.
		/// </summary>
		public enum Versions {
			Manager,
			Traffic_Manager,
			Both
		}
	}
}
