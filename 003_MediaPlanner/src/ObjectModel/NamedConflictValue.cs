/*
 * Supplies a conflict value whose display name is the text Utils gives for its conflict.
 */
namespace MediaPlanner.ObjectModel
{
	public class NamedConflictValue : ConflictValue
	{
		public NamedConflictValue() : base() 
		{
		}
		public NamedConflictValue(Conflicts conflict) : base(conflict)
		{
		}
		public NamedConflictValue(Conflicts conflict, bool check) : base(conflict, check)
		{
		}

		public override string Name
		{
			get
			{
				return Utils.ConflictToString(base.Conflict);
			}
		}
	}
}
