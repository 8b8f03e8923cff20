/*
 * Builds a level-to-experience lookup from an XML text resource and answers queries against it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;

public class XExpTable
{
	private Dictionary<int, int> _m_expTable = new Dictionary<int, int>();

	public XExpTable()
	{
	}

	public void LoadFile(string path)
	{
		TextAsset binAsset = Resources.Load(path) as TextAsset;

		XmlReader xmlReader = XmlReader.Create(new StringReader(binAsset.text));

		while(xmlReader.Read())
		{
			switch(xmlReader.NodeType)
			{
			case XmlNodeType.Element:
				int level = 0;
				int exp = 0;
				while(xmlReader.MoveToNextAttribute())
				{
					if (xmlReader.Name == "num")
					{
						// A non-numeric value makes Convert.ToInt32 throw.
						level = Convert.ToInt32(xmlReader.Value);
					}
					else if (xmlReader.Name == "exp")
					{
						exp = Convert.ToInt32(xmlReader.Value);
					}
				}
				// Elements without a nonzero num attribute are skipped, and a repeated level makes
				// Dictionary.Add throw.
				if (level != 0)
				{
					_m_expTable.Add(level, exp);
				}
				break;
			}
		}
	}

	public int GetExp(int level)
	{
		int exp = 0;
		if (_m_expTable.TryGetValue(level, out exp))
		{
			return exp;
		}
		// -1 marks a level missing from the table.
		return -1;
	}
}
