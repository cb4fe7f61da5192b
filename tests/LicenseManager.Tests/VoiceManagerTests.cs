using System.Net;
using System.Net.Sockets;
using Pelmenex.VoiceHero.LicenseManager;
using Xunit;

namespace LicenseManager.Tests;

public class VoiceManagerTests
{
	[Fact]
	public async Task LicenseServerRefusesTheTokenAndNoVoiceIsCached()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		var url = $"http://localhost:{((IPEndPoint)probe.LocalEndpoint).Port}/";
		probe.Stop();
		using var server = LicenseServer.Program.Start(url);
		// ApiUrl reads this on every call.
		Environment.SetEnvironmentVariable("LICENSE_API_URL", url);

		var ex = await Assert.ThrowsAsync<HttpRequestException>(() => VoiceManager.Instance.InitVoiceAutomatically("token"));

		Assert.Equal(HttpStatusCode.Forbidden, ex.StatusCode);
		Assert.Empty(VoiceManager.Instance.GetCachedVoices());
	}
}
