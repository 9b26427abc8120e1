using System;
using System.Windows.Forms;

namespace MediaPlanner
{
	/// <summary>
	/// A simple class to allow setting a wait cursor easily
	/// </summary>
	public class HourGlassCursor : IDisposable
	{
		/// <summary>
		/// The count is shared by all instances. The cursor goes back to default only when the last
		/// outstanding instance is disposed.
		/// </summary>
		private static int usageCount = 0;

		public HourGlassCursor()
		{
			Cursor.Current = Cursors.WaitCursor;

			++usageCount;
		}

		private bool disposed = false;

		public void Dispose()
		{
			// This guard stops a repeated Dispose from driving the shared count down twice.
			if (disposed)
				return;

			--usageCount;
			if (usageCount == 0)
			{
				Cursor.Current = Cursors.Default;
			}
			disposed = true;
		}
	}
}
