/*
 * Base for named constants. Subclasses supply Name and Value, and may override Syntax, Description
 * and Group, which default to "UNDEFINED" and GroupType.Custom.
 */
using System;
using WELLATRO.Express.Pro.Constants;

namespace WELLATRO.Express.Pro {

	public abstract class Constant : ITypedIdentifier {
		//Constructors
		protected Constant () {

		}

		public virtual string Syntax {
			get { return "UNDEFINED"; }
		}

		public virtual string Description {
			get { return "UNDEFINED"; }
		}
		
		public virtual GroupType Group {
			get { return GroupType.Custom; }
		}

		/// <summary>
		/// The type is read from the runtime value on every call, so it follows whatever object
		/// Value returns; a null Value makes GetType throw NullReferenceException.
		/// </summary>
		public System.Type Type {
			get { return this.Value.GetType (); }	
		}
                public abstract object Value {
                        get;
		}

                public abstract string Name {
                        get;
                }
	}
}
