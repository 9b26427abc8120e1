using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Дополнительные операции с планом
    /// </summary>
    public static class MediaPlanUtils
    {
        /// <summary>
        /// For each phonogram, takes the first base cost matching its show type, the block's hour
        /// and a day that covers the block's date; phonograms with no match add nothing. Example:
        /// two phonograms costing 100 and 150, a third unmatched, give 250.
        /// </summary>
        private static decimal GetMediaPlanBlockBaseCost(MediaPlanBlock block, IEnumerable<BaseCost> baseCosts)
        {
            decimal result = 0;
            foreach (Phonogram phonogram in block.Phonograms.Items)
            {
                BaseCost foundBaseCost = null;

                foreach (BaseCost baseCost in baseCosts)
                {
                    if (baseCost.ShowType == phonogram.Type && baseCost.Hour == block.GridBlock.Hour && baseCost.Day.IsThatDate(block.Date))
                    {
                        foundBaseCost = baseCost;
                        break;
                    }
                }
                if (foundBaseCost != null)
                    result += foundBaseCost.Cost;
            }

            return result;
        }

        /// <summary>
        /// Get phonogram by number in plan, return null if plan doesn't has phonogram with this number
        /// </summary>
        public static Phonogram GetPhonogram(IMediaPlan mediaPlan, int number)
        {
            foreach (Phonogram phonogram in mediaPlan.Phonograms)
            {
                if (phonogram.PlanNumber == number)
                    return phonogram;
            }
            return null;
        }

        /// <summary>
        /// Возвращает значение, показывающее является ли дата в плане закрытой
        /// </summary>
        public static bool IsClosed(MediaPlan mediaPlan, DateTime date)
        {
            // A date is closed only when the plan is on air and the date is on or after the plan's
            // modification day, comparing dates without time.
            return mediaPlan.Status == MediaPlanStatus.ToAir && mediaPlan.ModifyDate.Date <= date.Date;
        }

        /// <summary>
        /// Возвращает значение статикового блока для соответствующего расписания
        /// </summary>
        /// <param name="scheduleId">ID расписания</param>
        /// <param name="blocks">список статических блоков</param>
        /// <returns>Значение статичного блока в милисекундах</returns>
        public static int GetStaticBlockValue(int scheduleId, List<StaticBlock> blocks)
        {
            // Only the first block for the schedule is used; a missing block counts as zero
            // offset. Example: 5 seconds gives 5000.
            StaticBlock block = blocks.Find(delegate(StaticBlock s) { return s.ScheduleId.Equals(scheduleId); });
            if (block == null)
                return 0;
            else
                return block.StaticOffsetValue * 1000;
        }
    }
}
