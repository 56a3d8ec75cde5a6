/*
 * One shared AssemblyInfo, which ClientForm uses for its window title.
 */
namespace BOSCommon.Helpers;

public static class Instance
{
    public static readonly AssemblyInfo AssemblyInfo = new();
}
