// Example program for 005_AddinCheckUtil (a library nothing in the add-in calls): runs the add-in check and prints each row.
using System;
using AddinCheckUt;

namespace AddinCheckExample
{
    internal static class Program
    {
        private static void Main()
        {
            foreach (var r in new AddinCheck().runCheck())
            {
                Console.WriteLine($"[{r.resState}] {r.checkItem}: {r.resDesc} | {r.mainDesc} | {r.detailDesc} | {r.oper}");
            }
        }
    }
}
