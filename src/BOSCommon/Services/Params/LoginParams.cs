/*
 * Fields of a login request: device, user name, password and the PreventSession flag.
 */
namespace BOSCommon.Services.Params;

public class LoginParams
{
    public string? DeviceName { get; set; }
    public string? Password { get; set; }
    public string? UserName { get; set; }
    public bool PreventSession { get; set; }
}
