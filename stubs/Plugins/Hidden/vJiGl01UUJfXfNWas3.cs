// Stand-in for the obfuscator's hidden string table behind vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il
// and vJiGl01UUJfXfNWas3._Encoder. The hidden string table is not part of the source; this stands in
// for it. Nothing is decoded: an id comes back as an opaque token made from the id alone ("#" + id),
// and a literal string argument comes back unchanged.
namespace vJiGl01UUJfXfNWas3
{
    /// <summary>Hidden-string lookup by id (also reached through `using static` and the alias strUtil).</summary>
    public static class DyyVDbaRvM1YfIq9il
    {
        public static string KX0HrYNeb(int id) => "#" + id;

        public static string KX0HrYNeb(uint id) => "#" + id;
    }

    /// <summary>Hidden-string "decryptor" that takes a literal: the literal comes back unchanged.</summary>
    public static class _Encoder
    {
        public static string DecryptString_1(string s) => s;
    }
}
