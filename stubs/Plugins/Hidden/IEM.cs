// Stand-ins for the hidden-string helpers the code reaches through `using IEM;` and `using IEM.Util;`
// (vx76WFlk9eR5PmcMm90, Lab3D_Utils, ShiMiStr). The hidden string table is not part of the source;
// this stands in for it. Nothing is decoded: each returns an opaque token made from the id alone.
namespace IEM
{
    /// <summary>Hidden-string lookup by id; the entry's none() gives the string.</summary>
    public static class vx76WFlk9eR5PmcMm90
    {
        public static Entry tXIHIjsAnEoD3p7LEuD(int id) => new Entry("#" + id);

        /// <summary>One entry of the table: an opaque token.</summary>
        public readonly struct Entry
        {
            private readonly string token;

            public Entry(string token) { this.token = token; }

            public string none() => token ?? "";

            public override string ToString() => none();
        }
    }

    /// <summary>Hidden strings held as named properties: each is a token made from its own name.</summary>
    public static class Lab3D_Utils
    {
        public static string Tz => "#Tz";
        public static string XgS => "#XgS";
        public static string SAw => "#SAw";
        public static string XWG => "#XWG";
    }
}

namespace IEM.Util
{
    public static class ShiMiStr
    {
        public static string GetStr(int id) => "#" + id;
    }
}
