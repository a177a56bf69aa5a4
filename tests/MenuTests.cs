// Start-up and menu jobs (J01, J02, ...), driven from the host's scenes as a player would.
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void J01_StartGoesFromLogoToMainMenuWithSavedStats() => Sandbox.Run(() =>
    {
        PlayerPrefs.SetInt("PLAYER_GEMS", 12);
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 340);
        Host.Boot();
        Assert.Equal("GameFinal", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        string screen = Host.Show();
        Assert.Contains("labGems: 12", screen);
        Assert.Contains("labHappiness: 340", screen);
    });
}
