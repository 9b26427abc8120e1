using System.Collections.Generic;
using MediaPlanner.Properties;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Тип проката ролика. Each kind is one instance, so kinds compare by reference; Value is the
    /// number stored in the database.
    /// </summary>
    public sealed class TrailerShowType
    {
        /// <summary>
        /// Прокат ролика (физический ролик хоста).
        /// </summary>
        public static readonly TrailerShowType Show = new TrailerShowType(0, "Str_PhonogramType_BlockShow");
        /// <summary>
        /// Прямое включение.
        /// </summary>
        public static readonly TrailerShowType DirectInclusion = new TrailerShowType(1, "Str_PhonogramType_DirectInclusion");
        /// <summary>
        /// Спонсорский прокат.
        /// </summary>
        public static readonly TrailerShowType Sponsoring = new TrailerShowType(2, "Str_PhonogramType_Sponsoring");

        private static readonly Dictionary<short, TrailerShowType> types = new Dictionary<short, TrailerShowType>
        {
            { Show.Value, Show },
            { DirectInclusion.Value, DirectInclusion },
            { Sponsoring.Value, Sponsoring },
        };

        private readonly short value;
        private readonly string resourceName;

        private TrailerShowType(short value, string resourceName)
        {
            this.value = value;
            this.resourceName = resourceName;
        }

        public short Value
        {
            get { return value; }
        }

        public static TrailerShowType FromValue(short value)
        {
            return types[value];
        }

        public override string ToString()
        {
            return Resources.ResourceManager.GetString(resourceName, Resources.Culture);
        }
    }
}
