/*
 * Tests the main menu, the privacy prompt, the soundboard and the CMenu event hub by building each
 * one as a scene would, pressing its buttons through onClick and checking active flags, component
 * values, PlayerPrefs and the captured console output. Each test uses the SceneTest helpers to
 * make objects, fill private fields and wire buttons to CMenu events. MakePrompt and MakeBoard
 * assemble the prompt and soundboard hierarchies. MakeBoard runs Start itself, so a board comes
 * back already showing its first page.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class AppTests : SceneTest
{
    [Fact]
    public void MainMenuStartsGameComesBackOpensMoreGamesAndExits()
    {
        // The ad controller is made and started from the Config settings before any menu button is
        // pressed, because the Start press is expected to print an interstitial line.
        MakeAdController(Config);
        a_MainMenu menu = Make("MainMenu").AddComponent<a_MainMenu>();
        menu.MoreGamesLink = "https://games.test";
        CMenu events = new CMenu();

        // Each button fires the CMenu event of its own name. Start hides the menu object and Back
        // shows it again.
        Wire(events, "Start", menu.btn_StartGame, menu).onClick.Invoke();
        Assert.Contains("interstitial shown", Printed);
        Assert.False(menu.gameObject.activeSelf);

        Wire(events, "Back", menu.btn_BackToMM, menu).onClick.Invoke();
        Assert.True(menu.gameObject.activeSelf);

        Wire(events, "MoreGames", menu.btn_moreGames, menu).onClick.Invoke();
        Assert.Contains("Browser opens https://games.test", Printed);
        Wire(events, "Exit", menu.btn_Exit, menu).onClick.Invoke();
        Assert.Contains("The app quits.", Printed);
    }

    [Fact]
    public void PrivacyPromptShowsUntilAcceptedAndDeclineQuits()
    {
        // A stored 0 means the policy has not been accepted, so the new prompt must show its body.
        PlayerPrefs.SetInt("PrivacyPolicy", 0);
        PrivacyPolicy policy = MakePrompt(out GameObject body, out Button accept, out Button decline);
        Assert.True(body.activeInHierarchy);

        // The Button on the prompt object itself opens the policy URL that was serialized into
        // urlPolicy.
        policy.GetComponent<Button>().onClick.Invoke();
        Assert.Contains("Browser opens https://policy.test", Printed);
        decline.onClick.Invoke();
        Assert.Contains("The app quits.", Printed);
        // Declining prints the quit line but keeps the prompt and leaves the stored flag at 0.
        Assert.True(policy != null);
        Assert.Equal(0, PlayerPrefs.GetInt("PrivacyPolicy"));

        accept.onClick.Invoke();
        // Unity's overloaded == makes destroyed objects compare equal to null, so this checks that
        // accepting destroyed both the prompt and its body.
        Assert.True(policy == null && body == null);
        Assert.Equal(1, PlayerPrefs.GetInt("PrivacyPolicy"));
        // A prompt made after acceptance hides its body straight away.
        MakePrompt(out body, out _, out _);
        Assert.False(body.activeInHierarchy);
    }

    [Fact]
    public void SoundBoardPagesShowTitlesAndSpritesAndPlayClips()
    {
        // 15 sounds on 12 slots need two pages, so only the first two page buttons are turned on.
        SoundBoardController board = MakeBoard(15, out List<Button> sounds, out List<Button> pages);
        Assert.Equal(new[] { true, true, false }, pages.Select(page => page.gameObject.activeSelf));
        Assert.Equal(12, board.btnObjects.Count(button => button.activeSelf));

        // pages[1] calls RefreshPage(2), which puts sounds 13 to 15 in slots 0 to 2. Sound 15 has
        // no sprite, so slot 2 falls back to DefaultSprite.
        pages[1].onClick.Invoke();
        Assert.Equal(3, board.btnObjects.Count(button => button.activeSelf));
        Assert.Equal("Sound 13", board.btnObjects[0].transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("sound13.png", board.btnObjects[0].transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.Same(board.DefaultSprite, board.btnObjects[2].transform.Find("Image").GetComponent<Image>().sprite);

        // Slot 0 calls Btn_PlaySound(1), and on page 2 that plays sound 13, so the slot index is
        // offset by the page.
        sounds[0].onClick.Invoke();
        Assert.Equal("sound13.wav", board.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void SoundBoardLastPageOfAFullDozenShowsTwelve()
    {
        // 24 sounds fill exactly two pages, so page 2 shows all 12 slots and slot 11 holds sound
        // 24.
        SoundBoardController board = MakeBoard(24, out _, out List<Button> pages);
        pages[1].onClick.Invoke();
        Assert.Equal(12, board.btnObjects.Count(button => button.activeSelf));
        Assert.Equal("Sound 24", board.btnObjects[11].transform.Find("Text").GetComponent<Text>().text);
    }

    [Fact]
    public void CMenuEventFiresFromButtonListsSubscribersAndDetaches()
    {
        CMenu events = new CMenu();
        GameObject owner = Make("Owner");
        int fired = 0;
        UnityAction action = () => fired++;
        events.RegisterEvent("Play", owner);
        Button button = Wire(events, "Play", action, owner);

        button.onClick.Invoke();
        // The direct invoke and the earlier button press each run the action once, which gives 2.
        events.GetEventInvoke("Play")();
        Assert.Equal(2, fired);
        // Each subscriber is listed as its owner's ToString followed by ": ".
        Assert.StartsWith("Owner (UnityEngine.GameObject): ", Assert.Single(events.GetEventsDB()["Play"].subscribers));

        events.UnsubscribeFromEvent("Play", action, owner);
        Assert.Empty(events.GetEventsDB()["Play"].subscribers);
        button.onClick.Invoke();
        Assert.Equal(2, fired);

        // The action is subscribed again, but detaching the event from the button keeps the press
        // from reaching it.
        events.SubscribeOnEvent("Play", action, owner);
        events.DetachEventFromButton("Play", button);
        button.onClick.Invoke();
        Assert.Equal(2, fired);
    }

    [Fact]
    public void CMenuKeepsFirstEventOfANameAndThrowsOnUnknownUnsubscribe()
    {
        CMenu events = new CMenu();
        GameObject first = Make("First");
        events.RegisterEvent("Play", first);
        // A second registration under the same name is ignored, so registrator.Key stays the first
        // owner.
        events.RegisterEvent("Play", Make("Second"));
        Assert.Same(first, events.GetEventsDB()["Play"].registrator.Key);
        // Unsubscribing from a name that was never registered throws instead of being ignored.
        Assert.Throws<KeyNotFoundException>(() => events.UnsubscribeFromEvent("Stop", () => { }, first));
    }

    private PrivacyPolicy MakePrompt(out GameObject body, out Button accept, out Button decline)
    {
        // The object starts inactive so PrivacyPolicy wakes only at SetActive(true), after every
        // serialized field is filled.
        GameObject obj = Make("Read", false);
        obj.AddComponent<Button>();
        PrivacyPolicy policy = obj.AddComponent<PrivacyPolicy>();
        body = Make("Body");
        body.transform.SetParent(obj.transform);
        accept = Make("Accept").AddComponent<Button>();
        decline = Make("Decline").AddComponent<Button>();
        accept.transform.SetParent(body.transform);
        decline.transform.SetParent(body.transform);
        Serialize(policy, "body", body);
        Serialize(policy, "btnAccept", accept);
        Serialize(policy, "btnDecline", decline);
        Serialize(policy, "urlPolicy", "https://policy.test");
        obj.SetActive(true);
        return policy;
    }

    /// <summary>
    /// A started soundboard with 12 sound buttons, 3 page buttons and the given number of sounds,
    /// every third without a sprite.
    /// </summary>
    private SoundBoardController MakeBoard(int soundCount, out List<Button> sounds, out List<Button> pages)
    {
        GameObject obj = Make("SoundBoard");
        obj.AddComponent<AudioSource>();
        SoundBoardController board = obj.AddComponent<SoundBoardController>();
        board.DefaultSprite = new Sprite();
        // Sounds are numbered from 1 so that titles and file names read "Sound 13" and
        // "sound13.wav".
        board.btns = Enumerable.Range(1, soundCount).Select(i => new SoundBoardController.myBtn
        {
            title = "Sound " + i,
            snd = new AudioClip { name = $"sound{i}.wav" },
            spr = i % 3 == 0 ? null : new Sprite { name = $"sound{i}.png" }
        }).ToArray();
        CMenu events = new CMenu();
        // Slot buttons pass a 1-based slot index to Btn_PlaySound.
        sounds = Enumerable.Range(1, 12).Select(i => Wire(events, "Sound" + i, () => board.Btn_PlaySound(i), board)).ToList();
        foreach (Button sound in sounds)
        {
            // The children are named "Text" and "Image" to match the transform.Find lookups used
            // by the tests.
            Make("Text").AddComponent<Text>().transform.SetParent(sound.transform);
            Make("Image").AddComponent<Image>().transform.SetParent(sound.transform);
        }
        board.btnObjects = sounds.Select(sound => sound.gameObject).ToArray();
        pages = Enumerable.Range(1, 3).Select(i => Wire(events, "Page" + i, () => board.RefreshPage(i), board)).ToList();
        board.bottomBtns = pages.Select(page => page.gameObject).ToArray();
        // Page buttons start inactive so the tests can see which ones Start turned on.
        foreach (GameObject page in board.bottomBtns)
            page.SetActive(false);
        // Start is sent by hand, as Unity would, once every field is in place.
        obj.SendMessage("Start");
        return board;
    }
}
