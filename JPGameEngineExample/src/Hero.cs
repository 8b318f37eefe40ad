/*
 * Holds the player's tile position, hit points and fruit count, and moves the player across a Map.
 * The game loop feeds elapsed time into two timers through UpdateHeroTimers. Move and EatFruit act
 * only after their timer passes its threshold, then reset it, which caps how often the hero can
 * step and eat. Move asks the map whether the target tile is walkable, lets any object there
 * interact first, and only then shifts the position. Map.LoadMap sets the map reference, and it
 * must be set before Move is called.
 */
using System.Drawing;
using JPGameEngineDLL;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;

namespace JPGameEngineExample
{
	public class Hero
	{
		public Hero(uint inHP, string strPicPath, Color Transparent)
		{
			m_X = (m_Y = 0);
			m_uiFruits = 0U;
			// Current HP starts at 92, or at inHP when that is lower; inHP sets the maximum.
			m_HP = 92U;
			if (m_HP > inHP)
			{
				m_HP = inHP;
			}
			m_HPMax = inHP;
			m_Picture = myGameClass.theSpriteContainer.getRefToSprite("Hero");
			id_fx = myGameClass.theGameEngine.SoundFXContainer.AddSoundFX("Sounds/step.wav");
		}

		public void EatFruit()
		{
			// At most one meal every half second. The timer resets even when nothing is eaten.
			if (fEatUpdateTime > 0.5f)
			{
				fEatUpdateTime = 0f;
				if (m_HP < m_HPMax && m_uiFruits > 0U)
				{
					// Example: HP 90 of 92 with one fruit becomes 95 and is clamped to 92, and the
					// fruit is still used up.
					m_HP += 5U;
					m_uiFruits -= 1U;
					if (m_HP > m_HPMax)
					{
						m_HP = m_HPMax;
					}
				}
			}
		}

		public void UpdateHeroTimers(float in_fElapsedTime)
		{
			fMoveUpdateTime += in_fElapsedTime;
			fEatUpdateTime += in_fElapsedTime;
		}

		public uint Fruits
		{
			get
			{
				return m_uiFruits;
			}
			set
			{
				m_uiFruits = value;
			}
		}

		public uint HP_Current
		{
			get
			{
				return m_HP;
			}
			set
			{
				m_HP = value;
			}
		}

		public uint HP_Max
		{
			get
			{
				return m_HPMax;
			}
			set
			{
				m_HPMax = value;
			}
		}

		public Map theMap
		{
			get
			{
				return m_theMap;
			}
			set
			{
				m_theMap = value;
			}
		}

		public int theMoveX
		{
			get
			{
				return movex;
			}
		}

		public int theMoveY
		{
			get
			{
				return movey;
			}
		}

		public void Move(sbyte horz, sbyte vert)
		{
			// The direction is stored even when the step is throttled, so theMoveX and theMoveY
			// report the last request.
			movex = horz;
			movey = vert;
			bool bMove = true;
			// About 0.185 seconds between steps. Once past the threshold the timer resets, whether
			// or not the target tile is walkable.
			if (fMoveUpdateTime > 0.185f)
			{
				fMoveUpdateTime = 0f;
				if (theMap.isTile_Walkabel((sbyte)(m_X + movex), (sbyte)(m_Y + movey)))
				{
					MapObject mapObject = theMap.getMapObject((sbyte)(m_X + movex), (sbyte)(m_Y + movey));
					if (mapObject != null)
					{
						// The Hero overload runs first. A Remove result drops the object, so the
						// Map overload is skipped and the hero walks onto the square, as with a
						// fruit.
						MapObject.enumToDoAfterInteract whatToDo = mapObject.Interact(theMap.theHero);
						if (whatToDo == MapObject.enumToDoAfterInteract.Remove)
						{
							theMap.MapObject_Remove(mapObject);
							mapObject = null;
						}
						if (whatToDo == MapObject.enumToDoAfterInteract.DontMove)
						{
							bMove = false;
						}
						if (mapObject != null)
						{
							// Objects that stay on the map also get the Map overload. A level exit
							// uses it to load a new map and place the hero itself, then returns
							// DontMove.
							whatToDo = mapObject.Interact(theMap);
							if (whatToDo == MapObject.enumToDoAfterInteract.DontMove)
							{
								bMove = false;
							}
						}
					}
					// DontMove keeps the position the interaction may have set, such as a
					// teleporter's target, instead of adding the step on top of it.
					if (bMove)
					{
						m_X += movex;
						m_Y += movey;
						myGameClass.theGameEngine.SoundFXContainer.PlayFX(id_fx);
					}
				}
			}
		}

		public sbyte XPos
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

		public sbyte YPos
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

		public void Draw()
		{
			m_Picture.PosX = m_X * 32;
			m_Picture.PosY = m_Y * 32;
			m_Picture.Draw();
		}

		private sbyte m_X;

		private sbyte m_Y;

		private JPSpriteSingle m_Picture;

		private sbyte movex = 0;

		private sbyte movey = 0;

		private float fMoveUpdateTime = 0f;

		private float fEatUpdateTime = 0f;

		private Map m_theMap;

		private ushort id_fx;

		private uint m_HP;

		private uint m_HPMax;

		private uint m_uiFruits;
	}
}
