// Stand-ins for the hidden-string helpers the code calls in the global namespace: EncryptedStrings,
// EncryptedString, StringPool, StringTable, StringXor, GlobalData.funsOther, LanguageManager, Util,
// vjiDFD3Y1169fG0G7imq2. The hidden string table is not part of the source; this stands in for it.
// Nothing is decoded: an id comes back as an opaque token made from the id alone ("#" + id), and a
// literal string argument comes back unchanged.

public static class EncryptedStrings
{
    public static string Get(int id) => "#" + id;
}

public static class EncryptedString
{
    public static string Decrypt(int id) => "#" + id;
}

public static class StringPool
{
    public static string Get(int id) => "#" + id;
}

public static class StringTable
{
    public static string Get(int id) => "#" + id;
}

public static class StringXor
{
    public static string Decode(int id) => "#" + id;
}

public static class GlobalData
{
    public static class funsOther
    {
        public static string getString(int id) => "#" + id;
    }
}

/// <summary>Same table as DyyVDbaRvM1YfIq9il.KX0HrYNeb (the ids coincide), so the same token.</summary>
public static class LanguageManager
{
    public static string GetTextById(int id) => "#" + id;
}

/// <summary>Takes its id as a literal string: the literal comes back unchanged.</summary>
public static class Util
{
    public static string GetLabStr(string s) => s;
}

/// <summary>Takes an encoded literal: the literal comes back unchanged.</summary>
public static class vjiDFD3Y1169fG0G7imq2
{
    public static string viZh86dQr3(string s) => s;
}
