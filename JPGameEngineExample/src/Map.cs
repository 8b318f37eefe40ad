/*
 * Owns the tile grid, the hero and the list of map objects, and answers Hero.Move's questions
 * about walkability and what stands on a tile. The constructor loads the static graphics and
 * sounds for tiles, fruits and teleporters, so the sprite container and game engine must exist
 * first. LoadHero must run before LoadMap, because LoadMap writes the start position into the
 * hero.
 */
using System;
using System.Collections;

namespace JPGameEngineExample
{
	public class Map
	{
		public Map()
		{
			m_listMapObjects = new ArrayList();
			Maptile.InitGraphics();
			Fruit.Initialize();
			Teleporter.Initialize();
		}

		public void MapObject_Remove(MapObject theObject)
		{
			m_listMapObjects.Remove(theObject);
		}

		public void MapObject_Add(MapObject theObject)
		{
			m_listMapObjects.Add(theObject);
		}

		public void LoadHero(string strFilepath)
		{
			// Example: "Hero1" opens Heros/Hero1.txt.
			HeroReader heroReader = new HeroReader("Heros/" + strFilepath + ".txt");
			m_theHero = heroReader.CreateHero();
		}

		public void LoadMap(string strFilepath)
		{
			MapReader mapReader = new MapReader("Maps/" + strFilepath + ".txt");
			// Order: replace the grid, place the hero and link it to this map, then drop the old
			// objects before reading the new ones.
			mapReader.readMaptiles(ref m_theMap);
			mapReader.getHeroStartPos(m_theHero);
			m_theHero.theMap = this;
			m_listMapObjects.Clear();
			mapReader.readMapObjects(this);
		}

		public Hero theHero
		{
			get
			{
				return m_theHero;
			}
		}

		public bool isTile_Walkabel(sbyte x, sbyte y)
		{
			// Indexed [x, y] in tiles, with no range check here.
			return m_theMap[x, y].isWalkebal;
		}

		public MapObject getMapObject(sbyte x, sbyte y)
		{
			int i = 0;
			while (i < m_listMapObjects.Count)
			{
				MapObject mapObject = (MapObject)m_listMapObjects[i];
				// If several objects share a tile, the first one in the list wins.
				if (mapObject.X == x && mapObject.Y == y)
				{
					return mapObject;
				}
				i++;
			}
			return null;
		}

		public void Draw()
		{
			// Tiles first, then objects, then the hero, so each later draw covers the earlier
			// ones.
			for (int i = 0; i < m_theMap.GetLength(0); i++)
			{
				for (int j = 0; j < m_theMap.GetLength(1); j++)
				{
					m_theMap[i, j].Draw();
				}
			}
			for (int k = 0; k < m_listMapObjects.Count; k++)
			{
				((MapObject)m_listMapObjects[k]).Draw();
			}
			if (m_theHero != null)
			{
				m_theHero.Draw();
			}
		}

		public int MaxPos_X
		{
			get
			{
				return m_theMap.GetLength(0);
			}
		}

		public int MaxPos_Y
		{
			get
			{
				return m_theMap.GetLength(1);
			}
		}

		private Maptile[,] m_theMap;

		private Hero m_theHero;

		private ArrayList m_listMapObjects;
	}
}
