using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using System.ServiceModel.Security;
using System.Text;
using BOSCommon.Client.Data;
using BOSCommon.Services.Params;
using BOSCommon.Services.Result;
using Newtonsoft.Json;
using NuGet.Versioning;

namespace BOSCommon.Client.Common;

/// <summary>
/// Calls the BOS server over HTTP at the profile's CurrentUrl.
/// </summary>
public class WebClient
{
    private readonly HttpClient mHttpClient;

    public WebClient(ConnectionProfile profile)
    {
        mHttpClient = new HttpClient { BaseAddress = new Uri(profile.CurrentUrl!) };
    }

    /// <summary>
    /// Null where the server has no such call, as an older server.
    /// </summary>
    public async Task<SemanticVersion?> GetServerSemanticVersion(CancellationToken cancellationToken)
    {
        string? version = await Send(HttpMethod.Get, "GetServerSemanticVersion", null, cancellationToken);
        return version == null ? null : SemanticVersion.Parse(version);
    }

    public async Task<string> GetServerVersion(CancellationToken cancellationToken)
    {
        return await Send(HttpMethod.Get, "GetServerVersion", null, cancellationToken) ?? "";
    }

    public async Task<LoginResult?> Login(LoginParams loginParams, CancellationToken cancellationToken)
    {
        return JsonConvert.DeserializeObject<LoginResult>(await Send(HttpMethod.Post, "Login", loginParams, cancellationToken) ?? "");
    }

    /// <summary>
    /// Returns the answer's text, or null for 404. A failed secure handshake throws
    /// SecurityNegotiationException; any other failure throws as well.
    /// </summary>
    private async Task<string?> Send(HttpMethod method, string call, object? body, CancellationToken cancellationToken)
    {
        HttpRequestMessage request = new(method, call);
        if (body != null)
        {
            request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        }
        try
        {
            using HttpResponseMessage response = await mHttpClient.SendAsync(request, cancellationToken);
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
        catch (HttpRequestException e) when (e.InnerException is AuthenticationException)
        {
            throw new SecurityNegotiationException(e.Message, e);
        }
    }
}
