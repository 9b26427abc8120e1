/*
 * Models a phonogram in a media plan, built from a set of inner items that are text or external
 * phonograms. Most derived properties depend on Type. Show reads its data from the first inner
 * item. Sponsoring sums item durations, and DirectInclusion uses the first item. Attributes are
 * kept in two dictionaries keyed by attribute Id and are exposed read-only through AttributeMap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Wintellect.PowerCollections;

namespace MediaPlanner.ObjectModel
{
	/// <summary>
	/// фонограмма
	/// </summary>
	public class Phonogram : ICloneable
	{
		#region Поля

		int id;
		MediaPlan mediaPlan;
		TrailerShowType type;
		short planNumber;
		DateTime? releaseDate;

		AttributeMap attributeMap;
		/// <summary>
		/// The set instance is created once and never replaced, so callers change the content
		/// through InnerPhonograms.
		/// </summary>
		readonly ReferenceSet<IPhonogramItem> innerPhonograms;
		readonly MediaPlannerControl component;

		int? covenanteeID;
		Covenantee covenantee;
		#endregion
		/// <summary>
		/// Filled together with attributeValues by SetAttributes, so every value key also has its
		/// attribute here.
		/// </summary>
		Dictionary<int, PhonogramAttribute> attributes = new Dictionary<int, PhonogramAttribute>();
		Dictionary<int, PhonogramAttributeValue> attributeValues = new Dictionary<int, PhonogramAttributeValue>();
		
		#region Конструкторы
		public Phonogram(MediaPlannerControl c) : base()
		{
			innerPhonograms = new ReferenceSet<IPhonogramItem>();
			attributeMap = new AttributeMap(this);
			component = c;
		}
		#endregion

		#region Свойства
		public short PlanNumber
		{
			get { return planNumber; }
			set { planNumber = value; }
		}
		public string PlanIdentifier
		{
			get
			{
				// The alphabetic form passes PlanNumber - 1, so plan 1 maps to the alphabet's
				// first entry. Otherwise the number is shown as is.
				return component.Settings.AlphaIdentifierCheck?
					storm.controls.planningGrid.Alphabet.GetAlpha(PlanNumber - 1) :
					PlanNumber.ToString();
			}
		}
		[System.ComponentModel.Browsable(false)]
		public DateTime? ReleaseDate
		{
			get { return releaseDate; }
			set { releaseDate = value; }
		}
		public string Text
		{
			get
			{
				// A TextPhonogram's text takes priority. Otherwise the name of the first
				// ExternalPhonogram in enumeration order is used. If neither exists, the result is
				// empty.
				foreach (IPhonogramItem phItem in InnerPhonograms.Items)
				{
					if (phItem is TextPhonogram)
						return (phItem as TextPhonogram).Text;
				}
				string result = string.Empty;
				foreach (IPhonogramItem phItem in InnerPhonograms.Items)
				{
					if (result == string.Empty)
					{
						ExternalPhonogram extPhItem = phItem as ExternalPhonogram;
						if (extPhItem != null)
							result = extPhItem.Name;
					}
				}
				return result;
			}
		}
		public int? CovenanteeID
		{
			get { return covenanteeID; }
			set { covenanteeID = value; }
		}
		public Covenantee Covenantee
		{
			get { return covenantee; }
			set { covenantee = value; }
		}
		public string CovenanteeName
		{
			get
			{
				// The covenantee is loaded from the data accessor the first time only an ID above
				// zero is known, and then cached in the field.
				if (covenantee == null && CovenanteeID != null && CovenanteeID > 0)
					covenantee = component.DataAccessor.GetCovenantee((int)CovenanteeID);
				return covenantee != null && covenantee.Name != null ? covenantee.Name : "";
			}
		}
		[System.ComponentModel.Browsable(false)]
		public MediaPlan MediaPlan
		{
			get { return mediaPlan; }
			set { mediaPlan = value; }
		}
		public string MediaPlanName
		{
			get { return mediaPlan != null ? mediaPlan.Name : ""; }
		}
		public string MediaPlanStatus
		{
			get { return mediaPlan != null ? Utils.MediaPlanStatusToString(mediaPlan.Status) : ""; }
		}
		public TrailerShowType Type
		{
			get { return type; }
			set { type = value; }
		}
		public int Duration
		{
			get
			{
				// For Show, the duration is taken from the first inner item alone.
				if (Type == TrailerShowType.Show)
					return GetExternalPhonogram().Duration;

				if (Type == TrailerShowType.Sponsoring)
				{
					// Only text and external items count toward the sum. Items of any other kind
					// are skipped.
					int duration = 0;
					foreach (IPhonogramItem phItem in innerPhonograms.Items)
					{
						if (phItem is TextPhonogram)
							duration += (phItem as TextPhonogram).Duration;
						else if (phItem is ExternalPhonogram)
							duration += (phItem as ExternalPhonogram).Duration;
					}
					return duration;
				}

				if (Type == TrailerShowType.DirectInclusion)
				{
					// Only the first item is examined. A text item without a positive duration
					// falls back to the configured default divided by 1000 with integer division:
					// 15000 gives 15 and 1500 gives 1.
					foreach (IPhonogramItem phItem in innerPhonograms.Items)
					{
						return phItem is TextPhonogram ?
							(phItem as TextPhonogram).Duration > 0 ?
								(phItem as TextPhonogram).Duration :
								component.Settings.DefaultDirectInclusionDuration / 1000 :
							(phItem as ExternalPhonogram).Duration;
					}
				}
				// Reached for any other type, and for DirectInclusion with no inner items.
				return 0;
			}
		}
		public int? ExternalPhonogramId
		{
			get
			{
				// Only a Show has an external id. Every other type gives null without touching the
				// items.
				return Type == TrailerShowType.Show ?
					(int?)GetExternalPhonogram().Id :
					null;
			}
		}
		public int? DDB_ID
		{
			get
			{
				return Type == TrailerShowType.Show ?
					(int?)GetExternalPhonogram().DDB_ID :
					null;
			}
		}
		public bool RemovedFlag
		{
			get
			{
				// True as soon as any external inner item is flagged as removed.
				foreach (ExternalPhonogram extPhonogram in GetExternalPhonograms())
				{
					if (extPhonogram.RemovedFlag)
						return true;
				}
				return false;
			}
		}
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		public string ID_Number
		{
			get { return Type == TrailerShowType.Show ? GetExternalPhonogram().ID_Number : null; }
		}
		public string Category
		{
			get { return Type == TrailerShowType.Show ? GetExternalPhonogram().Category : null; }
		}
		public string Cast
		{
			get { return Type == TrailerShowType.Show ? GetExternalPhonogram().Cast : null; }
		}
		public string Voice
		{
			get { return Type == TrailerShowType.Show ? GetExternalPhonogram().Voice : null; }
		}
		public string Activity
		{
			get { return Type == TrailerShowType.Show ? GetExternalPhonogram().Activity : null; }
		}
		#endregion
		public ExternalPhonogram GetExternalPhonogram()
		{
			// Requires a non-empty set whose first enumerated item is an ExternalPhonogram.
			// Otherwise the indexing or the cast throws.
			IPhonogramItem[] phItems = Wintellect.PowerCollections.Algorithms.ToArray<IPhonogramItem>(innerPhonograms.Items);
			return (ExternalPhonogram)phItems[0];
		}
		public IEnumerable GetExternalPhonograms()
		{
			// Items are copied to an array when enumeration starts, so later changes to the set do
			// not affect the running loop.
			foreach (IPhonogramItem phItem in Wintellect.PowerCollections.Algorithms.ToArray(innerPhonograms.Items))
			{
				if (phItem is ExternalPhonogram)
					yield return phItem as ExternalPhonogram;
			}
		}
		public ReferenceSet<IPhonogramItem> InnerPhonograms
		{
			get
			{
				return innerPhonograms;
			}
		}
		#region Методы
		/// <summary>
		/// Identity is the MediaPlan, compared with ==, together with PlanNumber. Id, Type and
		/// inner items are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			Phonogram item = obj as Phonogram;
			if (object.Equals(item, null))
				return false;
			return item.MediaPlan == MediaPlan && PlanNumber == item.PlanNumber;
		}
		public override int GetHashCode()
		{
			// Uses the same two fields as Equals. For example, plan number 3 with plan Id 10 gives
			// 192 ^ 10 = 202.
			return planNumber << 6 ^ (mediaPlan == null ? 0 : mediaPlan.Id);
		}
		public Phonogram Clone()
		{
			// The copy is shallow. It shares the inner set, both dictionaries and the attribute
			// map, and that map still points at the original.
			return (Phonogram)MemberwiseClone();
		}
		#endregion

		#region Attributes
		public void SetAttributes(IEnumerable<PhonogramAttributeValue> values)
		{
			foreach (PhonogramAttributeValue val in values)
			{
				// The attribute Id is the key, so a later value with the same Id replaces an
				// earlier one.
				attributeValues[val.Attribute.Id] = val;
				attributes[val.Attribute.Id] = val.Attribute;
			}
		}
		public AttributeMap Attributes
		{
			get { return attributeMap; }
		}

		/// <summary>
		/// Looks up by attribute Id rather than object reference, so separate PhonogramAttribute
		/// instances with equal Ids find the same value. The indexer throws when the Id is absent.
		/// </summary>
		public class AttributeMap
		{
			readonly Phonogram phonogram;
			internal AttributeMap(Phonogram phonogram)
			{
				this.phonogram = phonogram;
			}
			public bool ContainsKey(PhonogramAttribute key)
			{
				return phonogram.attributeValues.ContainsKey(key.Id);
			}
			public IEnumerable<PhonogramAttribute> Keys
			{
				get
				{
					foreach (int key in phonogram.attributeValues.Keys)
						yield return phonogram.attributes[key];
				}
			}
			public bool TryGetValue(PhonogramAttribute key, out PhonogramAttributeValue value)
			{
				return phonogram.attributeValues.TryGetValue(key.Id, out value);

			}
			public ICollection<PhonogramAttributeValue> Values
			{
				get { return phonogram.attributeValues.Values; }
			}
			public PhonogramAttributeValue this[PhonogramAttribute key]
			{
				get { return phonogram.attributeValues[key.Id]; }
			}
			public int Count
			{
				get { return phonogram.attributeValues.Count; }
			}
		}
		#endregion Attributes

		#region ICloneable Members

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion
	}
}
