/*
 * Holds a linear expression as a table of coefficients keyed by variable name, plus a constant,
 * and combines two of them using the shared expression operators. The static Sum, Minus, Multiply,
 * Divide and Power methods change their arguments in place and return one of them, so a caller
 * must not reuse an argument after passing it. A result that would not stay linear comes back as
 * null; only the instance multiply step throws NonLinearExpression instead. Coefficients and the
 * constant are plain objects, so all arithmetic and equality goes through the operator objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WELLATRO.Express.Pro.Exceptions;
using WELLATRO.Express.Pro.Operators;

namespace WELLATRO.Express.Pro
{
    /// <summary>
    /// A key can stay in Coeffs with a zero coefficient, and IsConstant still counts such an entry
    /// as constant.
    /// </summary>
    public class PolynomLinear
    {
        // Members ///////////////////
        internal readonly Hashtable Coeffs;
        // Constant part
        internal object Constant;

        // Constructors //////////////
        internal PolynomLinear(object oConstant)
        {
            Coeffs = new Hashtable();
            Constant = oConstant;
        }

        /// <summary>
        /// A literal or named constant becomes Constant, and a variable becomes sName with
        /// coefficient 1.0; any other item type leaves the zero polynomial set up below.
        /// </summary>
        internal PolynomLinear(ItemInfo item, string sName)
        {
            Coeffs = new Hashtable();
            Constant = 0.0;
            switch (item.type)
            {
                case ItemType.Literal:
                    Constant = item.itemValue;
                    break;
                case ItemType.Constant:
                    Constant = item.GetConstant().Value;
                    break;
                case ItemType.Variable:
                    Coeffs.Add(sName, 1.0);
                    break;
            }
        }

        // Members ///////////////////
        public override string ToString()
        {
            // Each entry is written as coefficient*name followed by " + ", and the constant comes
            // last, so {x: 2} with constant 3 gives "2*x + 3"; entry order follows Hashtable
            // enumeration.
            string ResString = string.Empty;

            if (Coeffs != null)
            {
                foreach (DictionaryEntry entry in Coeffs)
                {
                    ResString += entry.Value + "*" + entry.Key + " + ";
                }
            }

            ResString += Constant.ToString();
            return ResString;
        }
        // operators /////////////////
        public static PolynomLinear Multiply(PolynomLinear Arg1, PolynomLinear Arg2)
        {
            // Stays null when both sides hold variables, so here a non-linear product is reported
            // as null rather than through MultiplyPolinom's exception.
            PolynomLinear ResPolynom = null;

            if (Arg1.IsConstant())
            {
                if (Arg2.IsConstant())
                    Arg2.MultiplyConstant(Arg1.Constant);
                else
                    Arg2.MultiplyPolinom(Arg1);
                ResPolynom = Arg2;

            }
            else if (Arg2.IsConstant())
            {
                Arg1.MultiplyPolinom(Arg2);
                ResPolynom = Arg1;
            }

            return ResPolynom;
        }

        public static PolynomLinear Divide(PolynomLinear Arg1, PolynomLinear Arg2)
        {
            PolynomLinear ResPolynom = null;

            // Only a constant divisor keeps the result linear; otherwise null is returned and
            // neither argument changes.
            if (Arg2.IsConstant())
            {
                if (Arg1.IsConstant())
                    Arg1.DivideConstant(Arg2.Constant);
                else
                    Arg1.DividePolinom(Arg2);
                ResPolynom = Arg1;

            }

            return ResPolynom;
        }

        public static PolynomLinear Power(PolynomLinear Arg1, PolynomLinear Arg2)
        {
            PolynomLinear ResPolynom = null;

            // A variable base is handled only for exponent 1, where it is returned as is, and for
            // exponent 0; any other case returns null.
            if (Arg1.IsConstant() && Arg2.IsConstant())
            {
                Arg1.PowerConstant(Arg2.Constant);
                ResPolynom = Arg1;
            }
            else if (Arg1.IsConstant() == false && Arg2.IsConstant())
            {
                if (EqualConstant(new object[2] { Arg2.Constant, 1.0 }))
                {
                    ResPolynom = Arg1;
                }
                else if (EqualConstant(new object[2] { Arg2.Constant, 0.0 }))
                {
                    // Multiplying by the zero polynomial sets every coefficient and the constant
                    // to zero, so the constant then becomes zero raised to the exponent by the
                    // power operator.
                    Arg1.MultiplyPolinom(new PolynomLinear(0.0));
                    Arg1.PowerConstant(Arg2.Constant);
                    ResPolynom = Arg1;
                }
            }

            return ResPolynom;
        }

        public static PolynomLinear Sum(PolynomLinear Arg1, PolynomLinear Arg2)
        {
            PolynomLinear ResPolynom = null;

            // When Arg1 is constant, only its constant is added into Arg2, which is returned;
            // Arg1's zero-coefficient keys are not carried over.
            if (Arg1.IsConstant())
            {
                Arg2.AddConstant(Arg1.Constant);
                ResPolynom = Arg2;
            }
            else
            {
                if (Arg2.IsConstant())
                    Arg1.AddConstant(Arg2.Constant);
                else
                    Arg1.AddPolinom(Arg2);
                ResPolynom = Arg1;
            }

            return ResPolynom;
        }

        public static PolynomLinear Sum(List<PolynomLinear> aArg)
        {
            // Stays null for an empty list.
            PolynomLinear ResPolynom = null;
            // Every entry is checked before any addition, so a null entry returns null without
            // having changed the other polynomials.
            foreach (PolynomLinear oPL in aArg)
            {
                if (oPL == null)
                {
                    return null;
                }
            }
            foreach (PolynomLinear oPl in new ArrayList(aArg))
            {
                // The first element is the accumulator and is mutated by each later Sum: for [x,
                // 2, y], the result is the x object itself, now holding x + y + 2.
                if (ResPolynom == null)
                    ResPolynom = oPl;
                else
                    ResPolynom = Sum(ResPolynom, oPl);
            }

            return ResPolynom;
        }

        public static PolynomLinear Minus(PolynomLinear Arg1, PolynomLinear Arg2)
        {
            // Arg2 is negated in place before the addition, so both arguments change: for (2x + 1)
            // - (x + 3), Arg2 becomes -x - 3 and the returned Arg1 becomes x - 2.
            Arg2.MinusModifierPolynom();
            Arg1.AddPolinom(Arg2);

            return Arg1;
        }

        /////////////////////////////
        public bool IsConstant()
        {
            if (Coeffs == null)
                return true;

            // Every coefficient must compare equal to 0.0, so x - x, stored as {x: 0}, counts as
            // constant.
            foreach (DictionaryEntry entry in Coeffs)
            {
                if (!EqualConstant(new object[2] { entry.Value, 0.0 }))
                    return false;
            }
            return true;
        }


        // internal methods //////////
        internal void AddPolinom(PolynomLinear oPL)
        {
            foreach (DictionaryEntry entry in oPL.Coeffs)
            {
                if (Coeffs.ContainsKey(entry.Key))
                    Coeffs[entry.Key] = operatorPlus.Evaluate(new object[2] { Coeffs[entry.Key], entry.Value });
                else
                    Coeffs.Add(entry.Key, entry.Value);
            }

            AddConstant(oPL.Constant);
        }


        internal void AddConstant(object oObj)
        {
            Constant = operatorPlus.Evaluate(new object[2] { Constant, oObj });
        }

        ////////////////////////////
        internal void MultiplyPolinom(PolynomLinear oPL)
        {
            // Refuses a product where both sides hold a variable with a non-zero coefficient.
            if (oPL.IsConstant() == false && IsConstant() == false)
                throw new NonLinearExpression();

            if (oPL.IsConstant())
            {
                // The keys are copied first, because assigning through the Hashtable indexer while
                // enumerating its Keys collection makes the enumerator throw; the same applies in
                // DividePolinom and MinusModifierPolynom.
                foreach (object i in new ArrayList(Coeffs.Keys))
                {
                    Coeffs[i] = operatorMultiply.Evaluate(new object[2] { Coeffs[i], oPL.Constant });
                }
            }
            else if (IsConstant())
            {
                foreach (int i in oPL.Coeffs.Keys)
                {
                    Coeffs.Add(i, operatorMultiply.Evaluate(new object[2] { oPL.Coeffs[i], Constant }));
                }
            }
            // The constant is multiplied in every case, so (2x + 1) * 3 gives 6x + 3.
            MultiplyConstant(oPL.Constant);
        }

        internal void MultiplyConstant(object oObj)
        {
            Constant = operatorMultiply.Evaluate(new object[2] { Constant, oObj });
        }
        ////////////////////////////
        internal void DividePolinom(PolynomLinear oPL)
        {
            if (oPL.IsConstant() == false)
                throw new NonLinearExpression();

            foreach (object i in new ArrayList(Coeffs.Keys))
            {
                Coeffs[i] = operatorDivide.Evaluate(new object[2] { Coeffs[i], oPL.Constant });
            }

            DivideConstant(oPL.Constant);
        }

        internal void DivideConstant(object oObj)
        {
            Constant = operatorDivide.Evaluate(new object[2] { Constant, oObj });
        }

        ////////////////////////////
        internal void PowerConstant(object oObj)
        {
            Constant = operatorPower.Evaluate(new object[2] { Constant, oObj });
        }

        ////////////////
        internal void MinusModifierPolynom()
        {

            foreach (object i in new ArrayList(Coeffs.Keys))
            {

                Coeffs[i] = operatorMinusModifier.Evaluate(new object[1] { Coeffs[i] });

            }


            Constant = operatorMinusModifier.Evaluate(new object[1] { Constant });
        }

        // statics
        static PlusOperator operatorPlus = new PlusOperator();
        static MinusModifier operatorMinusModifier = new MinusModifier();
        static MultiplyOperator operatorMultiply = new MultiplyOperator();
        static DivideOperator operatorDivide = new DivideOperator();
        static PowerOperator operatorPower = new PowerOperator();
        static IsEqualToOperator operatorEqual = new IsEqualToOperator();

        //////////////
        internal static bool EqualConstant(object[] oObjs)
        {
            // Expects a two-element array and reads the equality result as a boolean, as
            // IsConstant and Power do when comparing with 0.0 and 1.0.
            return Convert.ToBoolean(operatorEqual.Evaluate(oObjs));
        }
    }

}
