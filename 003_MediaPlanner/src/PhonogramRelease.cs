using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// One placement of a phonogram in a grid block, as the cost is computed from it.
    /// </summary>
    internal class PhonogramRelease
    {
        public readonly Phonogram Phonogram;
        public readonly bool? Released;
        public readonly bool Bonus;
        public readonly TrailerPlacementMethod PlacementMethod;

        public PhonogramRelease(Phonogram phonogram, bool? released, bool bonus, TrailerPlacementMethod placementMethod)
        {
            Phonogram = phonogram;
            Released = released;
            Bonus = bonus;
            PlacementMethod = placementMethod;
        }
    }
}
