/*
 * Player info bar. Awake finds the level, HP and MP labels and the HP, MP and EXP progress bars
 * among the children by name, and unit callbacks update the bar values and labels. Setting a
 * flashing flag to true starts a coroutine that toggles its bar between white and its colour every
 * 0.05 s. Setting it to false stops the coroutine and restores white, and setting the value it
 * already has does nothing. The MP bar flashes while full, and OnDisable stops all flashing.
 */
using UnityEngine;
using System.Collections;

public class XInfoBar : MonoBehaviour 
{
    /// <summary>
    /// Colours alternated with white while the matching bar flashes.
    /// </summary>
    public Color m_HPFlashingColor = Color.white;
    public Color m_MPFlashingColor = Color.white;
    public Color m_EXPFlashingColor = Color.white;
    //头像
    private PackedSprite _m_headIcon;
    //等级
    private SpriteText _m_level;
    private SpriteText _m_HP;
    private SpriteText _m_MP;

    private UIProgressBar _m_hpBar;
    private UIProgressBar _m_mpBar;
    private UIProgressBar _m_expBar;

    private bool _m_isHPFlashing;
    private bool _m_isMPFlashing;
    private bool _m_isEXPFlashing;

    public PackedSprite headIcon
    {
        get { return _m_headIcon; }
        set { _m_headIcon = value; }
    }

    /// <summary>
    /// Write-only; does nothing if no "LV" label was found.
    /// </summary>
    public int level
    {
        set
        {
            if (_m_level != null)
            {
                _m_level.Text = "Lv\n" + value.ToString();
            }
        }
    }

    public float hpBarProgress
    {
        get { return _m_hpBar.Value; }
        set { _m_hpBar.Value = value; }
    }

    public float mpBarProgress
    {
        get { return _m_mpBar.Value; }
        set { _m_mpBar.Value = value; }
    }

    public bool flashingHP
    {
        get { return _m_isHPFlashing; }
        set
        {
            if (value == true)
            {
                // The coroutine starts only when the flag changes, so repeated true values do not
                // stack coroutines. It is started by name, so StopCoroutine with the same name can
                // stop it.
                if (value != _m_isHPFlashing)
                {
                    StartCoroutine("FlashingHP");
                }
            }
            else
            {
                if (value != _m_isHPFlashing)
                {
                    // White is restored because stopping leaves whatever colour was last set.
                    _m_hpBar.SetColor(Color.white);
                    StopCoroutine("FlashingHP");
                }
            }

            _m_isHPFlashing = value;
        }
    }

    public bool flashingMP
    {
        get { return _m_isMPFlashing; }
        set
        {
            if (value == true)
            {
                if (value != _m_isMPFlashing)
                {
                    StartCoroutine("FlashingMP");
                }
            }
            else
            {
                if (value != _m_isMPFlashing)
                {
                    _m_mpBar.SetColor(Color.white);
                    StopCoroutine("FlashingMP");
                }
            }

             _m_isMPFlashing = value;
        }
    }

    public bool flashingEXP
    {
        get { return _m_isEXPFlashing; }
        set
        {
            if (value == true)
            {
                if (value != _m_isEXPFlashing)
                {
                    StartCoroutine("FlashingEXP");
                }
            }
            else
            {
                if (value != _m_isEXPFlashing)
                {
                    _m_expBar.SetColor(Color.white);
                    StopCoroutine("FlashingEXP");
                }
            }

            _m_isEXPFlashing = value;
        }
    }

    public float expBarProgress
    {
        get { return _m_expBar.Value; }
        set { _m_expBar.Value = value; }
    }

    public void ClearInfo()
    {
        hpBarProgress = 0;
        mpBarProgress = 0;
        expBarProgress = 0;
        // Only the HP label is cleared; the level and MP text are kept.
        _m_HP.Text = string.Empty;
    }

    public void OnLvUpCallback(XUnit unit, int LV)
    {
        level = LV;
    }

    public void ChangeHPCallback(XUnit sender, int currentHP, int maxHP)
    {
        // The cast to float happens before the division, so 30/120 gives 0.25 rather than integer
        // 0. A maxHP of 0 gives a non-finite float, not an exception.
        hpBarProgress = (float)currentHP / maxHP;
        if (_m_HP != null)
        {
            _m_HP.Text = currentHP.ToString() + "/" + maxHP.ToString();
        }
    }
    public void ChangeMPCallback(XUnit sender, int currentMP, int maxMP)
    {
        mpBarProgress = (float)currentMP / maxMP;

        // Example: 50/50 gives 1 and the bar flashes; 49/50 stops it.
        if (mpBarProgress >= 1)
        {
            flashingMP = true;
        }
        else
        {
            flashingMP = false;
        }

        if (_m_MP != null)
        {
            _m_MP.Text = currentMP.ToString() + "/" + maxMP.ToString();
        }
    }
    public void ChangeEXPCallback(XUnit sender, int currentEXP, int nextLevelEXP)
    {
        // Sets only the EXP bar's value; its flashing is not changed here.
        expBarProgress = (float)currentEXP / nextLevelEXP;
    }

    protected void Awake()
    {
        // Takes the first PackedSprite found on this object or its children.
        _m_headIcon = GetComponentInChildren<PackedSprite>();
        SpriteText[] texts = GetComponentsInChildren<SpriteText>();
        foreach (SpriteText t in texts)
        {
            if (t.name == "LV")
            {
                _m_level = t;
            }
            else if (t.name == "HP")
            {
                _m_HP = t;
            }
            else if (t.name == "MP")
            {
                _m_MP = t;
            }
        }

        UIProgressBar[] bars = GetComponentsInChildren<UIProgressBar>();

        foreach (UIProgressBar b in bars)
        {
            if (b.name == "HpBar")
            {
                _m_hpBar = b;
            }
            else if (b.name == "MpBar")
            {
                _m_mpBar = b;
            }
            else if (b.name == "ExpBar")
            {
                _m_expBar = b;
            }
            else
            {
                // Any other bar is logged and ignored.
                XDebug.LogWarning("XInfoBar::Awake: There is a UIProgressBar component un-know!!");
            }
        }

        // All three bars must have been found; each starts empty.
        _m_hpBar.Value = 0;
        _m_mpBar.Value = 0;
        _m_expBar.Value = 0;
    }
    
    protected void OnDisable()
    {
        // Stops every flashing coroutine and puts each bar back to white; the flags are cleared so
        // that flashing starts again when it is next asked for.
        StopAllCoroutines();
        _m_mpBar.SetColor(Color.white);
        _m_hpBar.SetColor(Color.white);
        _m_expBar.SetColor(Color.white);
        _m_isHPFlashing = _m_isMPFlashing = _m_isEXPFlashing = false;
    }

    private IEnumerator FlashingHP()
    {
        Color c = Color.white;
        while(true)
        {
            // Because c starts white, the first step shows the flash colour.
            if(c == Color.white)
            {
                c = m_HPFlashingColor;
            }
            else
            {
                c = Color.white;
            }

            _m_hpBar.SetColor(c);

            // A 0.05 s wait per change gives ten colour changes a second, paused while
            // Time.timeScale is 0.
            yield return new WaitForSeconds(0.05f);
        }
    }

    private IEnumerator FlashingMP()
    {
        Color c = Color.white;
        while (true)
        {
            if (c == Color.white)
            {
                c = m_MPFlashingColor;
            }
            else
            {
                c = Color.white;
            }

            _m_mpBar.SetColor(c);

            yield return new WaitForSeconds(0.05f);
        }
    }

    private IEnumerator FlashingEXP()
    {
        Color c = Color.white;
        while (true)
        {
            if (c == Color.white)
            {
                c = m_EXPFlashingColor;
            }
            else
            {
                c = Color.white;
            }

            _m_expBar.SetColor(c);

            yield return new WaitForSeconds(0.05f);
        }
    }
}
