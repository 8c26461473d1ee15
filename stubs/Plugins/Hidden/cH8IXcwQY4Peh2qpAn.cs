// Stand-in for the obfuscator's no-argument runtime calls (cH8IXcwQY4Peh2qpAn.xrUtBVoaXtCT6B0w6a).
// The obfuscator's runtime and its hidden string table are not part of the source; this stands in
// for them. The calls do nothing.
namespace cH8IXcwQY4Peh2qpAn
{
    public static class xrUtBVoaXtCT6B0w6a
    {
        public static void pAGeiHyzAbsKF() { }

        public static void JEOhpAuzEqwS2() { }
    }
}
