namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Тип (специальной) скидки.
    /// </summary>
    public class DiscountType : BusinessEntity
    {
        private string name;
        private DiscountApplyMethod applyMethod = DiscountApplyMethod.Auto;

        public DiscountType()
        {
        }

        public DiscountType(int id)
            : base(id)
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public DiscountApplyMethod ApplyMethod
        {
            get { return applyMethod; }
            set { applyMethod = value; }
        }

        /// <summary>
        /// Placement markups (first, second, third and last place in a block) take effect per
        /// placement; every other type applies to the plan's total after the cost is computed.
        /// </summary>
        public bool ApplyAfterCostComputation
        {
            get
            {
                switch ((SpecialDiscounts)Id)
                {
                    case SpecialDiscounts.FirstPlace:
                    case SpecialDiscounts.SecondPlace:
                    case SpecialDiscounts.ThirdPlace:
                    case SpecialDiscounts.LastPlace:
                        return false;
                    default:
                        return true;
                }
            }
        }
    }
}
