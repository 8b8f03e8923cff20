/*
 * Battle HUD that finds its widgets by GameObject name in Awake and exposes them through
 * properties that parse and write label text. The enemy counter keeps "current/total" in one
 * label, so each half is read or replaced by splitting at the last slash. Each hit raises
 * comboCount, which shows the combo panel and restarts a timer. Update dismisses the panel once
 * m_comboResetTime seconds pass without a hit and reports the final count through
 * m_settleComboEvent. Money follows the common data's cost event, and OnEnable resets money, time
 * and the info bar.
 */
using UnityEngine;

public class XHUD : MonoBehaviour 
{
    public delegate void SettleComboHandler(int combos);

    public event SettleComboHandler m_settleComboEvent;

    public XProgressBar m_progressBar;

    private XInfoBar _m_infoBar;
    private XMessageBoard _m_messageBoard;
    
    private SpriteText _m_round;
    //格式为 当前敌人/敌人总数量
    private SpriteText _m_enemyCount;
    private SpriteText _m_money;
    private SpriteText _m_time;

    /// <summary>
    /// Whole seconds; the time setter formats them as mm:ss.
    /// </summary>
    private int timeInSec;

    private UIPanel _m_comboPanel;
    private XBuffWindow _m_buffWindow;
    private XGameResultWindow _m_gameResultWindow;
    private XHelpWindow _m_helpWindow;
    private XPauseWindow _m_pauseWindow;
    
    private XVirtualGamePad _m_virtualGamePad;

    private SpriteText _m_combo;
    private SpriteText _m_combo_;

    private int _m_comboCount;
    private bool _m_isBringIn;
    /// <summary>
    /// Seconds since comboCount was last set; compared against the public m_comboResetTime.
    /// </summary>
    private float _m_comboResetTime;
    public float m_comboResetTime = 3;

    public XInfoBar infoBar
    {
        get { return _m_infoBar; }
    }
    public XBuffWindow buffWindow
    {
        get { return _m_buffWindow; }
    }
    public XGameResultWindow gameResultWindow
    {
        get { return _m_gameResultWindow; }
    }
    public XHelpWindow helpWindow
    {
        get { return _m_helpWindow; }
    }
    public XPauseWindow pauseWindow
    {
        get { return _m_pauseWindow; }
    }
    public XMessageBoard messageBoard
    {
        get { return _m_messageBoard; }
    }

    public XVirtualGamePad virtualGamePad
    {
        get { return _m_virtualGamePad; }
    }

    ///当前的波数
    public int round
    {
        get
        {
            // The label reads "Round N". Substring from the last space keeps a leading space,
            // which Convert.ToInt32 accepts: "Round 3" becomes " 3", which becomes 3.
            string r = _m_round.Text;
            int lastSpace = r.LastIndexOf(" ");
            string num = r.Substring(lastSpace);
            return System.Convert.ToInt32(num);
        }
        set { _m_round.Text = "Round " + value; }
    }
    //总的敌人数
    public int totalEnemy
    {
        get
        {
            // Example: "4/10" gives 10.
            string t = _m_enemyCount.Text;
            int lastSlash = t.LastIndexOf("/");
            string num = t.Substring(lastSlash + 1);
            return System.Convert.ToInt32(num);
        }
        set
        {
            string t = _m_enemyCount.Text;
            int lastSlash = t.LastIndexOf("/");
            // Keeps the text before the slash: "4/10" set to 12 becomes "4/12". The label must
            // already contain a slash.
            string num = t.Substring(0, lastSlash);
            _m_enemyCount.Text = num + "/" + value;
        }
    }
    //当前场景的敌人数
    public int enemyCount
    {
        get
        {
            string t = _m_enemyCount.Text;
            int lastSlash = t.LastIndexOf("/");
            string num = t.Substring(0, lastSlash);
            return System.Convert.ToInt32(num);
        }
        set
        {
            string t = _m_enemyCount.Text;
            int lastSlash = t.LastIndexOf("/");
            // Keeps the text after the slash: "4/10" set to 3 becomes "3/10".
            string num = t.Substring(lastSlash + 1);
            _m_enemyCount.Text = value + "/" + num;
        }
    }

    public int money
    {
        get { return System.Convert.ToInt32(_m_money.Text); }
        set
        {
            // Capped at 999999: a value of 1234567 is shown as 999999.
            value = System.Math.Min(value, 999999);
            _m_money.Text = value.ToString();
        }
    }

    public int time
    {
        get { return timeInSec; }
        set
        {
            timeInSec = value;
            // Example: 125 becomes 2 minutes and 5 seconds, shown as "02:05". Minutes are not
            // capped, so 6000 shows "100:00".
            int min = value / 60;
            int sec = value % 60;
            string m = string.Empty;
            if (min < 10)
            {
                m = "0" + min.ToString();
            }
            else
            {
                m = min.ToString();
            }
            string s = string.Empty;
            if (sec < 10)
            {
                s = "0" + sec.ToString();
            }
            else
            {
                s = sec.ToString();
            }
            _m_time.Text = m + ":" + s;
        }
    }

    public int comboCount
    {
        get { return _m_comboCount; }
        set
        {
            _m_comboCount = value;
            // Every set restarts the timer, including a set to 0.
            _m_comboResetTime = 0;
            string text = _m_comboCount + " Combo";
            _m_combo.Text = _m_combo_.Text = text;
            // The panel is brought in only for a positive count; setting 0 leaves it as it is.
            if (_m_comboCount > 0)
            {
                _m_comboPanel.BringIn();
                _m_isBringIn = true;
            }
        }
    }

    public void OnHitCallback()
    {
        // Goes through the setter, so each hit restarts the timer and refreshes both combo labels.
        comboCount++;
    }

    public XProgressBar CreateProgressBar()
    {
        if (m_progressBar != null)
        {
            // Each call makes a new clone; the caller owns it and frees it with DeleteProgressBar.
            return Instantiate(m_progressBar) as XProgressBar;
        }

        return null;
    }

    public void DeleteProgressBar(ref XProgressBar bar)
    {
        if (bar != null)
        {
            Destroy(bar.gameObject);
            // The ref parameter nulls the caller's variable, so a second call does nothing.
            bar = null;
        }
    }

    protected void Awake()
    {
        _m_infoBar = GetComponentInChildren<XInfoBar>();
        _m_messageBoard = GetComponentInChildren<XMessageBoard>();

        // GameObject.Find looks up active objects by name; an object not found leaves its field
        // null.
        GameObject obj = GameObject.Find("Round");

        if (obj != null)
        {
            _m_round = obj.GetComponent<SpriteText>();
        }

        obj = GameObject.Find("VirtualGamePad");

        if (obj != null)
        {
            _m_virtualGamePad = obj.GetComponent<XVirtualGamePad>();
        }

        obj = GameObject.Find("EnemyCount");

        if (obj != null)
        {
            _m_enemyCount = obj.GetComponent<SpriteText>();
        }

        obj = GameObject.Find("TimeValue");

        if (obj != null)
        {
            _m_time = obj.GetComponent<SpriteText>();
        }

        obj = GameObject.Find("BuffWindow");

        if (obj != null)
        {
            _m_buffWindow = obj.GetComponent<XBuffWindow>();
        }

        obj = GameObject.Find("GameResultWindow");

        if (obj != null)
        {
            _m_gameResultWindow = obj.GetComponent<XGameResultWindow>();
        }

        obj = GameObject.Find("HelpWindow");

        if (obj != null)
        {
            _m_helpWindow = obj.GetComponent<XHelpWindow>();
        }

        obj = GameObject.Find("PauseWindow");

        if (obj != null)
        {
            _m_pauseWindow = obj.GetComponent<XPauseWindow>();
        }

        obj = GameObject.Find("Money");

        if (obj != null)
        {
            _m_money = obj.GetComponent<SpriteText>();
            // Subscribed only when the Money label exists; OnDestroy's removal is harmless if
            // nothing was added.
            XMain.instance.commonData.m_costMoneyEvent += CostMoneyHandler;
        }

        obj = GameObject.Find("ComboPanel");

        if (obj != null)
        {
            _m_comboPanel = obj.GetComponent<UIPanel>();
            SpriteText[] texts = _m_comboPanel.GetComponentsInChildren<SpriteText>();

            foreach (SpriteText t in texts)
            {
                // Both labels receive the same text in the comboCount setter.
                if (t.name == "Combo")
                {
                    _m_combo = t;
                }
                else if (t.name == "Combo_")
                {
                    _m_combo_ = t;
                }
            }
        }

        _m_comboResetTime = 0;
    }

	protected void Update () 
    {
        _m_comboResetTime += Time.deltaTime;

        // Example with 3 seconds: hits at 0 s and 2 s, then none; at 5 s the panel is dismissed
        // and the settle event gets 2. The count and timer reset even when the panel was not
        // shown.
        if (_m_comboResetTime >= m_comboResetTime)
        {
            if (_m_isBringIn)
            {
                if (m_settleComboEvent != null)
                {
                    m_settleComboEvent(_m_comboCount);
                }

                _m_comboPanel.Dismiss();
                _m_isBringIn = false;
            }

            _m_comboCount = 0;
            _m_comboResetTime = 0;
        }
	}

    protected void OnEnable()
    {
        //把钱设置为玩家目前携带的总金币数
        money = XMain.instance.commonData.totalMoney;
        // Puts the result window back at y 480 each time the HUD is enabled.
        gameResultWindow.transform.localPosition = new Vector3(0, 480, 0);
        infoBar.ClearInfo();
        time = 0;
    }

    protected void OnDestroy()
    {
        XMain.instance.commonData.m_costMoneyEvent -= CostMoneyHandler;
    }

    private void CostMoneyHandler(int totalMoney)
    {
        money = totalMoney;
    }
}
