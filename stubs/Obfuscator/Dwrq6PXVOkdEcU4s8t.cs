// Stand-in for the obfuscator's runtime initialiser (a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng),
// which the obfuscated methods call first: the unobfuscated program needs nothing set up, so it does nothing.
namespace a13s9KusqPM9XPwISu
{
    public static class Dwrq6PXVOkdEcU4s8t
    {
        public static void k6WXnLPzsipng()
        {
        }
    }
}
