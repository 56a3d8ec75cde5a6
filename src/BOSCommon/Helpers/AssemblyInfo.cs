using System.Reflection;

namespace BOSCommon.Helpers;

/// <summary>
/// Reads the assembly that holds this code, not the entry assembly.
/// </summary>
public class AssemblyInfo
{
    private readonly Assembly mAssembly = typeof(AssemblyInfo).Assembly;

    public string GetInstalledVersion()
    {
        return mAssembly.GetName().Version.ToString(3);
    }

    public string GetAssemblyTitle()
    {
        return mAssembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? "";
    }
}
