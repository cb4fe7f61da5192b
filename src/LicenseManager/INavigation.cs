/*
 * Screen switches the pages call; ToPlayer carries the voices to list.
 */
using Pelmenex.VoiceHero.LicenseManager.Entities;

namespace LicenseManager;
public interface INavigation
{
	void ToLoadingScreen();
	void ToPlayer(ApiVoice[] voices);
	void ToTokenScreen();
}
