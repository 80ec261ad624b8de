namespace Pridelio.ActivationTool.Core
{
    /// <summary>
    /// One activated installation: its id at the licence server and the path of its licence file.
    /// </summary>
    internal class Installation
    {
        internal Installation(int installationId, string path)
        {
            InstallationId = installationId;
            Path = path;
        }

        internal int InstallationId { get; private set; }

        internal string Path { get; private set; }
    }
}
