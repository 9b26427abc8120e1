#region using

using System;

#endregion

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Üzleti modell entitások őse.
    /// </summary>
    public abstract class BusinessEntity
    {
        private int id;

        #region konstruktorok

        /// <summary>
        /// A new entity starts with id -1, which IsNew reports as not yet saved.
        /// </summary>
        public BusinessEntity() : this(-1)
        {
        }

        public BusinessEntity(int id)
        {
            this.id = id;
        }
        #endregion

        #region Property-k
        /// <summary>
        /// Az egyedi azonosító.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Megmondja, hogy az azonosítója még nem lett beállítva.
        /// </summary>
        public bool IsNew()
        {
            // Any negative id counts as unsaved, not only -1.
            return id < 0;
        }
        #endregion
       
        #region Overrides

        /// <summary>
        /// Egyezést ellenőriz.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // virtual ancestor method
            // returns true if the compared objects are the same
            // returns true if the compared objects has the same
            //  class type and they're identifiers are equal
            // returns false in any other cases

            // ha ugyanaz a referencia akkor trueval visszatérünk
            if (object.ReferenceEquals(this, obj)) return true;

            // ellenőrizzük, hogy a típusok megegyeznek-e
            // ha nem akkor false a visszatérési érték
            if(obj == null || GetType() != obj.GetType())
                return false;
            
            // ahhoz, hogy az azonosítót le tudjuk kérdezetni
            // előtte át kell castolnunk a paramétert
            // és mindkettő objektum azonosítóját összehasonlítjuk
            // valamint returnölünk a megfelelő visszatérési értékkel
            BusinessEntity entity = (BusinessEntity)obj;
            // Delegates to operator ==, so two unsaved entities of the same type are equal only
            // when they are the same reference.
            return (this == entity);
        }

        /// <summary>
        /// A hash kód lekérdezésére szolgáló függvény.
        /// </summary>
        public override int GetHashCode()
        {
            // ha még nem mentett rekord volt meghívják az objetum metódust
            // ami visszatér a saját hash kődjával
            // ha azonban nem így van akkor a típus hash kódjának
            // és az azonosítónak XOR-jával tér vissza
            return ((id == -1) ? base.GetHashCode() : GetType().GetHashCode() ^ Id);
        }
        #endregion

        #region Statikus metódusok

        /// <summary>
        /// Statikus == operátor Overload.
        /// </summary>
        public static bool operator ==(BusinessEntity entity1, BusinessEntity entity2)
        {
            // ha mindkét objektum nem nullpointer
            if ((object)entity1 != null && (object)entity2 != null)
            {
                // ha akár az egyik objektum is új rekordra mutat
                if (entity1.IsNew() || entity2.IsNew())
                {
                    // An unsaved entity has no meaningful id yet, so it matches only itself, even
                    // when the other entity has the same id.
                    return object.ReferenceEquals(entity1, entity2);
                }
                else
                {
                    // Types are not compared here, unlike in Equals. Saved entities of different
                    // types with the same id are == but not Equals.
                    return entity1.id == entity2.id;
                }
            }

            // The casts to object avoid calling this operator again. Two nulls are equal, and a
            // single null is never equal to anything.
            return ((object)entity1 == null && (object)entity2 == null);
        }

        /// <summary>
        /// Statikus != operátor Overload.
        /// </summary>
        public static bool operator !=(BusinessEntity entity1, BusinessEntity entity2)
        {
            return !(entity1 == entity2);
        }

        #endregion
    }

}
