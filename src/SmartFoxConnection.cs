using Sfs2X;

/// <summary>
/// Keeps the SmartFox connection across scene loads, so a new SFSManagerController reuses it.
/// </summary>
public static class SmartFoxConnection
{
    public static SmartFox Connection { get; set; }

    public static bool IsInitialized
    {
        get { return Connection != null; }
    }
}
