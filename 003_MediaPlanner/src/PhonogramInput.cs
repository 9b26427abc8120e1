/*
 * Drives the dialogs that create or edit a phonogram according to its show type. A trailer picks
 * one external phonogram, a direct inclusion takes one text item, and sponsoring uses its own
 * form. Get builds a new Phonogram and hands it to the matching dialog, while Edit and
 * ShowProperties pass an existing one; a cancelled dialog yields null or false. Accepted changes
 * are written to the component's log. Trailer edits go through the component's callback table and
 * reload the item from its data accessor.
 */
using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using MediaPlanner.Forms;
using MediaPlanner.Utilities;

namespace MediaPlanner
{
    static class PhonogramInput
    {
        public static Phonogram Get(MediaPlannerControl component, TrailerShowType showType)
        {
            if (showType == TrailerShowType.Show)
            {
                return GetTrailer(component, new Phonogram(component));
            }
            else if (showType == TrailerShowType.DirectInclusion)
            {
                return GetDirectInclusion(component, new Phonogram(component));
            }
            else if (showType == TrailerShowType.Sponsoring)
            {
                return GetSponsoring(component, new Phonogram(component));
            }
            // Any other show type throws instead of returning null, because callers read null as a
            // cancelled dialog.
            throw new ArgumentException("showType");
        }

        public static bool Edit(MediaPlannerControl component, Phonogram phonogram, System.Windows.Forms.Control parentControl)
        {
            if (phonogram.Type == TrailerShowType.Show)
            {
                // A trailer is edited through the external callback rather than by reselecting it,
                // so its item is reloaded under the same Id.
                return CallTrailerProperties(component, phonogram, parentControl) != null;
            }
            else if (phonogram.Type == TrailerShowType.DirectInclusion)
            {
                return GetDirectInclusion(component, phonogram) != null;
            }
            else if (phonogram.Type == TrailerShowType.Sponsoring)
            {
                return GetSponsoring(component, phonogram) != null;
            }
            throw new ArgumentException("showType");
        }
        /// <summary>
        /// Only trailers have a properties view; every other type returns false without showing
        /// anything.
        /// </summary>
        public static bool ShowProperties(MediaPlannerControl component, Phonogram phonogram, System.Windows.Forms.Control parentControl)
        {
            if (phonogram.Type == TrailerShowType.Show)
            {
                return CallTrailerProperties(component, phonogram, parentControl) != null;
            }
            return false;
        }

        private static Phonogram GetSponsoring(MediaPlannerControl component, Phonogram phonogram)
        {
            using (PhonogramForm2 form = new PhonogramForm2(component, phonogram))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Logging happens only after OK, with one entry for each item returned by
                    // GetExternalPhonograms.
                    foreach (ExternalPhonogram external in phonogram.GetExternalPhonograms())
                    {
                        WriteLog(component, external, Actions.ChangeSponsoringProps);
                    }
                    return phonogram;
                }
                return null;
            }
        }
        private static void WriteLog(MediaPlannerControl component, IPhonogramItem item, Actions action)
        {
            // Items of any other type are not logged.
            if (item is TextPhonogram)
            {
                TextPhonogram tp = (TextPhonogram)item;
                string log = string.Format("text:{0} duration:{1}", tp.Text, tp.Duration.ToString());

                component.WriteLog(string.Empty, "{TextPhonogram}", log, action);
            }
            else if (item is ExternalPhonogram)
            {
                ExternalPhonogram ep = (ExternalPhonogram)item;
                string log = string.Format("text:{0} duration:{1}", ep.Name, ep.Duration.ToString());

                component.WriteLog(string.Empty, "{ExternalPhonogram}", log, action);
            }
        }
        private static Phonogram GetDirectInclusion(MediaPlannerControl component, Phonogram phonogram)
        {
            using (PhonogramTextInputForm form = new PhonogramTextInputForm(component))
            {
                List<IPhonogramItem> items = new List<IPhonogramItem>(phonogram.InnerPhonograms.Items);

                // Editing prefills the form with the first existing item. A new direct inclusion
                // instead starts with the default duration divided by 1000 using integer division,
                // so 15000 gives 15 and 1500 gives 1.
                if (items.Count > 0)
                {
                    form.Item = items[0];
                }
                else
                {
                    form.Duration = component.Settings.DefaultDirectInclusionDuration / 1000;
                }
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The inner list is replaced, so after OK a direct inclusion holds exactly the
                    // one item from the form.
                    phonogram.InnerPhonograms.Clear();
                    IPhonogramItem item = form.Item;

                    WriteLog(component, item, Actions.ChangeDirectInclusionProps);
                    phonogram.InnerPhonograms.Add(item);
                    phonogram.Type = TrailerShowType.DirectInclusion;
                    return phonogram;
                }
                return null;
            }
        }
        private static Phonogram GetTrailer(MediaPlannerControl component, Phonogram phonogram)
        {
            using (ExternalPhonogramsSelectForm form = new ExternalPhonogramsSelectForm(component, false))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The type is set before the selection is checked. An OK with nothing selected
                    // therefore still returns null but leaves Show on the passed phonogram.
                    phonogram.Type = TrailerShowType.Show;

                    List<IPhonogramItem> items = new List<IPhonogramItem>(form.SelectedPhonograms);
                    // Only the first selected phonogram is used; any further selections are
                    // ignored.
                    IPhonogramItem external = items.Count > 0 ? items[0] : null;

                    if (external != null)
                    {
                        phonogram.InnerPhonograms.Clear();
                        phonogram.InnerPhonograms.Add(external);
                        return phonogram;
                    }
                }
                return null;
            }
        }

        private static Phonogram CallTrailerProperties(MediaPlannerControl component, Phonogram phonogram, System.Windows.Forms.Control parentControl)
        {
            ExternalPhonogram external = null;
            int pos = 0;

            // pos counts the items before the first ExternalPhonogram, so that the same slot can
            // be replaced after editing.
            foreach (IPhonogramItem item in phonogram.InnerPhonograms.Items)
            {
                if (item is ExternalPhonogram)
                {
                    external = (ExternalPhonogram)item;
                    break;
                }
                pos++;
            }
            if (external != null)
            {
                // A nonzero result from EditTrailer means the edit was accepted. Zero leads to
                // null, which Edit reads as cancelled.
                if (component.CallbackTable.EditTrailer((int)parentControl.Handle, external.Id) != 0)
                {
                    ExternalPhonogram ep = component.DataAccessor.GetExternalPhonogram(external.Id);

                    // The log pairs the old spot id and duration with the reloaded ones, and is
                    // written only when the duration changed.
                    if (ep.Duration != phonogram.Duration)
                    {
                        component.WriteLog(string.Empty, string.Format("spot:{0} duration:{1}", phonogram.DDB_ID, phonogram.Duration.ToString())
                            , string.Format("spot:{0} duration:{1}", ep.DDB_ID, ep.Duration.ToString()), Actions.ChangeSpotDuration);
                    }

                    // The slot's Value is swapped for the reloaded object, so later reads see the
                    // edited data while the item order stays the same.
                    phonogram.InnerPhonograms[pos].Value = ep;
                    return phonogram;
                }
            }
            return null;
        }

    }
}
