/*
 * Holds Function objects in the inherited list and raises FunctionAdd with a function's name each
 * time one is inserted through List. The indexer setter writes to InnerList directly, so replacing
 * an entry raises no event.
 */
using System;

namespace WELLATRO.Express.Pro {
	public class FunctionsCollection : IdentifiersCollection {
		internal delegate void AddEventHandler(string NewName);
		internal event AddEventHandler FunctionAdd;

		internal FunctionsCollection () {

		}

		public Int32 Add (Function function) {

			return List.Add (function);

		}

		public void Remove (Function function) {

			List.Remove (function);

		}

                public Function this [int index] {

                        get { return (Function) List[index]; }
                        set { InnerList[index] = value; }

                }


		/// <summary>
		/// Runs before the item is stored; the cast throws InvalidCastException for anything that
		/// is not a Function.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			Function f = (Function)value;
			RaiseFunctionAddEvent(f.Name);
		}

		private void RaiseFunctionAddEvent(string NewName)
		{
			// When no handler is subscribed, the event is not raised.
			if(FunctionAdd!=null) FunctionAdd(NewName);
		}

	}


}
