/*
 * Keeps a closed set of exactly three discount methods, since the class is sealed and its
 * constructor private, so two methods can be compared by reference. Value is the number stored for
 * a method, FromValue turns such a number back into its shared instance through a dictionary, and
 * ToString looks up the method's localized text.
 */
using System.Collections.Generic;
using MediaPlanner.Properties;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Способ применения скидки. Each method is one instance; Value is the number stored in the
    /// database.
    /// </summary>
    public sealed class DiscountApplyMethod
    {
        /// <summary>
        /// Применяется автоматически.
        /// </summary>
        public static readonly DiscountApplyMethod Auto = new DiscountApplyMethod(0, "Str_DiscountApplyMethod_Auto");
        /// <summary>
        /// Применяется менеджером вручную.
        /// </summary>
        public static readonly DiscountApplyMethod Manual = new DiscountApplyMethod(1, "Str_DiscountApplyMethod_Manual");
        /// <summary>
        /// Не применяется.
        /// </summary>
        public static readonly DiscountApplyMethod NotApply = new DiscountApplyMethod(2, "Str_DiscountApplyMethod_NotApply");

        /// <summary>
        /// Static field initializers run in textual order, so this map is built after Auto, Manual
        /// and NotApply exist. Placed above them, it would read Auto.Value while Auto is still null
        /// and throw.
        /// </summary>
        private static readonly Dictionary<short, DiscountApplyMethod> methods = new Dictionary<short, DiscountApplyMethod>
        {
            { Auto.Value, Auto },
            { Manual.Value, Manual },
            { NotApply.Value, NotApply },
        };

        private readonly short value;
        private readonly string resourceName;

        private DiscountApplyMethod(short value, string resourceName)
        {
            this.value = value;
            this.resourceName = resourceName;
        }

        public short Value
        {
            get { return value; }
        }

        public static DiscountApplyMethod FromValue(short value)
        {
            // A number outside 0 to 2, such as 3, is not a key and throws KeyNotFoundException.
            return methods[value];
        }

        public override string ToString()
        {
            // Reads the text on every call in Resources.Culture, so a later change of culture
            // changes the result. A resource name that is absent yields null.
            return Resources.ResourceManager.GetString(resourceName, Resources.Culture);
        }
    }
}
