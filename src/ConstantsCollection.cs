/*
 * Holds Constant objects in the inherited list and tells internal listeners the name of each
 * constant as it is inserted, through the ConstantAdd event.
 */
using System;

namespace WELLATRO.Express.Pro
{
    public class ConstantsCollection : IdentifiersCollection
    {
        

        internal delegate void AddEventHandler(string NewName);

        
        /// <summary>
        /// Raised from OnInsert with the new constant's name; when no handler is attached, nothing
        /// is raised.
        /// </summary>
        internal event AddEventHandler ConstantAdd;
        

        internal ConstantsCollection()
        {
            
        }

        public int Add(Constant constant)
        {
            return List.Add(constant);
        }

        public void Remove(Constant constant)
        {
            List.Remove(constant);
        }

        public Constant this[int index]
        {
            get
            {
                return ((Constant)(List[index]));
            }
        }

        
        /// <summary>
        /// Runs before the item is stored, so handlers see the name before the list holds it; a
        /// non-Constant value throws InvalidCastException here and the insert is abandoned.
        /// </summary>
        protected override void OnInsert(int index, Object value)
        {
            Constant newConstant = (Constant)value;
            RaiseConstantAddEvent(newConstant.Name);
        }


        private void RaiseConstantAddEvent(string NewName )
        {
            if (!(ConstantAdd == null))
            {
                ConstantAdd(NewName);
            }
        }
        
    }
}
