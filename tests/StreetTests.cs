using UnityEngine;
using Xunit;

public class StreetTests
{
    private static bool On(string name) => Program.Find(name).activeInHierarchy;

    private static float Fear(karakter k) => k.healthImage.transform.localScale.x;

    private static karakter Main()
    {
        Time.timeScale = 1f;
        Program.Open("main");
        return Program.Player;
    }

    // After a game-over: the poop 0.7 behind the character, the screen at the camera, only its retry
    // button, the character put away and time frozen.
    private static void AssertGameOver(karakter k, string screen, string button)
    {
        GameObject poop = Program.Find("prebPoop(Clone)");
        Assert.Equal(k.transform.position.x + 0.7f, poop.transform.position.x, 3);
        Assert.True(On(screen));
        Assert.Equal(k.mainCamera.transform.position.x, Program.Find(screen).transform.position.x);
        foreach (string other in new[] { "gameOverKopek", "gameOverDolmus", "gameOverSicti" })
        {
            Assert.True(other == screen || !On(other));
        }
        foreach (string retry in new[] { "btnKopekTekrar", "btnDolmusTekrar", "btnFinisTekrar" })
        {
            Assert.Equal(retry == button, On(retry));
        }
        Assert.False(k.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    // After a retry: the round as at its start, with the bar at 80.
    private static void AssertRoundBack(karakter k)
    {
        Assert.Equal(80f, Fear(k));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Program.Find("prebPoop(Clone)"));
        Assert.False(On("canvasAgain") || On("gameOverKopek") || On("gameOverDolmus") || On("gameOverSicti"));
        Assert.True(k.gameObject.activeSelf && On("kopekTrigger"));
        Assert.Equal(new Vector3(5, -3, 0), k.transform.position);
        Assert.Equal(new Vector3(0, 0, -1), k.mainCamera.transform.position);
        Assert.Equal(new Vector3(-20, -3, 0), k.kopek.transform.position);
        Assert.Equal(new Vector3(0, -3, 0), k.dolmus.transform.position);
        Assert.Equal(new Vector3(10, -4, 0), k.araba1.transform.position);
    }

    [Fact]
    public void FullFearBarEndsTheRoundAndItsRetryPutsItBack()
    {
        karakter k = Main();
        Program.Run("hold 6.5");
        Assert.True(Fear(k) < 287f);
        Program.Run("hold 0.5");
        Assert.True(Fear(k) >= 287f);
        Program.Run("hold 2");
        AssertGameOver(k, "gameOverSicti", "btnFinisTekrar");

        Program.Run("click btnFinisTekrar");
        AssertRoundBack(k);
    }

    [Fact]
    public void DogBarkScaresAndEndsARoundWithAHighBar()
    {
        karakter k = Main();
        Program.Run("hold 3.3 A");
        Assert.True(On("kopek") && !On("kopekTrigger"));
        Assert.Equal("kopek_walk", k.kopekAnim.state);
        Program.Run("hold 2 A");
        Assert.Equal("kopek_hav", k.kopekAnim.state);
        Assert.True(k.havhav.isPlaying && k.kopek.transform.position.x >= -10f);
        Program.Run("hold 3");
        AssertGameOver(k, "gameOverKopek", "btnKopekTekrar");

        Program.Run("click btnKopekTekrar");
        AssertRoundBack(k);
        Assert.False(On("kopek"));

        // The retry keeps the full power, so E empties the bar and the bark adds 180 to it, ending nothing.
        Program.Run("hold 5 A E");
        Program.Run("hold 0.5 A");
        Assert.Equal("kopek_hav", k.kopekAnim.state);
        Assert.Equal(1f + 0.5f * 30 + 180f, Fear(k));
        Program.Run("hold 3");
        Assert.True(k.gameObject.activeSelf && !On("gameOverKopek"));
    }
}
