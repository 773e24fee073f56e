using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void J1_LogoFliesAndTheMenuOpensWithOneGlobalObject()
    {
        Assert.Equal("logo", Engine.sceneName);
        Wait(2);
        Assert.Equal("start", Engine.sceneName);
        Assert.Single(Object.FindObjectsOfType<GlobalData>());
        // StartPosition lays the buttons out for a canvas 1000 wide: 780 + (1000 - 878.33) / 2.
        Assert.Equal(840.8f, GameObject.Find("NetworkButton").transform.localPosition.x, 1);
        Assert.Equal(-840.8f, GameObject.Find("AIButton").transform.localPosition.x, 1);
        Assert.NotNull(Object.FindObjectOfType<AdMob>());
        NoErrors();
    }

    [Fact]
    public void J2_AIButtonSeatsThePlayerAndTheNameTakesTheSeat()
    {
        Wait(2);
        Click("AIButton");
        Assert.Equal(new[] { "3???3", "AI Erema", "AI Stepan", "AI Foma" }, GlobalData.playersSide.Values.ToArray());
        Wait(1);
        Assert.InRange(GameObject.Find("AIButton").transform.localPosition.x, 600f, 650f);
        Host.Type("InputNameAI", string.Empty);
        Assert.Equal("Input Name", Find<Text>("yourName").text);
        Host.Type("InputNameAI", "Bob");
        Assert.Equal("Bob", GlobalData.playersSide['s']);
        Assert.Equal("Bob", Find<Text>("yourName").text);
        Assert.Null(GameObject.Find("InputNameAI"));
        NoErrors();
    }

    [Fact]
    public void J5_StartGameNeedsAnOpponentAndANameThenLoadsTheMatch()
    {
        Wait(2);
        Click("AIButton");
        Wait(1);
        Click("button_start");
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
        Assert.Equal("start", Engine.sceneName);
        Wait(1.5f);
        Assert.Equal("dr", Engine.sceneName);
        Assert.Equal(new[] { 's', 'n' }, GlobalData.playersSide.Keys.ToArray());
        NoErrors();
    }
}
