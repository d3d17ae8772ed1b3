using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays MainScene for the tests the way the start's typed commands do.</summary>
static class Scene
{
    public static GameManager Game => GameManager._instance;

    /// <summary>A fresh start from cleared settings, or these saved as 1, and a fixed seed.</summary>
    public static UI Open(params string[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (string key in saved)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        UnityEngine.Random.InitState(1);
        Time.timeScale = 1;
        Engine.Press(false);
        MainScene.Open();
        return UI._instance;
    }

    /// <summary>A round started with the tutorial already seen.</summary>
    public static UI Round()
    {
        UI ui = Open("Teach");
        Engine.Click("Start");
        Engine.Frame();
        return ui;
    }

    /// <summary>Puts the object where the player's ball is and lets the physics step find it.</summary>
    public static void Touch(GameObject obj)
    {
        obj.transform.position = Game.BallPlayer.position;
        Engine.Frame();
    }

    /// <summary>A pooled object handed out and past its Start.</summary>
    public static GameObject Take(Func<GameObject> get)
    {
        GameObject obj = get();
        Engine.Frame();
        return obj;
    }

    public static GameObject WhiteBall(bool big)
    {
        GameObject ball;
        do
        {
            ball = Take(BallPool._instance.GetWhiteBall);
        }
        while (ball.transform.localScale.x > 0.5f != big);
        return ball;
    }

    /// <summary>A power-up of that kind; a reused one keeps the kind it had first.</summary>
    public static GameObject Prop(int kind)
    {
        Game.RandProp = kind;
        GameObject prop;
        do
        {
            prop = Take(BallPool._instance.GetProp);
        }
        while (prop.tag != "skill" + kind);
        return prop;
    }

    public static int Number(GameObject ball)
    {
        return int.Parse(ball.transform.Find("NumText").GetComponent<TextMesh>().text);
    }

    public static string Popup()
    {
        return GameObject.Find("AddScore")?.GetComponent<TextMesh>().text;
    }

    /// <summary>The ball's speed away from the center.</summary>
    public static float Outward()
    {
        Vector2 away = (Game.BallPlayer.position - Game.Center.position).normalized;
        return away.x * Game.RiBall.velocity.x + away.y * Game.RiBall.velocity.y;
    }

    /// <summary>How far the object turned round the center, in degrees, while the action ran.</summary>
    public static float Turn(Transform obj, Action action)
    {
        double before = Math.Atan2(obj.position.y, obj.position.x);
        action();
        double turn = (Math.Atan2(obj.position.y, obj.position.x) - before) * 180 / Math.PI;
        return (float)((turn + 540) % 360 - 180);
    }

    /// <summary>What the action printed.</summary>
    public static string Output(Action action)
    {
        TextWriter screen = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(screen);
        }
        return printed.ToString();
    }
}
