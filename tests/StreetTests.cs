using UnityEngine;
using Xunit;

public class StreetTests
{
    /// <summary>
    /// Program.Find gives null for a name not in the scene, so this throws rather than returning
    /// false; checks on objects that may be absent call Find directly.
    /// </summary>
    private static bool On(string name) => Program.Find(name).activeInHierarchy;

    private static float Fear(karakter k) => k.healthImage.transform.localScale.x;

    private static karakter OpenMain()
    {
        // A game-over leaves timeScale at 0, which stops time and coroutines, so it is reset
        // before the scene is rebuilt.
        Time.timeScale = 1f;
        Program.Open("main");
        return Program.Player;
    }

    // After a game-over: the poop 0.7 behind the character, the screen at the camera, only its retry
    // button, the character put away and time frozen.
    private static void AssertGameOver(karakter k, string screen, string button)
    {
        // BuildMain destroys the prefab itself, so this name can only match a copy made by
        // Instantiate.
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
        // These are the positions BuildMain gives, so a retry must restore each one exactly.
        Assert.Equal(new Vector3(5, -3, 0), k.transform.position);
        Assert.Equal(new Vector3(0, 0, -1), k.mainCamera.transform.position);
        Assert.Equal(new Vector3(-20, -3, 0), k.kopek.transform.position);
        Assert.Equal(new Vector3(0, -3, 0), k.dolmus.transform.position);
        Assert.Equal(new Vector3(10, -4, 0), k.araba1.transform.position);
    }

    [Fact]
    public void FullFearBarEndsTheRoundAndItsRetryPutsItBack()
    {
        karakter k = OpenMain();
        Program.Run("hold 6.5");
        // Open runs one frame and each frame adds 0.5 from 80: after 6.5 s, that is 80 + 0.5 × 391
        // = 275.5, and 30 more frames give 290.5, crossing 287.
        Assert.True(Fear(k) < 287f);
        Program.Run("hold 0.5");
        Assert.True(Fear(k) >= 287f);
        Program.Run("hold 2");
        AssertGameOver(k, "gameOverSicti", "btnFinisTekrar");

        Program.Run("click btnFinisTekrar");
        AssertRoundBack(k);
    }

    [Fact]
    public void BarsWidenEveryFrameAndFullPowerEmptiesThem()
    {
        karakter k = OpenMain();
        Program.Run("hold 1 E");
        // One frame from Open plus 60 held: fear is 80.5 + 30 = 110.5 and power is 1.8 + 48 =
        // 49.8.
        Assert.Equal(80.5f + 0.5f * 60, Fear(k));
        Assert.Equal(1.8f + 0.8f * 60, k.powerImage.transform.localScale.x, 3);
        Assert.False(k.osurukSesi.isPlaying || On("superGucUyari"));
        Program.Run("hold 3");
        Assert.True(On("superGucUyari"));
        Program.Run("hold 0.1 E");
        Assert.True(k.osurukSesi.isPlaying && !On("superGucUyari"));
        // After the emptying, both bars are at 1 plus a single frame's growth.
        Assert.Equal(1f + 0.5f, Fear(k));
        Assert.Equal(1f + 0.8f, k.powerImage.transform.localScale.x);
    }

    [Fact]
    public void WalkingStopsAtTheStartOnTheRightAndFinishesAtMinus40()
    {
        karakter k = OpenMain();
        Program.Run("hold 1 D");
        Assert.Equal(5f, k.transform.position.x);
        Assert.Equal(0f, k.mainCamera.transform.position.x);
        Assert.True(k.transform.localScale.x < 0f);
        Assert.DoesNotContain("ihih", AudioSource.played);
        Program.Run("hold 0.1");
        Assert.Contains("ihih", AudioSource.played);
        Assert.Equal("karakter_idle", k.karakterAnim.state);

        Program.Run("hold 2 A E");
        // 120 frames taking x from 5 to -1 is 0.05 a frame, 3 a second, and the camera moves the
        // same 6.
        Assert.Equal(-1f, k.transform.position.x, 3);
        Assert.Equal(-6f, k.mainCamera.transform.position.x, 3);
        Program.Run("hold 13.1 A E");
        // 13.1 s at 3 a second would reach -40.3, so -40 is a stop, and the camera ends at -37,
        // where the end screen is placed.
        Assert.Equal(-40f, k.transform.position.x);
        Assert.Equal(-37f, k.mainCamera.transform.position.x);
        Assert.True(On("oyunBittiScreen"));
        Assert.Equal(-37f, k.oyunBittiScreen.transform.position.x);
        Assert.True(k.mutluson.isPlaying && !k.music.isPlaying);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void JumpPushesUpOncePerHalfSecondAndTheAirKeepsTheDrift()
    {
        karakter k = OpenMain();
        Vector2 upward = new Vector2(0, 15000);
        Program.Run("hold 1 D");
        Program.Run("hold 0.1 Space");
        Assert.Equal("karakter_jump", k.karakterAnim.state);
        Assert.Equal(upward, k.GetComponent<Rigidbody2D>().totalForce);
        Program.Run("hold 0.1");
        Assert.Equal("karakter_idle", k.karakterAnim.state);
        Program.Run("hold 0.1 Space");
        // This press comes 0.2 s after the first and adds no force; the next, 0.8 s after, adds a
        // second push.
        Assert.Equal(upward, k.GetComponent<Rigidbody2D>().totalForce);
        Program.Run("hold 0.5");
        Program.Run("hold 0.1 Space");
        Assert.Equal(upward + upward, k.GetComponent<Rigidbody2D>().totalForce);

        // In the air, in the place of the physics that the stand-in doesn't run: A doesn't walk
        // left, the character and the camera drift right, the way it faces.
        k.transform.position = new Vector3(5, 0, 0);
        Program.Run("hold 1 A");
        Assert.Equal(8f, k.transform.position.x, 3);
        Assert.Equal(3f, k.mainCamera.transform.position.x, 3);
    }

    [Fact]
    public void DogBarkScaresAndEndsARoundWithAHighBar()
    {
        karakter k = OpenMain();
        // At 3 a second, 3.3 s takes x to -4.9, within the 0.5 trigger reach of kopekTrigger at
        // -5.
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

        // The retry keeps the power ready, so E empties the bar and the bark adds 180 to it, ending nothing.
        Program.Run("hold 5 A E");
        Program.Run("hold 0.5 A");
        Assert.Equal("kopek_hav", k.kopekAnim.state);
        Assert.Equal(1f + 0.5f * 30 + 180f, Fear(k));
        Program.Run("hold 3");
        Assert.True(k.gameObject.activeSelf && !On("gameOverKopek"));
    }

    [Fact]
    public void MinibusHonksAndEndsARoundWithAHighBar()
    {
        karakter k = OpenMain();
        Program.Run("hold 6 A E");
        // 8.5 s of walking takes x from 5 to -20.5, within reach of kornaTrigger at -20.
        Program.Run("hold 2.5 A");
        Assert.True(On("dolmus") && !On("kornaTrigger") && k.dolmus.transform.position.x < 0f);
        Program.Run("hold 3.5");
        Assert.True(k.korna.isPlaying && k.dolmus.transform.position.x <= -23f);
        Program.Run("hold 3");
        AssertGameOver(k, "gameOverDolmus", "btnDolmusTekrar");

        Program.Run("click btnDolmusTekrar");
        AssertRoundBack(k);
        Assert.True(On("kornaTrigger") && !On("dolmus"));
    }

    [Fact]
    public void CarsDriveApartFiveASecond()
    {
        karakter k = OpenMain();
        float araba1 = k.araba1.transform.position.x;
        float araba2 = k.araba2.transform.position.x;
        Program.Run("hold 1");
        // Sixty frames move araba1 5 left and araba2 5 right.
        Assert.Equal(araba1 - 5f, k.araba1.transform.position.x, 3);
        Assert.Equal(araba2 + 5f, k.araba2.transform.position.x, 3);
    }
}
