// Stand-in for the obfuscator's hidden string table, which is not part of this source. It decodes
// nothing: each key gives back a placeholder that only names the key.
namespace IntegradorNFCE.Internal
{
    internal static class StringCatalog
    {
        internal static string Get(int key)
        {
            return "StringCatalog:" + key;
        }
    }
}
