using System.ComponentModel;
using System.Xml.Serialization;

namespace BOSCommon.Client.Data;

public class ConnectionProfile
{
    public string? Name { get; set; }
    public string? ServerAddress { get; set; }
    public string? UserName { get; set; }
    [PasswordPropertyText(true)]
    public string? Password { get; set; }

    /// <summary>
    /// Set by GetServerAddress; not saved.
    /// </summary>
    [XmlIgnore, Browsable(false)]
    public string? CurrentUrl { get; set; }

    /// <summary>
    /// Adds http:// when ServerAddress names no scheme and ends the URL with a slash.
    /// </summary>
    public string GetServerAddress()
    {
        string address = (ServerAddress ?? "").Trim();
        if (!address.Contains("://"))
        {
            address = "http://" + address;
        }
        CurrentUrl = address.EndsWith("/") ? address : address + "/";
        return CurrentUrl;
    }

    public override string ToString()
    {
        return Name ?? "";
    }
}
