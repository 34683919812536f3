// Unityの役をする実行部：シーンを登録して起動し、フレームを回し、入力コマンドを読む
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Runner
{
    /// <summary>
    /// Simulated time per frame: Wait and Drag turn seconds into frames by dividing by this, so one
    /// second is 50 frames.
    /// </summary>
    const float FrameSeconds = 0.02f;

    public Runner(string scene)
    {
        // Engine state is cleared first, then both scene sets register, and only then is the named
        // scene booted, so it can come from either set.
        Engine.Reset();
        MenuScenes.Register();
        GameScenes.Register();
        Engine.Boot(scene);
    }

    // 1行のコマンドを実行する（# 以降はコメント）
    public void Command(string line)
    {
        // Everything from the first # on is dropped, so a line holding only a comment splits into
        // no words and is ignored.
        int hash = line.IndexOf('#');
        if (hash >= 0)
        {
            line = line.Substring(0, hash);
        }
        // A null separator array splits on any whitespace, and dropping empty entries lets words
        // be separated by several spaces or tabs.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        switch (w[0])
        {
            case "click":
                // The optional third word picks the nth matching button, counting from 1.
                Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                break;
            case "tap":
                // A tap is a zero-second drag at one point: Drag then uses one step, so the mouse
                // is held for two frames and released in a third.
                Drag(F(w[1]), F(w[2]), F(w[1]), F(w[2]), 0);
                break;
            case "drag":
                Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), F(w[5]));
                break;
            case "type":
                var field = Find<InputField>(w[1]);
                if (field != null)
                {
                    // Words after the path are rejoined with single spaces, so runs of spaces or
                    // tabs in the typed text become one space.
                    field.text = string.Join(" ", w.Skip(2));
                }
                Frame();
                break;
            case "slide":
                var slider = Find<Slider>(w[1]);
                if (slider != null)
                {
                    slider.value = F(w[2]);
                }
                Frame();
                break;
            case "wait":
                Wait(F(w[1]));
                break;
            case "show":
                Show();
                break;
            default:
                Engine.Log("unknown command: " + w[0]);
                break;
        }
    }

    public void Wait(float seconds)
    {
        // Frames are rounded from seconds: 0.1 runs 5 frames, and anything below 0.01 runs none.
        for (int i = 0; i < Mathf.RoundToInt(seconds / FrameSeconds); i++)
        {
            Frame();
        }
    }

    void Frame()
    {
        Engine.Frame();
    }

    // マウスを押し、移動し、離す
    void Drag(float x1, float y1, float x2, float y2, float seconds)
    {
        // The mouse is pressed for steps+1 frames, from start (i=0) to end (i=steps); drag 10 10
        // 50 10 0.1 gives 5 steps, pressed at x 10, 18, 26, 34, 42, 50, then released at 50.
        int steps = Math.Max(1, Mathf.RoundToInt(seconds / FrameSeconds));
        for (int i = 0; i <= steps; i++)
        {
            Input.SetMouse(true, Vector3.Lerp(new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), (float)i / steps));
            Frame();
        }
        Input.SetMouse(false, new Vector3(x2, y2, 0));
        Frame();
    }

    void Click(string path, int nth)
    {
        var button = Find<Button>(path, nth);
        if (button == null)
        {
            return;
        }
        // A disabled or non-interactable button is logged instead of invoked, and the frame still
        // runs.
        if (!button.interactable || !button.enabled)
        {
            Engine.Log("(" + Engine.PathOf(button.gameObject) + " is not interactable)");
        }
        else
        {
            // Handler exceptions are logged by type and message, so one failing click does not end
            // the command loop.
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Engine.Log(e.GetType().Name + ": " + e.Message);
            }
        }
        // Reached only when a button was found; a missing path logs from Find and runs no frame.
        Frame();
    }

    // パスの末尾が一致する、表示中の nth 番目のコンポーネント
    T Find<T>(string path, int nth = 1) where T : Component
    {
        foreach (var go in Engine.Objects)
        {
            string p = Engine.PathOf(go);
            // nth is counted down only by active objects that carry a T and whose path equals path
            // or ends with "/" + path, so "Ok" matches "Canvas/Ok" but not "Canvas/BigOk", and nth
            // 2 skips the first match in Engine.Objects order.
            if (go.activeInHierarchy && (p == path || p.EndsWith("/" + path)) && go.GetComponent<T>() != null && --nth == 0)
            {
                return go.GetComponent<T>();
            }
        }
        Engine.Log("no active " + typeof(T).Name + " at " + path);
        return null;
    }

    // 画面の内容を表示する（描画は無いので、カメラと描かれる物は位置で示す）
    public void Show()
    {
        var camera = Camera.main;
        if (camera != null)
        {
            Engine.Log(Engine.PathOf(camera.gameObject) + " [camera]: " + camera.transform.position);
        }
        // Only root objects start the walk; the recursive overload reaches children in transform
        // order.
        foreach (var go in Engine.Objects.Where(o => o.transform.parent == null).ToList())
        {
            Show(go, false);
        }
    }

    void Show(GameObject go, bool ui)
    {
        // An inactive object hides its whole subtree.
        if (!go.activeInHierarchy)
        {
            return;
        }
        string p = Engine.PathOf(go);
        // Once an object has a Canvas, it and everything under it count as UI, so their Renderers
        // are not reported as drawn.
        ui = ui || go.GetComponent<Canvas>() != null;
        if (!ui && go.GetComponent<Renderer>() != null)
        {
            Engine.Log(p + " [drawn]: " + go.transform.position);
        }
        var text = go.GetComponent<Text>();
        if (text != null)
        {
            Engine.Log(p + ": \"" + text.text + "\"");
        }
        var input = go.GetComponent<InputField>();
        if (input != null)
        {
            Engine.Log(p + " [input]: \"" + input.text + "\"");
        }
        var slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            Engine.Log(p + " [slider]: " + slider.value.ToString(CultureInfo.InvariantCulture));
        }
        var button = go.GetComponent<Button>();
        if (button != null)
        {
            Engine.Log(p + (button.interactable ? " [button]" : " [button, not interactable]"));
        }
        var image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            Engine.Log(p + " [image]: " + image.sprite.name);
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, ui);
        }
    }

    static float F(string s)
    {
        // The invariant culture keeps a dot as the decimal mark whatever the machine locale;
        // unparsable text throws FormatException out of Command.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
