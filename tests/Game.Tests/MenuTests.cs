/*
 * Drives the menu scenes: the logo giving way to the start scene, the AI lobby with its seat
 * toggles, name input and turning table, the options and rules panels, and the sound buttons.
 * Every test but the first waits two seconds for the logo to give way before it clicks; the first
 * test checks that change itself. Slides are checked after a one-second Wait, and each test ends
 * with NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void LogoFliesAndTheMenuOpensWithOneGlobalObject()
    {
        Assert.Equal("logo", Engine.sceneName);
        Assert.Contains("Ad failed to load: No ad network is here", Output(() => Wait(2)));
        Assert.Equal("start", Engine.sceneName);
        // Only one GlobalData exists after the scene change.
        Assert.Single(Object.FindObjectsOfType<GlobalData>());
        // StartPosition lays the buttons out for a canvas 1000 wide: 780 + (1000 - 878.33) / 2.
        Assert.Equal(840.8f, GameObject.Find("NetworkButton").transform.localPosition.x, 1);
        Assert.Equal(-840.8f, GameObject.Find("AIButton").transform.localPosition.x, 1);
        NoErrors();
    }

    [Fact]
    public void AIButtonSeatsThePlayerAndTheNameTakesTheSeat()
    {
        Wait(2);
        Click("AIButton");
        // The player takes side s under the placeholder 3???3, and the three AI players take the
        // other seats in the dictionary's order.
        Assert.Equal(new[] { "3???3", "AI Erema", "AI Stepan", "AI Foma" }, GlobalData.playersSide.Values.ToArray());
        Wait(1);
        // After one second the button has slid to an x between 600 and 650.
        Assert.InRange(GameObject.Find("AIButton").transform.localPosition.x, 600f, 650f);
        Host.Type("InputNameAI", string.Empty);
        // An empty name shows the hint "Input Name". A real name fills seat s and the name label,
        // and the input field goes away.
        Assert.Equal("Input Name", Find<Text>("yourName").text);
        Host.Type("InputNameAI", "Bob");
        Assert.Equal("Bob", GlobalData.playersSide['s']);
        Assert.Equal("Bob", Find<Text>("yourName").text);
        Assert.Null(GameObject.Find("InputNameAI"));
        NoErrors();
    }

    [Fact]
    public void StartGameNeedsAnOpponentAndANameThenLoadsTheMatch()
    {
        Wait(2);
        Click("AIButton");
        Wait(1);
        Click("button_start");
        // Starting without a name shows the error arrow. With all three seats off, the log says
        // "Choise opponent".
        Assert.NotNull(GameObject.Find("ArrowError(Clone)"));
        foreach (string toggle in new[] { "Toggle_AI Erema", "Toggle_AI Stepan", "Toggle_AI Foma" })
        {
            Click(toggle);
        }
        Click("button_start");
        Assert.Equal("Choise opponent", Find<Text>("Log").text);
        Click("Toggle_AI Stepan");
        Host.Type("InputNameAI", "Bob");
        Click("button_start");
        Wait(0.5f);
        // Half a second after start the scene is still start; by two seconds it is dr.
        Assert.Equal("start", Engine.sceneName);
        Wait(1.5f);
        Assert.Equal("dr", Engine.sceneName);
        // Only Stepan is left on, so the sides are s and n.
        Assert.Equal(new[] { 's', 'n' }, GlobalData.playersSide.Keys.ToArray());
        NoErrors();
    }

    private static float Alpha(string image)
    {
        return Find<Image>(image).color.a;
    }

    [Fact]
    public void TogglesFadeSeatsAndTheTableTurnsWithNamesAndInactiveSeats()
    {
        Wait(2);
        Click("AIButton");
        Wait(1);
        Click("Toggle_AI Erema");
        // Turning Erema off fades side w's image to alpha 0 and lists w as inactive.
        Assert.Equal(0f, Alpha("Image_w"));
        Assert.Equal(new[] { 'w' }, AddRemoveOpponent.inactivePlayers);
        Click("next");
        Wait(1);
        // "next" turns rot_cont to 270 while Image_s stays upright. The names move one seat, so s
        // now holds AI Erema and the inactive mark moves from w to s with him.
        Assert.Equal(270f, GameObject.Find("rot_cont").transform.eulerAngles.z, 1);
        Assert.Equal(0f, GameObject.Find("Image_s").transform.eulerAngles.z, 1);
        Assert.Equal(new[] { "AI Erema", "AI Stepan", "AI Foma", "3???3" }, GlobalData.playersSide.Values.ToArray());
        Assert.Equal(new[] { 's' }, AddRemoveOpponent.inactivePlayers);
        Assert.Equal(0f, Alpha("Image_s"));
        Assert.Equal(1f, Alpha("Image_w"));
        Click("previos");
        Wait(1);
        // "previos" turns the table back to 0 and returns Erema and the inactive mark to w.
        Assert.Equal(0f, GameObject.Find("rot_cont").transform.eulerAngles.z, 1);
        Assert.Equal("AI Erema", GlobalData.playersSide['w']);
        Assert.Equal(new[] { 'w' }, AddRemoveOpponent.inactivePlayers);
        Click("Toggle_AI Erema");
        Assert.Equal(1f, Alpha("Image_w"));
        Click("Toggle_AI Foma");
        Host.Type("InputNameAI", "Bob");
        Click("button_start");
        Wait(3);
        // With Foma off, the sides left are s, w and n.
        Assert.Equal(new[] { 's', 'w', 'n' }, GlobalData.playersSide.Keys.ToArray());
        NoErrors();
    }

    [Fact]
    public void BackSlidesThePanelOutAndResetsTheSeats()
    {
        Wait(2);
        // The start x is kept to check that the button slides back to it or beyond.
        float start = GameObject.Find("AIButton").transform.localPosition.x;
        Click("AIButton");
        Wait(1);
        Click("button_start");
        Assert.NotNull(GameObject.Find("ArrowError(Clone)"));
        Click("Toggle_AI Foma");
        Click("next");
        Wait(1);
        // Setting text directly fires no onEndEdit, so the back button has to clear text that was
        // never submitted.
        Find<InputField>("InputNameAI").text = "Bo";
        Click("button_back");
        Wait(1);
        Assert.True(GameObject.Find("AIButton").transform.localPosition.x <= start);
        Assert.True(Find<Button>("AIButton").interactable);
        Assert.NotNull(GameObject.Find("NetworkButton"));
        // Back turns Foma's toggle on again, the table back to 0 and side e opaque. It empties the
        // inactive list, the seats, the field and the error arrow, and resets nick to the
        // placeholder.
        Assert.True(Find<Toggle>("Toggle_AI Foma").isOn);
        Assert.Equal(0f, GameObject.Find("rot_cont").transform.eulerAngles.z);
        Assert.Equal(1f, Alpha("Image_e"));
        Assert.Empty(AddRemoveOpponent.inactivePlayers);
        Assert.All(GlobalData.playersSide.Values, nick => Assert.Equal(string.Empty, nick));
        Assert.Equal(string.Empty, Find<InputField>("InputNameAI").text);
        Assert.Null(GameObject.Find("ArrowError(Clone)"));
        Assert.Equal("3???3", GlobalData.nick);
        NoErrors();
    }

    [Fact]
    public void OptionsFlipTheirCardAndSlideThePanelDownAndUp()
    {
        Wait(2);
        float up = GameObject.Find("OptionsPanel").transform.position.y;
        Click("optionsBtn");
        Wait(1);
        // Opened, the panel's y matches the button's and the button shows options_close. Closed,
        // the panel returns to its stored height.
        Assert.Equal(GameObject.Find("optionsBtn").transform.position.y, GameObject.Find("OptionsPanel").transform.position.y);
        Assert.Equal("options_close", Find<Image>("optionsBtn").sprite.name);
        Click("optionsBtn");
        Wait(1);
        Assert.Equal(up, GameObject.Find("OptionsPanel").transform.position.y);
        Assert.Equal("options", Find<Image>("optionsBtn").sprite.name);
        NoErrors();
    }

    [Fact]
    public void RulesSlideUpScrollWithTheWheelAndGoWhenTheMatchBegins()
    {
        Wait(2);
        Click("rulesButton");
        Wait(1);
        // The rules panel slides up to y 300. A wheel step of -1 brings it down to 150, and a step
        // of +1 raises it by 50 to 200.
        Assert.Equal(300f, GameObject.Find("RulesPanel").transform.localPosition.y);
        Assert.Equal("closeRules", Find<Image>("rulesButton").sprite.name);
        Host.Execute("scroll -1");
        Assert.Equal(150f, GameObject.Find("RulesPanel").transform.localPosition.y, 1);
        Host.Execute("scroll 1");
        Assert.Equal(200f, GameObject.Find("RulesPanel").transform.localPosition.y, 1);
        Click("AIButton");
        Wait(1);
        Host.Type("InputNameAI", "Bob");
        Click("button_start");
        Wait(1.5f);
        // Once the match starts, the rules panel is gone.
        Assert.Null(GameObject.Find("RulesPanel"));
        NoErrors();
    }

    [Fact]
    public void ButtonsClickAndTheVolumeButtonMutesAndRestartsTheMusic()
    {
        Wait(2);
        Click("AIButton");
        Assert.Equal(new[] { "click" }, Sounds());
        // A button click plays one click sound at pitch 1.3. After 3.1 seconds Sounds is empty
        // again.
        Assert.Equal(1.3f, Object.FindObjectOfType<AudioSource>().pitch);
        Wait(3.1f);
        Assert.Empty(Sounds());
        Click("volumeBtn");
        Assert.False(GlobalData.volume);
        Click("next");
        // With the volume off, the next click plays nothing, and the button shows volumeOff a
        // second later.
        Assert.Empty(Sounds());
        Wait(1);
        Assert.Equal("volumeOff", Find<Image>("volumeBtn").sprite.name);
        Host.Type("InputNameAI", "Bob");
        Click("button_start");
        Wait(8);
        Click("volumeBtn");
        Assert.True(GlobalData.volume);
        AudioSource music = Object.FindObjectsOfType<AudioSource>().Single(a => a.loop);
        // The single looping source plays clip bg, and each volume click switches its volume
        // between 0 and 1.
        Assert.Equal("bg", music.clip.name);
        Click("volumeBtn");
        Assert.Equal(0f, music.volume);
        Click("volumeBtn");
        Assert.Equal(1f, music.volume);
        Wait(4);
        // The AudioManager is still on the music's object four seconds later.
        Assert.NotNull(music.gameObject.GetComponent<AudioManager>());
        NoErrors();
    }
}
