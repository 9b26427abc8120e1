/*
 * Closed set of tariff-scale kinds: three static instances, each holding the short stored in the
 * database and the resource name of its display text, plus a map from that short back to the
 * instance. The constructor is private, so FromValue returns one of these same three objects, and
 * kinds can be compared by reference.
 */
using System.Collections.Generic;
using MediaPlanner.Properties;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Способ тарификации тарифной сетки. Each kind is one instance; Value is the number stored in
    /// the database.
    /// </summary>
    public sealed class TariffScaleType
    {
        /// <summary>
        /// Посекундная тарификация.
        /// </summary>
        public static readonly TariffScaleType PerSecond = new TariffScaleType(0, "Str_TarificationType_PerSecond");
        /// <summary>
        /// Тарификация за выход.
        /// </summary>
        public static readonly TariffScaleType ForPlacement = new TariffScaleType(1, "Str_TarificationType_PerShow");
        /// <summary>
        /// Ступенчатая тарификация.
        /// </summary>
        public static readonly TariffScaleType ForStepping = new TariffScaleType(2, "Str_TarificationType_PerStep");

        /// <summary>
        /// Declared after the three instances because static fields are initialized in textual
        /// order; placed above them, the initializer would read Value from a null field.
        /// </summary>
        private static readonly Dictionary<short, TariffScaleType> types = new Dictionary<short, TariffScaleType>
        {
            { PerSecond.Value, PerSecond },
            { ForPlacement.Value, ForPlacement },
            { ForStepping.Value, ForStepping },
        };

        private readonly short value;
        private readonly string resourceName;

        private TariffScaleType(short value, string resourceName)
        {
            this.value = value;
            this.resourceName = resourceName;
        }

        public short Value
        {
            get { return value; }
        }

        public static TariffScaleType FromValue(short value)
        {
            // A number other than 0, 1 or 2 throws KeyNotFoundException.
            return types[value];
        }

        public override string ToString()
        {
            // The text is looked up on every call in Resources.Culture, so it follows a change of
            // culture.
            return Resources.ResourceManager.GetString(resourceName, Resources.Culture);
        }
    }
}
