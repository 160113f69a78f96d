/*
 * Loads the game's catalogue of worlds and packs from the "Config" XML text asset in Resources,
 * once, in the static constructor that runs on first use of the class. Worlds hold packs, and
 * reading a world's Packs sets each pack's World back-reference. A pack needs that reference to
 * build the resource paths it probes for its level ids. Lookups by name return the first match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Config")]
public class Config
{
    [XmlArray("Worlds")]
    [XmlArrayItem("World")]
    public List<World> Worlds = new List<World>();

    private Config()
    {
    }

    /// <summary>
    /// A missing asset or malformed XML throws here, which surfaces as a
    /// TypeInitializationException on first access to Config.
    /// </summary>
    static Config()
    {
        var xml = Resources.Load<TextAsset>("Config");

        var serializer = new XmlSerializer(typeof(Config));


        using (TextReader reader = new StringReader(xml.text))
        {
            Instance = serializer.Deserialize(reader) as Config;
        }
    }

    public static Config Instance { get; private set; }

    public static World GetWorld(string name)
    {
        // Returns null when no world has that name.
        return Instance.Worlds.Where(w => w.Name == name).FirstOrDefault();
    }

    public class World
    {
        [XmlAttribute("name")]
        public string Name;
        [XmlAttribute("price")]
        public int Price;
        [XmlIgnore]
        private bool IsLoaded;

        [XmlArray("Packs")]
        [XmlArrayItem("Pack")]
        public List<Pack> _Packs = new List<Pack>();

        /// <summary>
        /// On each read while IsLoaded is false, this getter assigns every pack's World before
        /// returning the list.
        /// </summary>
        [XmlIgnore]
        public List<Pack> Packs
        {
            get
            {
                if (!IsLoaded && _Packs != null)
                {
                    foreach (var pack in _Packs)
                    {
                        pack.World = this;
                    }
                }
                
                return _Packs;
            }
            set { _Packs = value; }
        }

        /// <summary>
        /// Assigns World again on the pack that was found.
        /// </summary>
        public Pack GetPack(string name)
        {
            Pack pack = Packs.Where(p => p.Name == name).FirstOrDefault();
            pack.World = this;
            return pack;
        }
    }

    public class Pack
    {
        [XmlAttribute("name")]
        public string Name;
        [XmlAttribute("price")]
        public int Price;
        [XmlAttribute("startId")]
        public int StartId;
        [XmlAttribute("type")]
        public string Type;


        [XmlIgnore]
        public World World;

        [XmlIgnore]
        private int[] _Levels;

        [XmlIgnore]
        public int[] Levels
        {
            get
            {
                if (_Levels == null)
                {
                    var result = new List<int>();
                    // Probes ids upward from StartId and stops at the first missing asset. With
                    // StartId 1 and assets 1, 2 and 3 present, the result is [1, 2, 3]. The result
                    // is cached after the first read.
                    for (int i = StartId; i < Int32.MaxValue; i++)
                    {
                        UnityEngine.Object resLevel = Resources.Load(World.Name + "/Levels/" + Name + "/" + i);
                        if (resLevel != null)
                        {
                            result.Add(i);
                        }
                        else
                        {
                            break;
                        }
                    }
                    _Levels = result.ToArray();
                }
                return _Levels;
            }
        }
    }
}
