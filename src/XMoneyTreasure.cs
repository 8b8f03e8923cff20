/*
 * Its player handler adds m_money (100 by default) to the common data's total money, shows "+100"
 * on the text if there is one, and returns true.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/SystemModule/XMoneyTreasure")]
public class XMoneyTreasure : XBaseTreasure
{
	public int m_money = 100;

	protected override bool ProcessPlayerDefine(ref XUnit unit)
	{
		XMain.instance.commonData.totalMoney += m_money;
		if (_m_text != null)
		{
			_m_text.Text = "+" + m_money;
		}
		return true;
	}
}
