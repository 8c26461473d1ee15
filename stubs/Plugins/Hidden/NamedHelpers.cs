// Stand-ins for the hidden-string helpers that live in their own namespaces:
// StringDecrypt.DecryptStr, Assets.Scripts.DataBridge, VirtualReality.Utils.
// The hidden string table is not part of the source; this stands in for it. Nothing is decoded:
// each returns an opaque token made from the id alone ("#" + id).
namespace StringDecrypt
{
    public static class DecryptStr
    {
        public static string ks(int id) => "#" + id;
    }
}

namespace Assets.Scripts
{
    public static class DataBridge
    {
        public static string KX0HrYNeb(int id) => "#" + id;
    }
}

namespace VirtualReality
{
    public static class Utils
    {
        public static string decode(int id) => "#" + id;
    }
}
