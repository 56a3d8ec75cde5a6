using System.Xml.Serialization;
using BOSCommon.Client.Data;

namespace BOSClient;

/// <summary>
/// Kept in BOSClient/Settings.xml in the user's application-data folder. Public mode and the
/// logout password are set by editing that file.
/// </summary>
public class ClientSettings
{
    public bool EnablePublicMode { get; set; }
    public string? LogoutPassword { get; set; }
    public List<ConnectionProfile> Profiles { get; set; } = new();

    private static string FilePath
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BOSClient", "Settings.xml"); }
    }

    /// <summary>
    /// A missing file gives the defaults and no profiles.
    /// </summary>
    public static ClientSettings Load()
    {
        if (!File.Exists(FilePath))
        {
            return new ClientSettings();
        }
        using FileStream stream = File.OpenRead(FilePath);
        return (ClientSettings)new XmlSerializer(typeof(ClientSettings)).Deserialize(stream);
    }

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        using FileStream stream = File.Create(FilePath);
        new XmlSerializer(typeof(ClientSettings)).Serialize(stream, this);
    }
}
