/*
 * Loads XML tables from Resources into lists of plain structs for skins, per-level items, level
 * settings and endless-mode scores. Each static reader loads a TextAsset by Resources path, parses
 * it with Mono's SecurityParser and walks the root's direct children. Every child tagged table
 * becomes one struct built from its attributes, while children with other tags are skipped, and
 * the list keeps document order. Numeric attributes go through int.Parse, so a missing or
 * non-numeric value throws and aborts the whole read.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;

public class XmlReader : MonoBehaviour
{
    /// <summary>
    /// One skin row: only SkinID, Price and UnlockConditions are parsed as numbers, and the other
    /// fields keep the attribute text, which is null when the attribute is absent.
    /// </summary>
    public struct SkinData
    {
        public int SkinID;
        public string UnlockType;
        public int Price;
        public int UnlockConditions;
        public string SkinName;
        public string Description;
        public string SkinType;
        public string TaskFinish;
        public string UnlockStatus;
        public string NewItem;
    }

    /// <summary>
    /// One row of ReadItemData: index comes from the level attribute, and items always has 20
    /// slots, filled from item1 through item20.
    /// </summary>
    public  struct ItemData
    {
        public int index;
        public int[] items;
    }

    /// <summary>
    /// One row of ReadLevelData; weights always holds weight1 through weight20 in slots 0 to 19.
    /// </summary>
    public struct LevelData
    {
        public int level;
        public int targetCount;
        public int itemColorId;
        public int clearColorID;
        public int cylinderColorID;
        public int sum;
        public int[] weights;
    }

    /// <summary>
    /// One row of ReadEndlessData; weights holds ten values from score-named attributes, with slot
    /// 0 from score20 up to slot 9 from score3000.
    /// </summary>
    public struct EndlessData
    {
        public int id;
        public int[] weights;
    }

    /// <summary>
    /// path is a Resources path without the file extension; if nothing is found, Resources.Load
    /// returns null and reading ts.text throws.
    /// </summary>
    public static List<SkinData> ReadSkinData(string path)
    {
        List<SkinData> skinDataList = new List<SkinData> { };
        TextAsset ts = (TextAsset)Resources.Load(path);

        SecurityParser mXml = new SecurityParser();
        mXml.LoadXml(ts.text);


        // ToXml returns the parsed root element; only its direct children are examined, so nested
        // tables are never read.
        SecurityElement root = mXml.ToXml();

        IEnumerator tableenum = root.Children.GetEnumerator();

        while (tableenum.MoveNext())
        {
            SecurityElement table = (SecurityElement)tableenum.Current;

            // The tag comparison is exact and case-sensitive, so only elements named table become
            // rows.
            if (table.Tag.Equals("table"))
            {
                SkinData skinData = new SkinData();
                // Attribute returns null for a missing name and int.Parse then throws, so every
                // numeric attribute is required, while the string fields simply stay null.
                skinData.SkinID = int.Parse(table.Attribute("SkinID"));
                skinData.UnlockType = table.Attribute("UnlockType");
                skinData.Price = int.Parse(table.Attribute("Price"));
                skinData.UnlockConditions = int.Parse(table.Attribute("UnlockConditions"));
                skinData.SkinName = table.Attribute("SkinName");
                skinData.Description = table.Attribute("Description");
                skinData.SkinType = table.Attribute("SkinType");
                skinData.TaskFinish = table.Attribute("TaskFinish");
                skinData.UnlockStatus = table.Attribute("UnlockStatus");
                skinData.NewItem = table.Attribute("NewItem");
                skinDataList.Add(skinData);
            }
        }

        Debug.Log("XmlReader:ReadSkinData is reading...");
        return skinDataList;
    }

    /// <summary>
    /// Works like ReadSkinData, but every value in a row is numeric.
    /// </summary>
    public static List<ItemData> ReadItemData(string path)
    {
        List<ItemData> itemDataList = new List<ItemData> { };
        TextAsset ts = (TextAsset)Resources.Load(path);
        SecurityParser mXml = new SecurityParser();
        mXml.LoadXml(ts.text);

        SecurityElement root = mXml.ToXml();

        IEnumerator tableenum = root.Children.GetEnumerator();


        while (tableenum.MoveNext())
        {
            SecurityElement table = (SecurityElement)tableenum.Current;


            if (table.Tag.Equals("table"))
            {
                ItemData itemData= new ItemData();
                // The struct field index is filled from the level attribute, not from an attribute
                // named index.
                itemData.index= int.Parse(table.Attribute("level"));

                // Always 20 entries: extra item attributes are ignored, and a row missing any of
                // item1 to item20 throws.
                itemData.items = new int[20];
                itemData.items[0] = int.Parse(table.Attribute("item1"));
                itemData.items[1] = int.Parse(table.Attribute("item2"));
                itemData.items[2] = int.Parse(table.Attribute("item3"));
                itemData.items[3] = int.Parse(table.Attribute("item4"));
                itemData.items[4] = int.Parse(table.Attribute("item5"));
                itemData.items[5] = int.Parse(table.Attribute("item6"));
                itemData.items[6] = int.Parse(table.Attribute("item7"));
                itemData.items[7] = int.Parse(table.Attribute("item8"));
                itemData.items[8] = int.Parse(table.Attribute("item9"));
                itemData.items[9] = int.Parse(table.Attribute("item10"));
                itemData.items[10] = int.Parse(table.Attribute("item11"));
                itemData.items[11] = int.Parse(table.Attribute("item12"));
                itemData.items[12] = int.Parse(table.Attribute("item13"));
                itemData.items[13] = int.Parse(table.Attribute("item14"));
                itemData.items[14] = int.Parse(table.Attribute("item15"));
                itemData.items[15] = int.Parse(table.Attribute("item16"));
                itemData.items[16] = int.Parse(table.Attribute("item17"));
                itemData.items[17] = int.Parse(table.Attribute("item18"));
                itemData.items[18] = int.Parse(table.Attribute("item19"));
                itemData.items[19] = int.Parse(table.Attribute("item20"));
                itemDataList.Add(itemData);
            }
        }

        Debug.Log("XmlReader:ReadItemData is reading...");
        return itemDataList;
    }

    /// <summary>
    /// Works like ReadItemData, with six scalar fields read before the weights.
    /// </summary>
    public static List<LevelData> ReadLevelData(string path)
    {
        List<LevelData> levelDataList = new List<LevelData> { };
        TextAsset ts = (TextAsset)Resources.Load(path);
        SecurityParser mXml = new SecurityParser();
        mXml.LoadXml(ts.text);

        SecurityElement root = mXml.ToXml();

        IEnumerator tableenum = root.Children.GetEnumerator();


        while (tableenum.MoveNext())
        {
            SecurityElement table = (SecurityElement)tableenum.Current;


            if (table.Tag.Equals("table"))
            {
                LevelData levelData = new LevelData();
                levelData.level = int.Parse(table.Attribute("level"));
                levelData.targetCount = int.Parse(table.Attribute("targetCount"));
                levelData.itemColorId= int.Parse(table.Attribute("itemColorId"));
                levelData.clearColorID = int.Parse(table.Attribute("clearColorID"));
                levelData.cylinderColorID = int.Parse(table.Attribute("cylinderColorID"));
                levelData.sum = int.Parse(table.Attribute("sum"));

                // Fixed at 20 like ItemData.items, with weightN in slot N-1; for example, weight5
                // lands in weights[4].
                levelData.weights = new int[20];
                levelData.weights[0] = int.Parse(table.Attribute("weight1"));
                levelData.weights[1] = int.Parse(table.Attribute("weight2"));
                levelData.weights[2] = int.Parse(table.Attribute("weight3"));
                levelData.weights[3] = int.Parse(table.Attribute("weight4"));
                levelData.weights[4] = int.Parse(table.Attribute("weight5"));
                levelData.weights[5] = int.Parse(table.Attribute("weight6"));
                levelData.weights[6] = int.Parse(table.Attribute("weight7"));
                levelData.weights[7] = int.Parse(table.Attribute("weight8"));
                levelData.weights[8] = int.Parse(table.Attribute("weight9"));
                levelData.weights[9] = int.Parse(table.Attribute("weight10"));
                levelData.weights[10] = int.Parse(table.Attribute("weight11"));
                levelData.weights[11] = int.Parse(table.Attribute("weight12"));
                levelData.weights[12] = int.Parse(table.Attribute("weight13"));
                levelData.weights[13] = int.Parse(table.Attribute("weight14"));
                levelData.weights[14] = int.Parse(table.Attribute("weight15"));
                levelData.weights[15] = int.Parse(table.Attribute("weight16"));
                levelData.weights[16] = int.Parse(table.Attribute("weight17"));
                levelData.weights[17] = int.Parse(table.Attribute("weight18"));
                levelData.weights[18] = int.Parse(table.Attribute("weight19"));
                levelData.weights[19] = int.Parse(table.Attribute("weight20"));
                levelDataList.Add(levelData);
            }
        }

        Debug.Log("XmlReader:ReadLevelDatais reading...");
        return levelDataList;
    }

    /// <summary>
    /// Works like ReadItemData with ten slots instead of twenty, keyed by id.
    /// </summary>
    public static List<EndlessData> ReadEndlessData(string path)
    {
        List<EndlessData> endlessDataList = new List<EndlessData> { };
        TextAsset ts = (TextAsset)Resources.Load(path);
        SecurityParser mXml = new SecurityParser();
        mXml.LoadXml(ts.text);

        SecurityElement root = mXml.ToXml();

        IEnumerator tableenum = root.Children.GetEnumerator();


        while (tableenum.MoveNext())
        {
            SecurityElement table = (SecurityElement)tableenum.Current;


            if (table.Tag.Equals("table"))
            {
                EndlessData endlessData = new EndlessData();
                endlessData.id= int.Parse(table.Attribute("id"));
                // Slot order follows the rising thresholds in the attribute names, so weights[3]
                // comes from score180 and weights[9] from score3000.
                endlessData.weights = new int[10];
                endlessData.weights[0] = int.Parse(table.Attribute("score20"));
                endlessData.weights[1] = int.Parse(table.Attribute("score50"));
                endlessData.weights[2] = int.Parse(table.Attribute("score100"));
                endlessData.weights[3] = int.Parse(table.Attribute("score180"));
                endlessData.weights[4] = int.Parse(table.Attribute("score250"));
                endlessData.weights[5] = int.Parse(table.Attribute("score350"));
                endlessData.weights[6] = int.Parse(table.Attribute("score500"));
                endlessData.weights[7] = int.Parse(table.Attribute("score800"));
                endlessData.weights[8] = int.Parse(table.Attribute("score1500"));
                endlessData.weights[9] = int.Parse(table.Attribute("score3000"));
                endlessDataList.Add(endlessData);
            }
        }

        Debug.Log("XmlReader:ReadEndlessData is reading...");
        return endlessDataList;
    }
}
