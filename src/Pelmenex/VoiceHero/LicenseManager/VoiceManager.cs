using System.Net.Http.Headers;
using System.Net.Http.Json;
using Pelmenex.VoiceHero.LicenseManager.Entities;

namespace Pelmenex.VoiceHero.LicenseManager;

/// <summary>
/// Singleton that activates voices with an access token and keeps the voices the licence server
/// gives for it.
/// </summary>
public class VoiceManager
{
	#region Fields

	private static readonly HttpClient _httpClient = new();
	private ApiVoice[] _cachedVoices = [];

	#endregion

	#region Singleton

	private static readonly Lazy<VoiceManager> _instance = new(() => new VoiceManager());

	public static VoiceManager Instance => _instance.Value;

	private VoiceManager()
	{
	}

	#endregion

	/// <summary>
	/// Asks the licence server which voices the token gives. Throws when the server refuses or
	/// can't be reached; the cached voices then stay as they were.
	/// </summary>
	public async Task InitVoiceAutomatically(string accessToken)
	{
		using var request = new HttpRequestMessage(HttpMethod.Get, ProductData.ApiUrl + "voices");
		request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
		using var response = await _httpClient.SendAsync(request);
		response.EnsureSuccessStatusCode();
		_cachedVoices = await response.Content.ReadFromJsonAsync<ApiVoice[]>() ?? [];
	}

	public ApiVoice[] GetCachedVoices()
	{
		return _cachedVoices;
	}
}
