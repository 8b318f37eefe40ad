/*
 * Base class for anything placed on a map tile. When the hero tries to step onto its tile,
 * Hero.Move calls Interact(Hero), then Interact(Map) unless the first result was Remove. The
 * results decide whether the object leaves the map and whether the step happens. Both hooks and
 * Draw do nothing by default.
 */
namespace JPGameEngineExample
{
	public abstract class MapObject
	{
		public MapObject(sbyte X, sbyte Y)
		{
			m_X = X;
			m_Y = Y;
		}

		public sbyte X
		{
			get
			{
				return m_X;
			}
			set
			{
				m_X = value;
			}
		}

		public sbyte Y
		{
			get
			{
				return m_Y;
			}
			set
			{
				m_Y = value;
			}
		}

		public virtual MapObject.enumToDoAfterInteract Interact(Hero theHero)
		{
			return MapObject.enumToDoAfterInteract.Nothing;
		}

		public virtual MapObject.enumToDoAfterInteract Interact(Map theMap)
		{
			return MapObject.enumToDoAfterInteract.Nothing;
		}

		public virtual void Draw()
		{
		}

		protected sbyte m_X;

		protected sbyte m_Y;

		/// <summary>
		/// Nothing lets the step proceed. Remove takes the object off the map and lets the step
		/// proceed. DontMove leaves the hero wherever the interaction put it.
		/// </summary>
		public enum enumToDoAfterInteract
		{
			Nothing,
			Remove,
			DontMove
		}
	}
}
