/*
 * Loads season, series and level definitions, plus gun store data, from two XML text assets in
 * Resources into nested lists. Awake loads both assets and passes each text to a reader that walks
 * the XML tree into serializable classes: seasons hold series, series hold levels, and stores hold
 * guns. A static flag keeps the first instance alive across scene loads and destroys later copies.
 * A list is replaced only when its asset loads.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;

public class GameDataReader : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads.
    /// </summary>
    private static bool isLoaded = false;

    //Setting up game DATA
    public List<Seasons> AllSeason;
    public List<GunStore> AllGuns;

    private TextAsset GameData;
    private TextAsset GunStoreData;

    void Awake()
    {
        // The first instance to wake sets the flag and is kept across scene loads; any later
        // instance destroys its own GameObject. Destroy takes effect at the end of the frame, so
        // the loading below still runs on that instance.
        if (!isLoaded)
        {
            isLoaded = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }


        // Paths are relative to a Resources folder and leave out the extension. The as-cast gives
        // null when the asset is missing or is not a TextAsset, and the checks below then skip
        // parsing.
        GameData = Resources.Load("CustomData/GameData") as TextAsset;
        GunStoreData = Resources.Load("CustomData/GunStore") as TextAsset;

        if (GameData != null)
            ReadingSeason(GameData.text);
        if (GunStoreData != null)
            ReadingGunStore(GunStoreData.text);
    }

    //  Reads all the data from XML data file
    private void ReadingSeason(string file)
    {
        XmlDocument myDocument = new XmlDocument();
        // A null resolver stops the parser from fetching any external DTD or entity that the text
        // refers to.
        myDocument.XmlResolver = null;
        myDocument.LoadXml(file);

        // Expects the document's last node to be the root element, and the root's last child to be
        // the container whose children are the seasons, e.g.
        // <root><seasons><A/><B/></seasons></root>.
        XmlNode mainNode = myDocument.LastChild.LastChild;
        // A new list is built on each call, so reading replaces any seasons held before.
        AllSeason = new List<Seasons>();

        for (int i = 0; i < mainNode.ChildNodes.Count; i++)
        {
            XmlNode SeasonNode = mainNode.ChildNodes.Item(i);
            Seasons mySeason = new Seasons(SeasonNode);

            // Logs each season's tag name to the Unity console.
            print(mySeason.Name);

            AllSeason.Add(mySeason);
        }
    }
    private void ReadingGunStore(string file)
    {
        XmlDocument myDocument = new XmlDocument();
        myDocument.XmlResolver = null;
        myDocument.LoadXml(file);

        // Same layout as the season file, with one child per store under the container.
        XmlNode mainNode = myDocument.LastChild.LastChild;
        AllGuns = new List<GunStore>();

        for (int i = 0; i < mainNode.ChildNodes.Count; i++)
        {
            XmlNode gunStoreNode = mainNode.ChildNodes.Item(i);
            GunStore myGunStore = new GunStore(gunStoreNode);
            AllGuns.Add(myGunStore);
        }
    }



    /// <summary>
    /// Serializable lets Unity show stores and their guns in the Inspector.
    /// </summary>
    [Serializable]
    public class GunStore
    {
        public string Name;
        public List<MyGuns> listOfGuns;

        public GunStore(XmlNode StoreNode)
        {
            listOfGuns = new List<MyGuns>();
            // The store name is the element's tag name, not its text. Every child node is read as
            // one gun.
            Name = StoreNode.Name;

            for (int i = 0; i < StoreNode.ChildNodes.Count; i++)
            {
                XmlNode gunDataNode = StoreNode.ChildNodes.Item(i);
                MyGuns myGuns = new MyGuns(gunDataNode);
                listOfGuns.Add(myGuns);
            }
        }
    }

    [Serializable]
    public class MyGuns
    {
        public string Name, PriceType;
        public int Price, Clip, Accuracy, Damage, Range;

        /// <summary>
        /// Reads each child of a gun element by exact, case-sensitive tag name. A missing tag
        /// leaves its field null or 0, an unknown tag is ignored, and a repeated tag overwrites the
        /// earlier value. int.Parse throws on empty or non-numeric text, and the exception
        /// propagates out through ReadingGunStore and Awake.
        /// </summary>
        public MyGuns(XmlNode gunNode)
        {
            for (int i = 0; i < gunNode.ChildNodes.Count; i++)
            {
                XmlNode Node = gunNode.ChildNodes.Item(i);

                if (Node.Name.Equals("name"))
                {
                    this.Name = Node.InnerText;
                }
                else if (Node.Name.Equals("price_value"))
                {
                    this.Price = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("price_type"))
                {
                    this.PriceType = Node.InnerText;
                }
                else if (Node.Name.Equals("clip"))
                {
                    this.Clip = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("accuracy"))
                {
                    this.Accuracy = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("damage"))
                {
                    this.Damage = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("range"))
                {
                    this.Range = int.Parse(Node.InnerText);
                }
            }
        }

    }

    //  FOR EACH SEASON
    [Serializable]
    public class Seasons
    {
        public string Name;
        public List<Series> listOfSeries;

        /// <summary>
        /// The season's name is its tag. Series come from the children of the season element's last
        /// child, so any earlier children are skipped. Example:
        /// &lt;Winter&gt;&lt;info/&gt;&lt;list&gt;&lt;A/&gt;&lt;B/&gt;&lt;/list&gt;&lt;/Winter&gt;
        /// gives the name Winter and the series A and B.
        /// </summary>
        public Seasons(XmlNode SeasonDataNode)
        {   
            listOfSeries = new List<Series>();
            Name = SeasonDataNode.Name;

            for (int i = 0; i < SeasonDataNode.LastChild.ChildNodes.Count; i++)
            {

                XmlNode SeriesNode = SeasonDataNode.LastChild.ChildNodes.Item(i);
                Series mySeries = new Series(SeriesNode);
                listOfSeries.Add(mySeries);
            }
        }

        /// <summary>
        /// The id is a zero-based index in document order, not a parsed value. An id outside 0 to
        /// count minus 1 throws ArgumentOutOfRangeException.
        /// </summary>
        public Series getSeriesWithID(int id)
        {
            return listOfSeries[id];
        }
    }

    [Serializable]
    public class Series
    {
        public string Name;
        public List<Levels> listOfLevels;

        public Series(XmlNode seriesNode)
        {
            listOfLevels = new List<Levels>();
            Name = seriesNode.Name;

            // The parameter is moved to its last child, so the loop walks the level elements
            // inside it. The name is read before this, so it stays the series' own tag.
            seriesNode = seriesNode.LastChild;

            for (int i = 0; i < seriesNode.ChildNodes.Count; i++)
            {

                XmlNode seriesDataNode = seriesNode.ChildNodes.Item(i);
                Levels myLevels = new Levels(seriesDataNode);
                listOfLevels.Add(myLevels);
            }
        }

        /// <summary>
        /// Uses the same zero-based, document-order indexing as getSeriesWithID.
        /// </summary>
        public Levels getLevelsWithId(int id)
        {
            return listOfLevels[id];
        }
    }

    [Serializable]
    public class Levels
    {
        /// <summary>
        /// An auto-property, so Unity's serializer leaves it out and it does not appear in the
        /// Inspector.
        /// </summary>
        public int levelNo { get; set; }

        public string Objective;

        public float LevelTime;
        public int GoldReward, CashReward, Xp;

        public string Gun;
        public int Chiefs;
        public int Commandors;
        public int Soldiers;
        public int Rangers;
        public string MainTarget;

        public string GunType;

        /// <summary>
        /// Unknown tags are skipped. The level time is read with a dot decimal separator, whatever the
        /// device's culture.
        /// </summary>
        public Levels(XmlNode levelDataNode)
        {
            // As with guns, a missing tag keeps its default value and a repeated tag's last value
            // wins. The integer fields use int.Parse, which throws on text such as 2.5.
            for (int i = 0; i < levelDataNode.ChildNodes.Count; i++)
            {
                XmlNode Node = levelDataNode.ChildNodes.Item(i);

                if (Node.Name.Equals("number"))
                {
                    this.levelNo = int.Parse(Node.InnerText);
                }

                else if (Node.Name.Equals("objective"))
                {
                    this.Objective = Node.InnerText;
                }

                else if (Node.Name.Equals("reward_gold"))
                {
                    this.GoldReward = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("reward_cash"))
                {
                    this.CashReward = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("gun"))
                {
                    this.Gun = Node.InnerText;

                }
                else if (Node.Name.Equals("xp"))
                {
                    this.Xp = int.Parse(Node.InnerText);
                }

                else if (Node.Name.Equals("chief"))
                {
                    this.Chiefs = int.Parse(Node.InnerText);
                }

                else if (Node.Name.Equals("commandor"))
                {
                    this.Commandors = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("ranger"))
                {
                    this.Rangers = int.Parse(Node.InnerText);
                }
                else if (Node.Name.Equals("soldier"))
                {
                    this.Soldiers = int.Parse(Node.InnerText);
                }

                else if (Node.Name.Equals("time"))
                {
                    this.LevelTime = float.Parse(Node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                }

                else if (Node.Name.Equals("target"))
                {
                    this.MainTarget = Node.InnerText;
                }

                else if (Node.Name.Equals("gun_type"))
                {
                    this.GunType = Node.InnerText;
                }

            }

        }
    }
}
