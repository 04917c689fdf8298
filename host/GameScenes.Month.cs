// The start's prefabs for the month card job (the month button on the tank selection, MonthlyPackage): the Inspector content they read, in its plainest form.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    static partial void RegisterMonth();

    static partial void RegisterMonth()
    {
        Setter("PanelSelectTank", SetMonthButton);
        Setter(MonthlyPackage.panelName, SetMonthlyPackage);
    }

    // the month button is the picture the panel shows or hides (monthBtn); the controller listens to it
    static void SetMonthButton(GameObject go)
    {
        PanelSelectTank p = go.GetComponent<PanelSelectTank>();
        BtnControlSelectTank c = go.GetComponentInChildren<BtnControlSelectTank>(true);
        c.btnMonth = Use(c.btnMonth, AddButton(p.monthBtn));
        p.monthBtn.name = "TankMonth";
        Label(p.monthBtn.transform, "月卡");
    }

    // the card's page: the half-month card's first-day and daily rewards (dscFormat), both backgrounds, the buttons by name;
    // the buy button's word is the game's MonthTextSet
    static void SetMonthlyPackage(GameObject go)
    {
        MonthlyPackage m = go.GetComponent<MonthlyPackage>();
        m.dscFormat = "首日领取{0}金币、{1}钻石、{2}体力，之后每天领取{3}金币、{4}钻石、{5}体力";
        m.dscFormatLT = "首日领取{0}金币、{1}钻石，之后每天领取{2}金币、{3}钻石";
        m.bgTexture = new Texture[] { new Texture(), new Texture() };
        m.btnBack.name = "MonthBack";
        m.btnBuy.name = "MonthBuy";
        m.btnGet.name = "MonthGet";
        m.btnAlreadyGet.name = "MonthAlreadyGet";
        Frames.Create("Text", m.btnBuy.transform, typeof(Text), typeof(MonthTextSet));
    }
}
