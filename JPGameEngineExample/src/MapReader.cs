/*
 * Parses a map file into tiles, a hero start position and map objects. Each public method finds
 * its own section with FindTAG, which reopens the file, so the sections can be read in any order.
 * Map.LoadMap calls readMaptiles, getHeroStartPos and readMapObjects. Inside a section, every line
 * has the form name: value, value; and the section ends at its [/Name] line.
 */
using System;
using System.Drawing;
using JPGameEngineDLL;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;

namespace JPGameEngineExample
{
    internal class MapReader
        : XFileReader
    {
        public MapReader(string strFilepath)
          :
          base(strFilepath)
        {
        }

        public bool readMaptiles(ref Maptile[,] theMap)
        {
            uint uiWidth = 0U;
            // Expected layout, e.g. "Size: 3, 2;" followed by "1: 0, 1, 2;" and "2: 2, 2, 0;".
            if (FindTAG("[Map]"))
            {
                while (true)
                {
                    string identifier = getIdentifier();
                    if (identifier == m_strEndTAG)
                    {
                        break;
                    }
                    // Size must come before the rows. Until it is read, uiWidth is 0 and the row
                    // loop reads nothing.
                    if (identifier == "Size")
                    {
                        uiWidth = (uint)getValue();
                        uint uiHeight = (uint)getValue();
                        if (theMap != null)
                        {
                            theMap = null;
                        }
                        // The array is [width, height] and is indexed [column, row], matching
                        // Map's [x, y].
                        theMap = new Maptile[uiWidth, uiHeight];
                    }
                    else
                    {
                        // Any other identifier is a row number counted from 1 and must parse as a
                        // number, so "2" fills row 1. Each row must hold at least uiWidth values.
                        uint uiRow = Convert.ToUInt32(identifier) - 1U;
                        for (uint uiColumn = 0U; uiColumn < uiWidth; uiColumn += 1U)
                        {
                            uint tile = Convert.ToUInt32(getValue());
                            // Tiles keep pixel positions, so column 2 of row 1 sits at (64, 32).
                            theMap[uiColumn, uiRow] = new Maptile(uiColumn * 32U, uiRow * 32U, tile);
                        }
                    }
                }
                // True means the section was found, not that any row was read.
                return true;
            }
            return false;
        }

        public bool getHeroStartPos(Hero theHero)
        {
            if (FindTAG("[Hero]"))
            {
                while (true)
                {
                    string identifier = getIdentifier();
                    if (identifier == m_strEndTAG)
                    {
                        break;
                    }
                    if (identifier == "Startposition")
                    {
                        // The start position is in tiles, e.g. "Startposition: 4, 5;" puts the
                        // hero on tile (4, 5).
                        theHero.XPos = (sbyte)getValue();
                        theHero.YPos = (sbyte)getValue();
                    }
                }
                return true;
            }
            return false;
        }

        public void readMapObjects(Map theMap)
        {
            if (FindTAG("[MapObjects]"))
            {
                while (true)
                {
                    string identifier = getIdentifier();
                    if (identifier == m_strEndTAG)
                    {
                        break;
                    }
                    // Every object line starts with its tile x and y, which are read before the
                    // type is checked. So every line needs at least two values.
                    sbyte x = (sbyte)getValue();
                    sbyte y = (sbyte)getValue();
                    if (identifier != null)
                    {
                        // "load: x, y, file, toX, toY;" makes a LoadNewLevel, "fruit: x, y,
                        // energy;" makes a Fruit, and "teleporter: x, y, toX, toY;" makes a
                        // Teleporter. Other names add nothing.
                        if (!(identifier == "load"))
                        {
                            if (!(identifier == "fruit"))
                            {
                                if (identifier == "teleporter")
                                {
                                    sbyte toX = (sbyte)getValue();
                                    sbyte toY = (sbyte)getValue();
                                    theMap.MapObject_Add(new Teleporter(x, y, toX, toY));
                                }
                            }
                            else
                            {
                                // A negative value cast to uint becomes a very large number.
                                uint foodEnergy = (uint)getValue();
                                theMap.MapObject_Add(new Fruit(x, y, foodEnergy, Fruit.enumFruitType.Apple));
                            }
                        }
                        else
                        {
                            string filepath = getString();
                            sbyte toX = (sbyte)getValue();
                            sbyte toY = (sbyte)getValue();
                            theMap.MapObject_Add(new LoadNewLevel(x, y, filepath, toX, toY));
                        }
                    }
                }
            }
        }
    }
}
