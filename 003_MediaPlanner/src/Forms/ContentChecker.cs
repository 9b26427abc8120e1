using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Controls
{
	/// <summary>
	/// Checks in the background that the host phonograms of the spots are usable (not marked
	/// deleted, their files present) and marks the grid rows of the spots that are not with an
	/// error text. A check asked for while one runs is done when that one ends.
	/// </summary>
	public class ContentChecker
	{
		private readonly DataGridView grid;
		private readonly BackgroundWorker worker = new BackgroundWorker();
		private List<Phonogram> pending;

		public ContentChecker(DataGridView grid)
		{
			this.grid = grid;
			worker.DoWork += worker_DoWork;
			worker.RunWorkerCompleted += worker_RunWorkerCompleted;
		}

		public void StartCheck(List<Phonogram> phonograms)
		{
			if (worker.IsBusy)
			{
				pending = phonograms;
				return;
			}
			worker.RunWorkerAsync(new List<Phonogram>(phonograms));
		}

		private static void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			Dictionary<Phonogram, string> errors = new Dictionary<Phonogram, string>();
			foreach (Phonogram phonogram in (List<Phonogram>)e.Argument)
			{
				foreach (ExternalPhonogram external in phonogram.GetExternalPhonograms())
				{
					if (external.RemovedFlag)
						errors[phonogram] = Properties.Resources.Str_PhonogramMarkedDeleted;
					else if (String.IsNullOrEmpty(external.FileName) || !File.Exists(external.FileName.Trim()))
						errors[phonogram] = Properties.Resources.Str_SpotIsAbsent;
					if (errors.ContainsKey(phonogram))
						break;
				}
			}
			e.Result = errors;
		}

		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error == null && !grid.IsDisposed)
			{
				Dictionary<Phonogram, string> errors = (Dictionary<Phonogram, string>)e.Result;
				foreach (DataGridViewRow row in grid.Rows)
				{
					Phonogram phonogram = row.DataBoundItem as Phonogram;
					string error;
					row.ErrorText = phonogram != null && errors.TryGetValue(phonogram, out error) ? error : String.Empty;
				}
			}
			if (pending != null)
			{
				List<Phonogram> next = pending;
				pending = null;
				StartCheck(next);
			}
		}
	}
}
