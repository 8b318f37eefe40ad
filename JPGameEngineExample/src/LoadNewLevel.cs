/*
 * An exit tile: when the hero steps onto it, it loads another map file and puts the hero on the
 * stored target tile.
 */
namespace JPGameEngineExample
{
	public class LoadNewLevel
        : MapObject
    {
        public LoadNewLevel(sbyte x, sbyte y, string filePath, sbyte tox, sbyte toy)
			: 
			base(x, y)
		{
			m_filePath = filePath;
			m_toX = tox;
			m_toY = toy;
		}

		public override MapObject.enumToDoAfterInteract Interact(Map theMap)
		{
			// LoadMap clears the object list, including this object, and sets the hero from the
			// new file's start position. The next two lines then override that position, and
			// DontMove stops the step being added.
			theMap.LoadMap(m_filePath);
			theMap.theHero.XPos = m_toX;
			theMap.theHero.YPos = m_toY;
			return MapObject.enumToDoAfterInteract.DontMove;
		}

		private string m_filePath;

		private sbyte m_toX;

		private sbyte m_toY;
	}
}
