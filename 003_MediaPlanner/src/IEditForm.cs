/*
 * Describes an edit window that has caption text and a close operation taking a save flag.
 */
namespace MediaPlanner
{
    public interface IEditForm
    {
        string Text { get; set; }

        bool Close(bool saveData);
    }
}
