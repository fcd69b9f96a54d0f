/*
 * Builds the scene the tests run against and offers helpers to read text and press buttons by
 * hierarchy path. Each load points GAMESTUDIO_DATA at a new temporary directory, resets the engine
 * loop, adds Game and MusicManager to a "Game" object and runs one frame before returning
 * Game.Instance.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests in this collection share one engine and one Game.Instance, so they must run one at a time.
/// </summary>
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}

// 像示例宿主一样搭建场景: 一个 "Game" 物体, 挂 Game (带 GameDataManager, TurnBased) 和 MusicManager
public static class Scene
{
    public static string NewDataDir()
    {
        // A fresh GUID folder per load keeps saved data from one test out of every other.
        string dir = Path.Combine(Path.GetTempPath(), "gamestudio-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAMESTUDIO_DATA", dir);
        return dir;
    }

    public static Game Load(bool newDataDir = true)
    {
        if (newDataDir)
        {
            NewDataDir();
        }
        // The loop is reset before any object is created so nothing from an earlier test is
        // carried into the new frame.
        EngineLoop.Reset();
        GameObject go = new GameObject("Game");
        go.AddComponent<Game>();
        go.AddComponent<MusicManager>();
        EngineLoop.RunFrame();
        return Game.Instance;
    }

    // 新游戏: 新手指引四步, 工作室名 (null 时随机起名), 确定
    public static Game NewGame(string name = null, bool newDataDir = true)
    {
        Game game = Load(newDataDir);
        game.MainUI.Begin();
        for (int i = 0; i < 4; i++)
        {
            game.PopBox.BtnClickEvent(0);
        }
        if (name == null)
        {
            game.InputUI.RandomName();
        }
        else
        {
            // Setting the text alone, with no edit event, is enough for the confirm button to read
            // the name.
            GameObject.Find("Game/inputUI/plane/inputNode/InputField").GetComponent<InputField>().text = name;
        }
        game.InputUI.BtnClickEvent(0);
        return game;
    }

    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    // 按下按钮: 成为当前选中的物体, 然后触发 onClick
    public static void Press(string path)
    {
        GameObject go = GameObject.Find(path);
        EventSystem.current.SetSelectedGameObject(go);
        go.GetComponent<Button>().onClick.Invoke();
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame();
        }
    }
}
