/*
 * Pairs a variable description with a position index and a value slot, and forwards name, type,
 * indexing and aliases to the described variable. The single value field holds either a plain
 * value or a dictionary of indexed values, depending on which property sets it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace WELLATRO.Express.Pro
{
  /// <summary>
  /// Represents a variable (including his value).
  /// </summary>
  public class VariableValue:ICloneable, IVariable, ITypedIdentifier, IIdentifier
  {
    private int _index;
    private object _value;
    private Variable _variable;

    internal VariableValue(int index, Variable variable)
    {
      _index = index;
      _value = null;
      _variable = variable;
    }
    /// <summary>
    /// A value of variable indexing.
    /// </summary>
    public VariableIndexing Indexing
    {
      get { return _variable.Indexing; }
    }

    internal int Index
    {
      get { return _index; }
    }

    /// <summary>
    /// A value of non-indexing variable. In the case of indexing variable 
    /// it is usually empty.
    /// </summary>
    public object Value
    {
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// A value of indexing variable. In the case of non indexing is empty.
    /// </summary>
    public IDictionary<int, object> Values
    {
      // Reading Values casts the stored object to IDictionary<int, object>, so any dictionary
      // type set here reads back; it throws InvalidCastException when a plain value is stored,
      // and a null value reads as null.
      get { return (IDictionary<int, object>)_value; }
      set { _value = value; }
    }

    /// <summary>
    /// Creates a new object that is a copy of effective variable.
    /// </summary>
    /// <returns>A copy of effective class.</returns>
    public object Clone()
    {
      // The copy starts with a null value; only the index and the variable description carry over.
      return new VariableValue(_index, _variable);
    }

    #region IVariable Members

    public string Name
    {
      get { return _variable.Name; }
    }

    #endregion

    #region ITypedIdentifier Members

    public Type Type
    {
      get { return _variable.Type; }
    }

    #endregion

    #region IIdentifier Members

    public AliasesCollection Aliases
    {
      get { return _variable.Aliases; }
    }

    #endregion
  }
}
