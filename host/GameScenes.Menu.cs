// The start's prefabs for the menu jobs (select tank and plane, upgrade, chapter select, level goal, repair, energy): the Inspector content those panels read, in its plainest form.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    static partial void RegisterMenu()
    {
        Setter("PanelMainMenu", SetMainMenuButtons);
        Setter("PanelSelectTank", SetSelectTank);
        Setter("PanelSelectPlane", SetSelectPlane);
        Setter("PanelTankUpdate", SetTankUpdate);
        Setter("PanelPlaneUpdate", SetPlaneUpdate);
        Setter("PanelUpdate", SetUpdate);
        Setter("PanelSelectChapter", SetSelectChapter);
        Setter("Panellevelgoal", SetLevelGoal);
        Setter("PanelGameRepair", go => NameButtons(go.GetComponent<PanelGameRepair>(), "GameRepair"));
        Setter("PanelrepairTips", SetRepairTips);
        Setter("PanelheartTips", go => NameButtons(go.GetComponent<PanelHeartTips>(), "Heart"));
        Setter("PanelRMBTips", go => NameButtons(go.GetComponent<PanelRMBTips>(), "RMB"));
    }

    #region 主菜单
    // the channel login (360 / AnZhi builds only) and the lottery (always hidden) are the buttons the panel shows or hides
    static void SetMainMenuButtons(GameObject go)
    {
        PanelMainMenu menu = go.GetComponent<PanelMainMenu>();
        MainMenuBtnControl c = go.GetComponentInChildren<MainMenuBtnControl>();
        c.btn360 = Use(c.btn360, AddButton(ref menu.btn360TF));
        menu.btn360TF.gameObject.AddComponent<RawImage>();
        menu.btn360TF.name = "btn360";
        c.btnLottery = Use(c.btnLottery, AddButton(menu.btnLottery.transform));
    }
    #endregion

    #region 选坦克、选飞机
    // the tank garage page: level texts, the six points, the buttons (unlock/upgrade/repair/max are the cost buttons)
    static void SetSelectTank(GameObject go)
    {
        PanelSelectTank p = go.GetComponent<PanelSelectTank>();
        SetSort(p.sortCompent);
        SetPoints(p.selectPoints, Data.MaxPlayer);
        BtnControlSelectTank c = Make<BtnControlSelectTank>("BtnControl", go.transform);
        c.panelSelectTank = Use(c.panelSelectTank, p);
        c.btnStart = Use(c.btnStart, AddButton(ref p.btnStartTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(p.tanksBtnContrl.btnUnLock));
        c.btnUpgrade = Use(c.btnUpgrade, AddButton(p.tanksBtnContrl.btnUpdate));
        c.btnMaxLevel = Use(c.btnMaxLevel, AddButton(p.tanksBtnContrl.btnMaxLevel));
        c.btnRepair = Use(c.btnRepair, AddButton(ref p.tanksBtnContrl.btnRepair));
        NameButtons(c, "Tank");
        SetCostButtons(p.tanksBtnContrl);
    }

    static void SetSelectPlane(GameObject go)
    {
        PanelSelectPlane p = go.GetComponent<PanelSelectPlane>();
        SetSort(p.sortCompent);
        SetPoints(p.selectPoints, Data.MaxFollowC);
        BtnControlSelectPlane c = Make<BtnControlSelectPlane>("BtnControl", go.transform);
        c.panelSelectPlane = Use(c.panelSelectPlane, p);
        c.btnStart = Use(c.btnStart, AddButton(ref p.btnStartTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(p.planeBtnContrl.btnUnLock));
        c.btnUpgrade = Use(c.btnUpgrade, AddButton(p.planeBtnContrl.btnUpdate));
        c.btnMaxLevel = Use(c.btnMaxLevel, AddButton(p.planeBtnContrl.btnMaxLevel));
        c.btnRepair = Use(c.btnRepair, AddButton(ref p.planeBtnContrl.btnRepair));
        NameButtons(c, "Plane");
        SetCostButtons(p.planeBtnContrl);
    }

    // a level text for each star grade (0-3 stars)
    static void SetSort(SortCompent sort)
    {
        sort.roleLvTX = new Text[4];
        for (int i = 0; i < sort.roleLvTX.Length; i++)
        {
            sort.roleLvTX[i] = Make<Text>("roleLvTX" + i, sort.transform);
        }
    }

    // a point per role: child 0 the normal dot, child 1 the selected one
    static void SetPoints(SelectPoint points, int count)
    {
        points.pointsTF = Children(points.transform, "Point", count);
        foreach (Transform point in points.pointsTF)
        {
            new GameObject("Normal").transform.SetParent(point, false);
            new GameObject("Selected").transform.SetParent(point, false);
        }
    }
    #endregion

    #region 升级
    // the upgrade page: no repair button there, so the max-level button shows
    static void SetTankUpdate(GameObject go)
    {
        PanelTankUpdate p = go.GetComponent<PanelTankUpdate>();
        SetProperty(p.propertyDetials);
        SetPoints(p.selectPoints, Data.MaxPlayer);
        p.tanksBtnCntrl.btnRepair = Use(p.tanksBtnCntrl.btnRepair, null);
        SetCostButtons(p.tanksBtnCntrl);
        BtnControlTankUpdate c = Make<BtnControlTankUpdate>("BtnControl", go.transform);
        c.panelTankUpdate = Use(c.panelTankUpdate, p);
        c.btnBack = Use(c.btnBack, AddButton(ref p.btnBackTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(p.tanksBtnCntrl.btnUnLock));
        c.btnUpLv = Use(c.btnUpLv, AddButton(p.tanksBtnCntrl.btnUpdate));
        c.btnMaxLevel = Use(c.btnMaxLevel, AddButton(p.tanksBtnCntrl.btnMaxLevel));
        NameButtons(c, "TankUpdate");
    }

    static void SetPlaneUpdate(GameObject go)
    {
        PanelPlaneUpdate p = go.GetComponent<PanelPlaneUpdate>();
        SetProperty(p.propertyDetials);
        SetPoints(p.selectPoints, Data.MaxFollowC);
        p.planeBtnContrl.btnRepair = Use(p.planeBtnContrl.btnRepair, null);
        SetCostButtons(p.planeBtnContrl);
        BtnControlPlaneUpdate c = Make<BtnControlPlaneUpdate>("BtnControl", go.transform);
        c.panelPlaneUpdate = Use(c.panelPlaneUpdate, p);
        c.btnBack = Use(c.btnBack, AddButton(ref p.btnBackTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(p.planeBtnContrl.btnUnLock));
        c.btnUpLv = Use(c.btnUpLv, AddButton(p.planeBtnContrl.btnUpdate));
        c.btnMaxLevel = Use(c.btnMaxLevel, AddButton(p.planeBtnContrl.btnMaxLevel));
        NameButtons(c, "PlaneUpdate");
    }

    // the upgrade pop-up of the level goal and the settlements: its buttons are the cost buttons
    static void SetUpdate(GameObject go)
    {
        PanelUpdate p = go.GetComponent<PanelUpdate>();
        SetProperty(p.propertyDetials);
        SetSort(p.sortTF);
        SetCostButton(p.btnUpLv);
        SetCostButton(p.btnMaxLv);
        p.btnUPLV = Use(p.btnUPLV, AddButton(p.btnUpLv));
        p.btnMAXLV = Use(p.btnMAXLV, AddButton(p.btnMaxLv));
        NameButtons(p, "Update");
    }

    static void SetProperty(PropertyDetials property)
    {
        SetSort(property.sortCompent);
    }
    #endregion

    #region 选关、关卡目标
    // 25 chapters on 5 pages of 5 (ChaptersMap reads them page by page); a page is the view's width; the stars read as ★
    static void SetSelectChapter(GameObject go)
    {
        // saved inactive: OpenPanel sets self before the chapters' OnEnable reads it
        go.SetActive(false);
        PanelSelectChapter p = go.GetComponent<PanelSelectChapter>();
        p.chapterImgType = new PanelSelectChapter.ChapterBtnType[1];
        p.chapterImgType[0] = new PanelSelectChapter.ChapterBtnType { targetType = ChapterTargetType.Resuce_Animal, chapterImg = Sprites("chapter", 3) };   // locked, next, passed
        ChaptersMap map = p.chapterMap;
        map.viewPort.sizeDelta = new Vector2(1000f, 500f);
        map.chaptersTF.sizeDelta = new Vector2(5000f, 500f);
        map.chapters = Use(map.chapters, map.chaptersTF);
        map.chaptersTF.gameObject.AddComponent<Host.MapScroll>().map = map;
        for (int page = 0; page < ChapterNum / 5; page++)
        {
            Transform pageTF = new GameObject("Page" + (page + 1)).transform;
            pageTF.SetParent(map.chaptersTF, false);
            for (int j = 0; j < 5; j++)
            {
                int i = page * 5 + j;
                GameObject item = Frames.Create("ChapterItem" + (i + 1), pageTF, typeof(RectTransform), typeof(Image), typeof(Button), typeof(ChapterItem));
                ChapterItem ci = item.GetComponent<ChapterItem>();
                ci.btn = Use(ci.btn, item.GetComponent<Button>());
                ci.starsTF = new Transform[3];
                for (int s = 0; s < 3; s++)
                {
                    ci.starsTF[s] = Frames.Create("Star" + (s + 1), item.transform, typeof(Text)).transform;
                    ci.starsTF[s].GetComponent<Text>().text = "★";
                }
            }
        }
        BtnControlSelectChapter c = Make<BtnControlSelectChapter>("BtnControl", go.transform);
        c.panelSelectChapter = Use(c.panelSelectChapter, p);
        c.btnStart = Use(c.btnStart, AddButton(ref p.btnStartTF));
        c.btnLeft = Use(c.btnLeft, map.btnLeft);
        c.btnRight = Use(c.btnRight, map.btnRight);
        c.btnEndless = Use(c.btnEndless, AddButton(ref p.btnEndLess));
        NameButtons(c, "Chapter");
    }

    // the level goal: its opening animation (1 s) brings in the roles, the buy button, then Start; a stand per role for the
    // suggested tank or plane; the buttons are the suggested role's cost buttons
    static void SetLevelGoal(GameObject go)
    {
        PanelLevelGoal p = go.GetComponent<PanelLevelGoal>();
        DefaultState(p.initAni, "levelgoal_in");
        p.rolesAniAppearTM = 0.3f;
        p.roleBuyBtnAniAppearTM = 0.5f;
        p.btnStartAniAppearTM = 0.7f;
        // the suggested role's parts lie deeper than the placeholders reach: made here
        PushRoleShow push = p.goalPush.pushRoleShow;
        push.sortTF = Remake(push.sortTF, push.transform, "sortTF");
        pushBtnContrl buttons = push.pushBtnContrl;
        buttons.goalPush = Use(buttons.goalPush, p.goalPush);
        buttons.unLockBtn = Remake(buttons.unLockBtn, buttons.transform, "unLockBtn");
        buttons.upLVBtn = Remake(buttons.upLVBtn, buttons.transform, "upLVBtn");
        buttons.repairBtn = Remake(buttons.repairBtn, buttons.transform, "repairBtn");
        SetSort(push.sortTF);
        SetShowRoles(push.tankTF, Data.MaxPlayer, out push.tankTF.uiTanks, out push.tankTF.tanksItem);
        SetShowRoles(push.planeTF, Data.MaxFollowC, out push.planeTF.uiPlane, out push.planeTF.planesItems);
        SetCostButton(push.pushBtnContrl.unLockBtn);
        SetCostButton(push.pushBtnContrl.upLVBtn);
        SetCostButton(push.pushBtnContrl.repairBtn);
        BtnControlLevelGoal c = Make<BtnControlLevelGoal>("BtnControl", go.transform);
        c.panelLevelGoal = Use(c.panelLevelGoal, p);
        c.btnStart = Use(c.btnStart, AddButton(ref p.btnStartTF));
        c.btnBack = Use(c.btnBack, AddButton(ref p.btnExitTF));
        c.btnUnLock = Use(c.btnUnLock, AddButton(push.pushBtnContrl.unLockBtn));
        c.btnUpLv = Use(c.btnUpLv, AddButton(push.pushBtnContrl.upLVBtn));
        c.btnRepair = Use(c.btnRepair, AddButton(push.pushBtnContrl.repairBtn));
        NameButtons(c, "Goal");
    }

    static void SetShowRoles(Component show, int count, out Transform[] stands, out Transform[] items)
    {
        stands = Children(show.transform, "Role", count);
        items = stands;
    }
    #endregion

    #region 修理
    // saved inactive: openPanel sets the role before OnEnable shows its durability
    static void SetRepairTips(GameObject go)
    {
        go.SetActive(false);
        NameButtons(go.GetComponent<PanelRepairTips>(), "RepairTips");
    }
    #endregion

    #region 工具
    // a part the placeholders left without its own parts (too deep): a new one in its place
    static T Remake<T>(T old, Transform parent, string name) where T : Component
    {
        return Use(old, Make<T>(name, parent));
    }

    // a cost button's number sits on its cost mark (hidden with it); the mark reads as a word here, the icon in the game
    static void SetCostButtons(Component roleButtons)
    {
        foreach (FieldInfo f in roleButtons.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            ShowCostBtn b = f.GetValue(roleButtons) as ShowCostBtn;
            if (b != null)
            {
                SetCostButton(b);
            }
        }
        // the debris count and its picture lie on the debris mark, which the page hides for owned roles
        Transform debris = (Transform)roleButtons.GetType().GetField("unLockDebris").GetValue(roleButtons);
        foreach (string part in new[] { "unLockDebrisCost", "unLockDebrisImg" })
        {
            ((Component)roleButtons.GetType().GetField(part).GetValue(roleButtons)).transform.SetParent(debris, false);
        }
    }

    static void SetCostButton(ShowCostBtn b)
    {
        CostMark(b.costCoinsTF, b.costCoinsNum, "金币");
        CostMark(b.costDiamondTF, b.costDiamondNum, "钻石");
        CostMark(b.costRMBTF, b.costRMBNum, "元");
        CostMark(b.costDebrisTF, b.costDebrisNum, "碎片");
        b.debrisImg.transform.SetParent(b.costDebrisTF, false);
        b.costTX.gameObject.SetActive(false);
    }

    static void CostMark(Transform mark, Component num, string word)
    {
        num.transform.SetParent(mark, false);
        Make<Text>("Icon", mark).text = word;
        mark.gameObject.SetActive(false);
    }

    // the button a controller listens to is the object the panel shows (a cost button, the start mark)
    static Button AddButton(Component c)
    {
        Button b = c.GetComponent<Button>();
        return b != null ? b : c.gameObject.AddComponent<Button>();
    }

    // a UI component turns the object's Transform into a RectTransform: the field follows
    static Button AddButton(ref Transform t)
    {
        Button b = AddButton(t);
        t = b.transform;
        return b;
    }

    // the controller's buttons get names of their own (other panels have a btnStart too): prefix + the field name without "btn"
    static void NameButtons(Component control, string prefix)
    {
        foreach (FieldInfo f in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Button b = f.GetValue(control) as Button;
            if (b != null && f.Name.StartsWith("btn"))
            {
                b.gameObject.name = prefix + f.Name.Substring(3);
            }
        }
    }
    #endregion
}

namespace Host
{
    // the chapter map's scroll view (its value-changed call, the Inspector's): each move of the map calls adjustChaptersMap,
    // which shows an arrow only where there is a page to go to and keeps the map on its pages
    public class MapScroll : MonoBehaviour
    {
        public ChaptersMap map;
        Vector3 last;

        void LateUpdate()
        {
            Vector3 position = ((RectTransform)transform).anchoredPosition3D;
            if (position != last)
            {
                last = position;
                map.adjustChaptersMap();
            }
        }
    }
}
