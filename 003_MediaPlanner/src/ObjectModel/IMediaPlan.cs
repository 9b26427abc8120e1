/*
 * A read-only view of a media plan: its tariff scale plus enumerable blocks, phonograms and used
 * discounts, all exposed through getters only.
 */
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    public interface IMediaPlan    
    {
        TariffScale TariffScale
        {
            get;
        }

        IEnumerable<MediaPlanBlock> Blocks
        {
            get;
        }

        IEnumerable<Phonogram> Phonograms
        {
            get;
        }

        IEnumerable<UsedDiscount> UsedDiscounts
        {
            get;
        }
    }
}
