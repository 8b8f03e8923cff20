/*
 * Lets the player spend a pool of unspent points on CON, DEX and STR for the character in the
 * current slot, staging the additions in a temporary XSkillPoint until they are committed. Each
 * Add method takes one point from the pool, adds it to the staged value and shows base plus staged
 * on its label. AddToAttr writes the sums into both the loaded unit's attributes and the current
 * data slot and stores the remaining pool back in common data. It then calls ResetTempSkillPoints,
 * which reloads the pool, zeroes the staging, refreshes the labels and shows or hides the add
 * buttons.
 */
using UnityEngine;


public class XCharPropPanelOperator : MonoBehaviour 
{
	public XCharLoader m_charLoader;
	
	public SpriteText m_Money;
	public SpriteText m_attrSTR;
	public SpriteText m_attrDEX;
	public SpriteText m_attrCON;
	public SpriteText m_skillpoint;

    public GameObject[] skillButtons;


    /// <summary>
    /// Points left to spend on this visit; taken from commonData.SkillPoint at each reset and
    /// written back only by AddToAttr.
    /// </summary>
    private int _m_restskillpoints;
    
    //临时的技能点
    private XSkillPoint _m_temSP = new XSkillPoint();

    public void OnBringIn()
    {
        // Load before the reset, which reads the character; each opening discards any uncommitted
        // additions from the last visit.
        m_charLoader.LoadSlotChar(XMain.instance.commonData.m_currentSlotDataIndex);
        ResetTempSkillPoints();
    }
	
    //加法模块
	public void AddCON()
    {
		// The guard keeps the pool from going below zero. Example: pool 2, base CON 5: the first
		// press shows 6 with pool 1, the second shows 7 with pool 0, and a third changes nothing.
		// The buttons stay visible until the next reset.
		if(_m_restskillpoints > 0)
		{
			_m_temSP.m_CON++;
			_m_restskillpoints--;
			m_attrCON.Text = (GetCurrentUnitSkillPoint().m_CON + _m_temSP.m_CON).ToString();
			m_skillpoint.Text = _m_restskillpoints.ToString();	
		}
	}
	
	public void AddDEX()
    {
		if(_m_restskillpoints > 0)
		{
			_m_temSP.m_DEX++;
			_m_restskillpoints--;
			m_attrDEX.Text = (GetCurrentUnitSkillPoint().m_DEX + _m_temSP.m_DEX).ToString();
			m_skillpoint.Text = _m_restskillpoints.ToString();	
		}
	}
	
	public void AddSTR()
    {
		if(_m_restskillpoints > 0)
		{
			_m_temSP.m_STR++;
			_m_restskillpoints--;
			m_attrSTR.Text = (GetCurrentUnitSkillPoint().m_STR + _m_temSP.m_STR).ToString();
			m_skillpoint.Text = _m_restskillpoints.ToString();	
		}
	}
    //加法模块end
    
    //返回当前角色所拥有的技能点
    public XSkillPoint GetCurrentUnitSkillPoint()
    {
        // Looks up the slot's unit in the loader, so LoadSlotChar must already have loaded that
        // slot, as OnBringIn does.
        int index = XMain.instance.commonData.m_currentSlotDataIndex;
        XUnit unit = m_charLoader.m_SlotChar[index];
        return unit.unitAttributeOp.unitAttribute.m_skillPoint;
        
    }
	//把临时加法点加到当前角色属性上
	public void AddToAttr()
    {
        XSkillPoint sp =  GetCurrentUnitSkillPoint();
        // Each line adds the staged value into the unit's skill point with += and assigns the same
        // sum to the data slot, so both end equal. Example: CON 5 with 2 staged gives 7 in both.
        // INT is committed too, but nothing here stages it, so it adds 0.
        XMain.instance.commonData.currentDataSlot.m_skillPoint.m_CON = sp.m_CON += _m_temSP.m_CON;
        XMain.instance.commonData.currentDataSlot.m_skillPoint.m_DEX = sp.m_DEX += _m_temSP.m_DEX;
        XMain.instance.commonData.currentDataSlot.m_skillPoint.m_INT = sp.m_INT += _m_temSP.m_INT;
        XMain.instance.commonData.currentDataSlot.m_skillPoint.m_STR = sp.m_STR += _m_temSP.m_STR;
        // The remaining count is stored, so the spent points leave the pool.
        XMain.instance.commonData.SkillPoint = _m_restskillpoints;

        // The reset must follow the commit, so the staged values return to zero and are not added
        // a second time.
        ResetTempSkillPoints();
	}

	private void ResetTempSkillPoints()
    {
        _m_restskillpoints = XMain.instance.commonData.SkillPoint;

		_m_temSP.m_CON = 0;
		_m_temSP.m_DEX = 0;
		_m_temSP.m_INT = 0;
		_m_temSP.m_STR = 0;

        XSkillPoint sp = GetCurrentUnitSkillPoint();
        m_attrCON.Text = sp.m_CON.ToString();
        m_attrDEX.Text = sp.m_DEX.ToString();
        m_attrSTR.Text = sp.m_STR.ToString();
        m_skillpoint.Text = _m_restskillpoints.ToString();
        
        // With points left, every entry of skillButtons is activated along with its children; with
        // 0 points, all of them are deactivated.
        if (_m_restskillpoints > 0)
        {

            for (int i = 0; i < skillButtons.GetLength(0); i++)
            {
                skillButtons[i].SetActiveRecursively(true);
            }

        }

        else
        {
            for (int i = 0; i < skillButtons.GetLength(0); i++)
            {
                skillButtons[i].SetActiveRecursively(false);
            }
        }
	}

    /// <summary>
    /// Ignores its argument and reads totalMoney from common data.
    /// </summary>
    private void CostMoneyHandler(int totalMoney)
    {
        m_Money.Text = XMain.instance.commonData.totalMoney.ToString();
    }

    protected void Awake()
    {
        // Subscribed here and removed in OnDestroy, so the event stops calling into a destroyed
        // panel.
        XMain.instance.commonData.m_costMoneyEvent += CostMoneyHandler;
        m_Money.Text = XMain.instance.commonData.totalMoney.ToString();
    }

    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
	
	protected void OnEnable()
	{
	}

    protected void OnDisable()
    {
        // Hides the loader's characters whenever this panel is disabled.
        m_charLoader.HideAllChars();
    }
    
    protected void OnDestroy()
    {
        XMain.instance.commonData.m_costMoneyEvent -= CostMoneyHandler;
    }
}
