/*
 * Login answer; BOSServer.Server sends Status "OK", "LoginError" or "ConfigurationLoading".
 */
namespace BOSCommon.Services.Result;

public class LoginResult
{
    public string? Status { get; set; }
}
