/*
 * Holds one discount as applied to a media plan: its DiscountValue, the chosen short value, an
 * on/off flag and the owning MediaPlan. Name is read through the linked DiscountValue.
 */
#region using

using System.ComponentModel;

#endregion

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Felhasznált kedvezmény
    /// </summary>
    public class UsedDiscount : BusinessEntity
    {
        #region privát tagok

        private MediaPlan mediaPlan;
        private DiscountValue discount;
        private short value;
        private bool enabled;
        #endregion

        /// <summary>
        /// Chains to the parameterless base constructor, so Id is -1 and IsNew() is true; discount
        /// must not be null because DefaultValue is read here.
        /// </summary>
        public UsedDiscount(DiscountValue discount)
        {
            this.discount = discount;
            this.value = discount.DefaultValue;
        }

        /// <summary>
        /// Leaves Discount null, Value 0 and Enabled false until set.
        /// </summary>
        public UsedDiscount(int id): base(id){}

        #region Property-k

        /// <summary>
        /// Hozzátartozó discount példánnyal kapcsolatot biztosít
        /// <seealso cref="Discount"/>
        /// </summary>
        [Browsable(false)]
        public DiscountValue Discount
        {
            get { return discount; }
            set { discount = value;}
        }

        /// <summary>
        /// A discount'nak adott érték
        /// </summary>
        public short Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Hozzátartozó mediaPlan példány
        /// <seealso cref="MediaPlan"/>
        /// </summary>
        [Browsable(false)]
        public MediaPlan MediaPlan
        {
            get { return mediaPlan; }
            set { mediaPlan = value; }
        }

        /// <summary>
        /// Ki vagy bekapcsolva.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        #endregion
        
        /// <summary>
        /// Reads through Discount, so it throws a NullReferenceException until Discount is set.
        /// </summary>
        public string Name
        {
            get { return discount.Name; }
        }
    }
}
