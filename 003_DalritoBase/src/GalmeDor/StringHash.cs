/*
 * Computes a 32-bit FNV-1a hash over a string's UTF-16 characters. A null string gives 0.
 */
namespace GalmeDor
{
    internal sealed class StringHash
    {
        internal static uint Fnv1a(string t)
         {
             uint hash = default;

             if (t != null) 
             {
                 hash = 2166136261u;
                 for (int i = 0; i < t.Length; i++)
                 {
                     // Each whole 16-bit char is XORed in, and the uint product wraps modulo 2^32.
                     hash = (t[i] ^ hash) * 16777619u;
                 }
             }
             return hash;
         }
    }
}
