namespace OBRORIO
{
    /// <summary>
    /// Older names of the roles, compared with OBRORIO_Utility.L_UseType: Local is the teacher's
    /// own machine and Server the teacher's role; both are OBRORIO_Utility.UserType.Server.
    /// </summary>
    public static class UseType
    {
        public const OBRORIO_Utility.UserType Local = OBRORIO_Utility.UserType.Server;
        public const OBRORIO_Utility.UserType Server = OBRORIO_Utility.UserType.Server;
    }
}
