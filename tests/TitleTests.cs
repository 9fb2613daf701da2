/*
 * Clicks the title screen's start button, then steps the intro in timed holds, checking that each
 * panel appears in turn and the next is not yet shown, until "main" loads.
 */
using UnityEngine;
using Xunit;

// The engine's stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests
{
    private static bool On(string name) => Program.Find(name).activeInHierarchy;

    [Fact]
    public void StartButtonPlaysTheIntroThenLoadsMain()
    {
        // A main-scene test can leave timeScale at 0, which would freeze the intro's waits.
        Time.timeScale = 1f;
        Program.Open("basla");
        Assert.True(On("btnBasla") && On("imageLogo"));
        Assert.False(On("intro1") || On("intro2") || On("merhaba") || On("baskayerde"));
        Assert.True(Program.Find("music").GetComponent<AudioSource>().isPlaying);

        Program.Run("click btnBasla");
        Program.Run("hold 1");
        Assert.False(On("btnBasla") || On("imageLogo"));
        Assert.True(On("intro1") && Program.Find("arastirmaSesi").GetComponent<AudioSource>().isPlaying);

        Program.Run("hold 9");
        Assert.True(On("intro2") && On("merhaba") && !On("intro1") && !On("imdat"));
        string[] panels = { "imdat", "imdatbey", "tabiikievim", "oylemineden", "baskayerde" };
        // Counted from the click, the panels are due at 13, 14, 18, 20 and 22 s, and "main" by 27
        // s.
        float[] waits = { 3, 1, 4, 2, 2 };
        for (int i = 0; i < panels.Length; i++)
        {
            Program.Run("hold " + waits[i]);
            Assert.True(On(panels[i]));
            Assert.True(i + 1 == panels.Length || !On(panels[i + 1]));
        }
        Assert.Equal("basla", Engine.scene);
        Program.Run("hold 5");
        Assert.Equal("main", Engine.scene);
    }
}
