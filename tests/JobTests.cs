using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one shared world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/jobs.md, each through the scene that MainScene builds.</summary>
public class JobTests
{
    // A fresh start from cleared (or the given) saved settings and a fixed seed.
    static UI Open(params string[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (string key in saved)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        Random.InitState(1);
        Time.timeScale = 1;
        Engine.Press(false);
        MainScene.Open();
        return UI._instance;
    }

    [Fact]
    public void TutorialShowsEachStepOnAFirstRunAndTheFifthClickStartsTheRound()
    {
        UI ui = Open();
        Engine.Click("Start");
        Assert.True(ui.LearnText.gameObject.activeSelf);
        Engine.Click("Start");
        Assert.True(ui.l2.activeSelf);
        Assert.Equal("点 击 任 意 继 续", ui.StartBtn.GetComponent<Text>().text);
        Engine.Click("Start");
        Assert.True(ui.l3.activeSelf && !ui.l2.activeSelf);
        Engine.Click("Start");
        Assert.True(ui.l4.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Teach"));
        Assert.False(GameManager._instance.GameState);
        Engine.Click("Start");
        Assert.True(GameManager._instance.GameState);
        Assert.False(ui.FirstView.gameObject.activeSelf);
    }
}
