using System;
using System.Collections.Generic;
using System.Data;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner.Forms
{
	/// <summary>
	/// Holds an object (a media plan, named "{name}_{id}") for one user in the table mp_locks. While
	/// one user holds it, Lock fails for every other user with ErrorType.UserLocked, and the object
	/// opens read-only for them; the holder's own Lock succeeds again. Unlock and Dispose release
	/// only the lock this editor took.
	/// </summary>
	public class LockEditor : IDisposable
	{
		public enum ErrorType
		{
			None,
			UserLocked,
			DataBaseError
		}

		private const string LocksTable = "mp_locks";

		private readonly MediaPlannerControl component;
		private readonly string name;
		private int lockId = -1;
		private ErrorType error = ErrorType.None;
		private string errorText = String.Empty;

		/// <summary>
		/// Raised when Lock fails; Error and ErrorText tell why.
		/// </summary>
		public event EventHandler OnError;

		public LockEditor(MediaPlannerControl component, string name)
		{
			this.component = component;
			this.name = name;
		}

		public ErrorType Error
		{
			get { return error; }
		}

		public string ErrorText
		{
			get { return errorText; }
		}

		public bool Lock()
		{
			error = ErrorType.None;
			errorText = String.Empty;
			try
			{
				User user = component.GetCurrentUser();
				LockedObject locked;
				int ownerId;
				if (!ReadLock(out locked, out ownerId))
				{
					Dictionary<string, object> parameters = new Dictionary<string, object> {
						{ "name", name },
						{ "users_id", user.Id },
						{ "owner", user.Login },
						{ "::begin_date", "GetDate()" }
					};
					lockId = component.DataAccessor.ExecuteInsertQuery(LocksTable, parameters);
					if (lockId > 0)
						return true;
					// Another session took the lock between the read and the insert.
					if (!ReadLock(out locked, out ownerId))
						return Fail(ErrorType.DataBaseError, Resources.Str_Exception_Catched);
				}
				if (ownerId == user.Id)
				{
					lockId = locked.Id;
					return true;
				}
				return Fail(ErrorType.UserLocked, string.Format("{0} {1}, {2}", Resources.Str_Exception_UserLocked, locked.Owner, locked.BeginDateLocked));
			}
			catch (Exception exc)
			{
				return Fail(ErrorType.DataBaseError, string.Format("{0}\n{1}", Resources.Str_Exception_Catched, exc.Message));
			}
		}

		public void Unlock()
		{
			if (lockId <= 0)
				return;
			component.DataAccessor.ExecuteDeleteQuery(LocksTable, "id = " + lockId);
			lockId = -1;
		}

		public void Dispose()
		{
			Unlock();
		}

		/// <summary>
		/// Reads the lock row of this name and the id of the user who holds it.
		/// </summary>
		private bool ReadLock(out LockedObject locked, out int ownerId)
		{
			locked = new LockedObject();
			ownerId = -1;
			DataTable table = component.DataAccessor.Select("SELECT * FROM " + LocksTable + " WHERE name = @name",
				new Dictionary<string, object> { { "name", name } });
			if (table.Rows.Count == 0)
				return false;
			DataRow row = table.Rows[0];
			locked.Id = (int)row["id"];
			locked.Name = name;
			locked.Owner = (string)row["owner"];
			ownerId = (int)row["users_id"];
			locked.BeginDateLocked = ((DateTime)row["begin_date"]).ToString("g");
			return true;
		}

		private bool Fail(ErrorType type, string text)
		{
			error = type;
			errorText = text;
			lockId = -1;
			if (OnError != null)
				OnError(this, EventArgs.Empty);
			return false;
		}
	}
}
