/*
 * Immutable pairing of mouse buttons with modifier keys, compared by value so equal pairs are
 * equal and hash alike.
 */
using System;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
    [Serializable]
    public sealed class MouseButtonInfo
    {
        public readonly MouseButtons MouseButtons;
        public readonly Keys KeyModifiers;

        public MouseButtonInfo(MouseButtons mouseButtons, Keys keyModifiers)
        {
            this.MouseButtons = mouseButtons;
            this.KeyModifiers = keyModifiers;
         }

        public static bool operator ==(MouseButtonInfo a, MouseButtonInfo b)
        {
            // Two nulls are equal here, since they are the same reference.
            if (object.ReferenceEquals(a, b))
                return true;

            // Only one side is null at this point, so the pair is unequal.
            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
                return false;

            return a.MouseButtons == b.MouseButtons && a.KeyModifiers == b.KeyModifiers; 
        }

        public static bool operator !=(MouseButtonInfo a, MouseButtonInfo b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // The type test turns away null and other types before the cast.
            return obj is MouseButtonInfo && this == (MouseButtonInfo)obj; 
        }

        public override int GetHashCode()
        {
            // XOR of both enum hashes keeps equal pairs hashing alike.
            return MouseButtons.GetHashCode() ^ KeyModifiers.GetHashCode(); 
        }
    }
}
