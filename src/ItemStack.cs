/*
 * Holds expression items in an ArrayList; ParamIndex and OperandIndex stay null unless the count
 * constructor sets them.
 */
using System.Collections;


namespace WELLATRO.Express.Pro
{
    internal class ItemStack
    {
        public int? ParamIndex = null;
        public int? OperandIndex = null;
        public ArrayList expr = new ArrayList();

        public ItemStack()
        {
        }

        public ItemStack(int ParamCount)
        {
            ParamIndex = ParamCount;
            OperandIndex = 1;
        }
    }
}
