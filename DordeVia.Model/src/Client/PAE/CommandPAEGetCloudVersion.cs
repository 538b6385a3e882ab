namespace DordeVia.Model.Client.PAE
{
    /// <summary>
    /// Has no members and is internal, so nothing outside this assembly can use it.
    /// </summary>
    internal class CommandPAEGetCloudVersion
    {
    }
}
