namespace DirectoryHelper.ImportManager
{
    /// <summary>
    /// The trailing comments show the name shape each member produces.
    /// </summary>
    public enum UserNameTemplate
    {
        sAMAccountName, //first.last
        CN, //first m. last
        SNGN, //first m
        SN //first
    };
}
