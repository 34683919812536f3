// テスト用：新しい保存先で host の Runner を起動し、ログと画面を読む
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each Play points the host at a fresh temp folder through PERSISTENT_DATA_PATH, sets LANG and
/// routes Engine.Output into Log. All three are process-wide, so parallel test runs are disabled.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly List<string> Log = new List<string>();
    public readonly string Dir;
    public Runner Runner;

    public Play(string lang = "en")
    {
        Dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Dir);
        Environment.SetEnvironmentVariable("LANG", lang);
        Engine.Output = Log.Add;
    }

    // シーンから起動する
    public Play Start(string scene = "Splash")
    {
        // Runner is replaced, not reset, so a test can restart any scene over the same save
        // folder.
        Runner = new Runner(scene);
        return this;
    }

    // コマンドを順に実行する
    public Play Do(params string[] commands)
    {
        foreach (var c in commands)
        {
            Runner.Command(c);
        }
        return this;
    }

    // show の出力
    public string Screen()
    {
        // Only the lines Show writes are returned. They are then removed, so Logged and Log counts
        // see just the game's own output.
        int from = Log.Count;
        Runner.Show();
        string screen = string.Join("\n", Log.Skip(from));
        Log.RemoveRange(from, Log.Count - from);
        return screen;
    }

    // バックエンドのクラスに他プレイヤーの記録を置く
    public Play Seed(string className, string json)
    {
        Directory.CreateDirectory(Path.Combine(Dir, "ncmb"));
        File.WriteAllText(Path.Combine(Dir, "ncmb", className + ".json"), json);
        return this;
    }

    public string Backend(string className)
    {
        string path = Path.Combine(Dir, "ncmb", className + ".json");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    // 条件が成り立つまでフレームを回す（最大 seconds 秒）
    public bool Until(Func<bool> condition, float seconds)
    {
        // This polls every 0.1 simulated seconds: 60 seconds gives at most 600 waits. The
        // condition is checked once more after the loop.
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
        {
            Runner.Wait(0.1f);
        }
        return condition();
    }

    public bool Logged(string part)
    {
        return Log.Any(l => l.Contains(part));
    }

    // 名前を登録してゲームセンターまで進む
    public Play ToGameCenter(string name = "Alice")
    {
        // Goes from the splash through the title tap and name entry.
        Start().Do("wait 4", "tap 450 800", "wait 2", "type NameField " + name, "click Done", "wait 1");
        return this;
    }

    // 名前の登録を済ませ、ゲームセンターの一覧からゲームを始める（タイトル画面まで）
    public Play ToGame(int id)
    {
        EncryptedPlayerPrefs.SaveString("UserName", "Alice");
        // Boxes are counted from 1, so game id 0 is box 1.
        Start("GameCenter").Do("wait 0.1", "click GameBox(Clone) " + (id + 1), "wait 0.3", "click GoGame", "wait 1");
        return this;
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        // Deletes the save folder together with its prefs and ncmb files.
        Directory.Delete(Dir, true);
    }
}
