/*
 * Example: dotnet run --project example -- "<expression>" name=number ...
 * Declares each name as a double variable, parses the expression, evaluates it and prints the
 * result and, when there is one, its linear form; or prints the error message and exits 1.
 */
using System;
using System.Globalization;
using WELLATRO.Express.Pro;

namespace WELLATRO.Express.Pro.Example
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: \"<expression>\" name=number ...");
                return 1;
            }

            try
            {
                Variable[] aVariables = new Variable[args.Length - 1];
                for (int i = 1; i < args.Length; i++)
                    aVariables[i - 1] = new Variable(args[i].Split('=')[0], typeof(double));

                ExpressionParser oParser = new ExpressionParser();
                VariableValue[] aValues = oParser.Parse(args[0], aVariables);
                for (int i = 1; i < args.Length; i++)
                    aValues[i - 1].Value = double.Parse(args[i].Split('=')[1], CultureInfo.InvariantCulture);

                Console.WriteLine(Convert.ToString(oParser.Evaluate(aValues), CultureInfo.InvariantCulture));
                PolynomLinear oLinear = oParser.Linearize();
                if (oLinear != null)
                    Console.WriteLine("linear form: " + oLinear);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
