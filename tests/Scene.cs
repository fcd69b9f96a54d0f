using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}

// 像示例宿主一样搭建场景: 一个 "Game" 物体, 挂 Game (带 GameDataManager, TurnBased) 和 MusicManager
public static class Scene
{
    public static string NewDataDir()
    {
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
        EngineLoop.Reset();
        GameObject go = new GameObject("Game");
        go.AddComponent<Game>();
        go.AddComponent<MusicManager>();
        EngineLoop.RunFrame();
        return Game.Instance;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame();
        }
    }
}
