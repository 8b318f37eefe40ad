/*
 * Defines an apple pickup on the map. Initialize sets up one shared sprite and one shared sound.
 * When the hero steps onto the apple, Interact adds one to the hero's fruit count, plays the
 * pickup sound and tells Hero.Move to remove the object from the map.
 */
using System;
using JPGameEngineDLL;

namespace JPGameEngineExample
{
	public class Fruit
	    : MapObject
    {
        public enum enumFruitType
		{
			Apple
		}

		public Fruit(sbyte x, sbyte y, uint Energy, Fruit.enumFruitType Type)
			: 
			base(x, y)
		{
			m_FoodEnergy = Energy;
			m_Type = Type;
		}

		public static void Initialize()
		{
			// One slot per enumFruitType value, so the enum ordinal indexes the sprite. The
			// "Apple" sprite must already be in the container when this runs.
			m_Sprites = new JPSpriteSingle[1];
			m_Sprites[0] = myGameClass.theSpriteContainer.getRefToSprite("Apple");
			m_fruitSoundID = myGameClass.theGameEngine.SoundFXContainer.AddSoundFX("Sounds/pickup.wav");
		}

		public override MapObject.enumToDoAfterInteract Interact(Hero theHero)
		{
			theHero.Fruits += 1U;
			myGameClass.theGameEngine.SoundFXContainer.PlayFX(m_fruitSoundID);
			return MapObject.enumToDoAfterInteract.Remove;
		}

		public override void Draw()
		{
			// Map coordinates are in tiles, and multiplying by 32 gives pixels, e.g. tile (3, 2)
			// draws at (96, 64).
			m_Sprites[(int)m_Type].PosX = m_X * 32;
			m_Sprites[(int)m_Type].PosY = m_Y * 32;
			m_Sprites[(int)m_Type].Draw();
		}

		private static JPSpriteSingle[] m_Sprites;

		private uint m_FoodEnergy;

		private Fruit.enumFruitType m_Type;

		private static ushort m_fruitSoundID;
	}
}
