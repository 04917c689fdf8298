/*
 * Loads the AllDatas/FormId XML resource into a map from item id to name. It also keeps a stack of
 * open UI path values that panels push and pop. Lookups convert a path value to its int and read
 * the map.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class PathData
{
    public int itemId;//物品编号
    public string itemName;//物品名称
}


/// <summary>
/// 界面层级关系管理器
/// </summary>
public class UIPathMgr : MonoBehaviour
{
    public static UIPathMgr Instance;

    public List<UIPathEnum> uiPath = new List<UIPathEnum>();

    public Dictionary<int, PathData> pathDataList = new Dictionary<int, PathData>();
    
    void Awake()
    {
        Instance = this;

        pathDataList.Clear();
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        TextAsset textAsset = Resources.Load("AllDatas/" + "FormId") as TextAsset;
        document.LoadXml(textAsset.text);

        XmlNode node = document.SelectSingleNode("ArrayOfItem");

        // Each ArrayOfItem child needs a name element and a numeric itemId element. A non-numeric
        // id makes int.Parse throw, and a repeated id makes Dictionary.Add throw.
        foreach (XmlElement xl1 in node.ChildNodes)
        {
            PathData pathData = new PathData();
            XmlNode xeName = xl1.SelectSingleNode("name");
            pathData.itemName = xeName.InnerText;

            XmlNode xeText = xl1.SelectSingleNode("itemId");
            pathData.itemId = int.Parse(xeText.InnerText);
            pathDataList.Add(pathData.itemId, pathData);
        }
    }

    public void ChangeUIPath(UIPathEnum pathEnum, bool open)
    {
        if (open)
        {
            uiPath.Add(pathEnum);
        }
        else
        {
            if (uiPath.Count > 0)
            {
                // Pops the last entry whichever path closed; closing with an empty stack is
                // ignored.
                uiPath.RemoveAt(uiPath.Count - 1);
            }
        }
    }

    public PathData GetCurPath()
    {
        // Throws when no path is open, because the index becomes -1.
        return GetPath(uiPath[uiPath.Count - 1]);
    }

    public PathData GetPath(UIPathEnum pathEnum)
    {
        // Throws KeyNotFoundException if the value is not in the XML.
        return pathDataList[(int)pathEnum];
    }

    public PathData GetPath(int path)
    {
        if (pathDataList.ContainsKey(path))
        {
            return pathDataList[path];
        }
        else
        {
            // Unknown ids fall back to the entry with id 1.
            return pathDataList[1];
        }
    }
}
