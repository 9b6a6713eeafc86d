/*
 * One item of a parsed expression: its kind and what stands behind it, namely the literal value,
 * the Constant, the VariableValue, the Function or the Operator.
 */
namespace WELLATRO.Express.Pro
{
    internal class ItemInfo
    {
        internal ItemType type;
        internal object itemValue;

        internal ItemInfo(ItemType Type, object Value)
        {
            type = Type;
            itemValue = Value;
        }

        internal Constant GetConstant()
        {
            return (Constant)itemValue;
        }
    }
}
