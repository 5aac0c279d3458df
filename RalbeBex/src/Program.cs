/*
 * Prints the national ID read from the connected card, then waits for Enter.
 */
using System;

namespace RalbeBex
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine(SaudiIDCardHelper.GetSingleSaudiIDCard().ReadNationalId());
            Console.ReadLine();
        }
    }
}
