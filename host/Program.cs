// 起動：dotnet run --project host [-- シーン名]、標準入力から1行ずつコマンドを読む
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the Splash scene boots; otherwise the first argument names it.
        var runner = new Runner(args.Length > 0 ? args[0] : "Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            runner.Command(line);
        }
        // Prefs are saved once, after standard input ends.
        PlayerPrefs.Save();
    }
}
