/*
 * Mirrors a list-of-clicks property on another object into the base class's Clicks collection and
 * writes edits back to it. BindToProperty reads the property by reflection and fills Clicks from
 * it. The overridden RefreshContent builds a new immutable list from Clicks and sets it on the
 * property. The suppressRefreshContent flag stops write-back while binding fills Clicks.
 */
namespace MediaPlanner
{
  using System.Collections.Generic;
  using System.Reflection;
  using storm.controls;
  using storm.controls.planningGrid;

  internal class MouseClickActionItem : MouseActionItem
  {
    private object editingObject;
    private PropertyInfo editingProperty;
    private bool suppressRefreshContent;

    public MouseClickActionItem(string name) : base(name)
    {
    }

    public void BindToProperty(object editingObject, string name)
    {
      // Raised before Clear and Add so that a RefreshContent call made while Clicks is being
      // refilled returns early instead of writing a partial list back.
      this.suppressRefreshContent = true;
      this.editingObject = editingObject;
      this.editingProperty = editingObject.GetType().GetProperty(name);

      this.Clicks.Clear();
      // Throws if no public property has this name, since GetProperty then returns null, or if the
      // value is not an ImmutableList<MouseClickInfo>.
      ImmutableList<MouseClickInfo> infos = (ImmutableList<MouseClickInfo>)this.editingProperty.GetValue(editingObject, new object[] { });
      foreach (MouseClickInfo mci in infos)
      {
        this.Clicks.Add(new MouseActionItemDetail(mci.IsDoubleClick, mci.ModifierKeys, mci.MouseButtons));
      }

      this.suppressRefreshContent = false;
    }

    protected override void RefreshContent()
    {
      if (this.editingObject == null || this.editingProperty == null || this.suppressRefreshContent)
      {
        return;
      }

      List<MouseClickInfo> infos = new List<MouseClickInfo>();
      foreach (MouseActionItemDetail item in this.Clicks)
      {
        infos.Add(new MouseClickInfo(item.IsDoubleClick, item.Buttons, item.ModifierKeys));
      }

      // The property gets a new list on each refresh rather than having its old one changed.
      this.editingProperty.SetValue(this.editingObject, new ImmutableList<MouseClickInfo>(infos), new object[] { });
    }

    public override bool AllowDoubleClick
    {
      get { return true; }
    }
  }
}
