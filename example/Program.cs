// The start: does Unity's part for the app's scripts and no more. It builds the scene from the
// project's classes, fills serialized fields as Unity's serializer does, wires the buttons through
// CMenu, wakes and starts the objects and sends the loading directives; then each line of standard
// input names a button to click, one frame runs, and a line tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    private static readonly List<GameObject> scene = new List<GameObject>();
    private static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    private static readonly CMenu menuEvents = new CMenu();

    public static void Main()
    {
        // The ad controller gets the pre-build settings before it wakes.
        GameObject adObject = Make("ADController", null, false);
        adObject.AddComponent<MAdController>().UpdateParameters();
        adObject.SetActive(true);
        Make("ADProvider", null).AddComponent<MADProvider>();

        // Main menu; the back button stands outside it, on the game screen.
        a_MainMenu mainMenu = Make("MainMenu", null).AddComponent<a_MainMenu>();
        mainMenu.MoreGamesLink = "https://example.com/more-games";
        mainMenu.btnBack = MakeButton("Back", null).gameObject;
        Wire(MakeButton("Start", mainMenu.transform), mainMenu.btn_StartGame, mainMenu);
        Wire(MakeButton("MoreGames", mainMenu.transform), mainMenu.btn_moreGames, mainMenu);
        Wire(MakeButton("Exit", mainMenu.transform), mainMenu.btn_Exit, mainMenu);
        Wire(buttons["Back"], mainMenu.btn_BackToMM, mainMenu);

        // Privacy prompt on the read button's object, with the body holding accept and decline.
        GameObject policyObject = Make("Read", null, false);
        buttons["Read"] = policyObject.AddComponent<Button>();
        PrivacyPolicy policy = policyObject.AddComponent<PrivacyPolicy>();
        GameObject body = Make("Body", policyObject.transform);
        Serialize(policy, "body", body);
        Serialize(policy, "btnAccept", MakeButton("Accept", body.transform));
        Serialize(policy, "btnDecline", MakeButton("Decline", body.transform));
        Serialize(policy, "urlPolicy", "https://example.com/privacy");
        policyObject.SetActive(true);

        // Soundboard: 12 sound buttons, 3 page buttons and 15 sounds, every third without a sprite;
        // art and clips are blank placeholders.
        GameObject boardObject = Make("SoundBoard", null);
        boardObject.AddComponent<AudioSource>();
        SoundBoardController board = boardObject.AddComponent<SoundBoardController>();
        board.DefaultSprite = new Sprite { name = "default.png" };
        board.btns = new SoundBoardController.myBtn[15];
        for (int i = 0; i < board.btns.Length; i++)
        {
            board.btns[i].title = "Sound " + (i + 1);
            board.btns[i].snd = new AudioClip { name = $"sound{i + 1}.wav" };
            if (i % 3 != 2)
                board.btns[i].spr = new Sprite { name = $"sound{i + 1}.png" };
        }
        board.btnObjects = new GameObject[12];
        for (int i = 0; i < board.btnObjects.Length; i++)
        {
            int number = i + 1;
            Button button = MakeButton("Sound" + number, boardObject.transform);
            Make("Text", button.transform).AddComponent<Text>();
            Make("Image", button.transform).AddComponent<Image>();
            board.btnObjects[i] = button.gameObject;
            Wire(button, () => board.Btn_PlaySound(number), board);
        }
        board.bottomBtns = new GameObject[3];
        for (int i = 0; i < board.bottomBtns.Length; i++)
        {
            int page = i + 1;
            Button button = MakeButton("Page" + page, boardObject.transform);
            button.gameObject.SetActive(false);
            board.bottomBtns[i] = button.gameObject;
            Wire(button, () => board.RefreshPage(page), board);
        }

        foreach (GameObject obj in scene.ToArray())
            obj.SendMessage("Start");
        foreach (string directive in new[] { "OnStartScreen", "LoadingStart", "OnLoading", "LoadingFinished", "GameLaunch" })
            DockStation.Core.SendDirective(directive);

        Console.WriteLine("Buttons: " + string.Join(", ", buttons.Keys));
        PrintScreen(mainMenu, body, board);

        bool quit = false;
        Application.quitting += () => quit = true;
        Stopwatch clock = Stopwatch.StartNew();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Click(line.Trim());
            Time.unscaledDeltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            foreach (GameObject obj in scene.ToArray())
                obj.SendMessage("Update");
            PrintScreen(mainMenu, body, board);
        }
    }

    private static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        obj.transform.SetParent(parent);
        scene.Add(obj);
        return obj;
    }

    private static Button MakeButton(string name, Transform parent)
    {
        return buttons[name] = Make(name, parent).AddComponent<Button>();
    }

    /// <summary>
    /// Fills a private serialized field, as Unity's serializer does.
    /// </summary>
    private static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The scene's onClick: the button fires a CMenu event of its own name.
    /// </summary>
    private static void Wire(Button button, UnityAction action, UnityEngine.Object owner)
    {
        menuEvents.SubscribeOnEvent(button.name, action, owner);
        menuEvents.AttachEventToButton(button.name, button);
    }

    private static void Click(string name)
    {
        if (!buttons.TryGetValue(name, out Button button))
            Console.WriteLine($"There is no button \"{name}\".");
        else if (!button || !button.gameObject.activeInHierarchy)
            Console.WriteLine($"\"{name}\" is not on the screen.");
        else
            button.onClick.Invoke();
    }

    private static void PrintScreen(a_MainMenu mainMenu, GameObject body, SoundBoardController board)
    {
        List<string> shown = new List<string>();
        foreach (GameObject obj in board.bottomBtns)
            if (obj.activeInHierarchy)
                shown.Add(obj.name);
        foreach (GameObject obj in board.btnObjects)
            if (obj.activeInHierarchy)
                shown.Add($"{obj.name} \"{obj.transform.Find("Text").GetComponent<Text>().text}\" {obj.transform.Find("Image").GetComponent<Image>().sprite.name}");
        Console.WriteLine($"Screen: menu {(mainMenu.gameObject.activeSelf ? "shown" : "hidden")}, privacy prompt {(body && body.activeInHierarchy ? "shown" : "hidden")}; soundboard: {string.Join(", ", shown)}");
    }
}
