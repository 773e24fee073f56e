using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : SceneTest
{
    [Fact]
    public void J10_TheMatchOpensOnThePlayersSideWithTheDice()
    {
        Wait(2);
        Click("AIButton");
        Wait(1);
        Click("Toggle_AI Foma");
        Host.Type("InputNameAI", "Bob");
        Click("button_start");
        Wait(3);
        Assert.Equal("dr", Engine.sceneName);
        Assert.Null(GameObject.Find("playerPanel_2"));
        Assert.Equal("AI Erema", Find<MenuPanels>("playerPanel_0").holderName.text);
        Assert.Empty(Cars('e'));
        Assert.Equal(4, Cars('s').Length);
        Wait(5);
        Assert.True(GlobalData.startGame);
        Assert.Equal("Bob", GlobalData.whoseMoveName);
        Assert.Equal(GameObject.Find("camera_point_s").transform.position, GameObject.Find("Main Camera").transform.position);
        Assert.Equal("yourPanel", GameObject.Find("whoseMoveImg").transform.parent.name);
        Assert.Equal(2, Object.FindObjectsOfType<Cubes>().Length);
        Assert.Equal("s_1", Cars('s')[0].transform.position == GameObject.Find("s_1").transform.position ? "s_1" : "elsewhere");
        NoErrors();
    }
}
