// Stand-in for the obfuscator's hidden string helper (A.k.sg), which is not part of this source. It
// decodes nothing: each key gives back a placeholder that only names the key.
namespace A
{
    internal static class k
    {
        internal static string sg(int key)
        {
            return "k.sg:" + key;
        }
    }
}
