/*
 * Regenerates energy, stored as the count of item 3, at one point per REVECT_TIME seconds up to
 * MAX_NUM. It uses wall-clock time saved in PlayerPrefs, so regeneration continues while the game
 * is closed. Start loads the saved timer and Update checks it once a second. Spending or adding
 * energy starts or stops the timer. subTime holds the seconds until the next point, and getSubTime
 * formats it for display.
 */
using UnityEngine;

public class EnargyMgr : MonoBehaviour
{
    public static EnargyMgr self;

    //体力最大值
    public int MAX_NUM;
    //恢复时间秒
    public int REVECT_TIME = 0;

    /// <summary>
    /// Seconds until the next point. It is recomputed on each check and set to 0 when energy
    /// reaches the cap.
    /// </summary>
    [System.NonSerialized]
    public int subTime = 0;

    float updateTm = 0;
    readonly float updateCD = 1;
    string startEnargyTime;
    bool beEnaryTime = false;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
        // On the very first run the energy count is set to exactly MAX_NUM, and the flag stops
        // this from happening again.
        if (PlayerPrefs.GetInt("beFirst", 0) == 0)
        {
            LItemManager.Instance.GetItem(3).Count = 0;
            LItemManager.Instance.AddItem(3, MAX_NUM);

            PlayerPrefs.SetInt("beFirst", 1);
        }
    }

    void Start()
    {
        getEnargyData();
    }

    void Update()
    {
        if (Tool.time < updateTm)
        {
            return;
        }
        // Limits the check to once per updateCD seconds of Tool.time.
        updateTm = Tool.time + updateCD;


        updateEnargyTime();
    }

    public void updateEnargyTime()
    {
        // At or above the cap no time runs, and subTime keeps its last value.
        if (LItemManager.Instance.GetItem(3).Count >= MAX_NUM)
        {
            return;
        }

        if (!beEnaryTime)
        {
            beEnaryTime = true;
            startEnargyTime = System.DateTime.Now.ToString();
            saveEnargyData();
        }


        System.DateTime now = System.DateTime.Now;
        System.DateTime oldTime = System.DateTime.Parse(startEnargyTime);
        int tiem_min = (int) (now - oldTime).TotalSeconds;
        // Whole points earned since the timer started. For example, with REVECT_TIME at 300 and
        // 700 seconds elapsed, 2 points are earned.
        int addnum = (int) (tiem_min / REVECT_TIME);


        if (addnum > 0)
        {
            LItemManager.Instance.AddItem(3, addnum);
            if (LItemManager.Instance.GetItem(3).Count >= MAX_NUM)
            {
                // Zeroing the count and then adding MAX_NUM leaves it at exactly the cap, dropping
                // any excess, and the timer stops.
                LItemManager.Instance.GetItem(3).Count = 0;
                LItemManager.Instance.AddItem(3, MAX_NUM);
                beEnaryTime = false;
            }
            else
            {
                // The start time moves forward only by the time used for whole points, so the
                // leftover is kept. With 700 seconds elapsed and 2 points earned, it moves 600
                // seconds and keeps 100.
                startEnargyTime = oldTime.AddSeconds(addnum * REVECT_TIME).ToString();
            }

            saveEnargyData();
        }
        // Continuing the example, 300 - (700 - 600) = 200 seconds remain, which getSubTime formats
        // as "03:20".
        subTime = REVECT_TIME - (tiem_min - REVECT_TIME * addnum);
    }

    public string getSubTime()
    {
        // Minutes and seconds are each zero-padded to two digits; minutes above 99 are printed in
        // full.
        int numSec = subTime % 60;
        int numMin = subTime/60;

        string _s = string.Empty;
        if (numMin > 9)
        {
            _s += numMin;
        }
        else
        {
            _s += "0" + numMin;
        }
        _s += ":";
        if (numSec > 9)
        {
            _s += numSec;
        }
        else
        {
            _s += "0" + numSec;
        }
        return _s;
    }

    public bool updateEnargy(int num)
    {
        // If not enough energy is held, the spend fails, nothing is saved, and false is returned.
        if (
            LItemManager.Instance.UseItem(3, num, LogData.Get(LPayReason.GetItem, 3, 1, -1))
            )
        {
            // Spending starts the timer only if it was not already running, so time already
            // counted toward the next point is kept.
            if (!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
            saveEnargyData();
            return true;
        }
        return false;
    }

    public void AddEnargy(int num)
    {
        LItemManager.Instance.AddItem(3, num);
        if (LItemManager.Instance.GetItem(3).Count >= MAX_NUM)
        {
            beEnaryTime = false;
            subTime = 0;
        }
        else
        {
            if (!beEnaryTime)
            {
                beEnaryTime = true;
                startEnargyTime = System.DateTime.Now.ToString();
            }
        }

        saveEnargyData();
    }

    public static void saveEnargyData()
    {
        PlayerPrefs.SetString("startEnargyTime", self.startEnargyTime);
        PlayerPrefs.SetString("beEnaryTime", self.beEnaryTime == false ? "0" : "1");
    }

    public static void getEnargyData()
    {
        self.startEnargyTime = PlayerPrefs.GetString("startEnargyTime");

        // A missing key reads as an empty string, which leaves the timer stopped.
        self.beEnaryTime = PlayerPrefs.GetString("beEnaryTime").Equals("1");
    }
}
