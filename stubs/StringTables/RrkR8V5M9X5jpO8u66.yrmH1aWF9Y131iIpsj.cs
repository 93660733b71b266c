// Stand-in for the class RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj that an obfuscator adds to the
// assemblies it processes (its module initialiser), which is not in the repository. It does
// nothing: pST9rbPzJboRv returns at once.
namespace RrkR8V5M9X5jpO8u66
{
    internal static class yrmH1aWF9Y131iIpsj
    {
        public static void pST9rbPzJboRv()
        {
        }
    }
}
