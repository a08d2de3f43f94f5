// Stand-in for the obfuscator's hidden number table, which is not part of this source. It decodes
// nothing: each key gives back the key itself.
namespace IntegradorNFCE.Internal
{
    internal static class NumberCatalog
    {
        internal static int Get(int key)
        {
            return key;
        }
    }
}
