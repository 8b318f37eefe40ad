/*
 * Entry point and shared state of the game. Main creates a fullscreen 1024x768 engine, attaches
 * three callbacks to its initialize, render and game-loop events, and starts it. Other classes
 * reach the engine, the sprite container and the map through the public static fields here.
 */
using System.Drawing;
using JPGameEngineDLL;
using Microsoft.DirectX.DirectInput;

namespace JPGameEngineExample
{
	public class myGameClass
	{
		private static void Main()
		{
			JPInitGameEngineInfo initInfo = new JPInitGameEngineInfo();
			initInfo.Fullscreen = true;
			initInfo.ShowFPS = true;
			initInfo.WaitForVSync = false;
			myGameClass.theGameEngine = new JPGameEngine(new Size(1024, 768), initInfo);
			myGameClass.theGameEngine.m_eventInitializeGraphic += myGameClass.MyInitializeGraphic;
			myGameClass.theGameEngine.m_eventRenderDX += myGameClass.MyRenderDX;
			myGameClass.theGameEngine.m_eventGameLoop += myGameClass.MyGameLoop;
			myGameClass.theGameEngine.StartGameEngine();
		}

		public static void MyInitializeGraphic()
		{
			// Order matters. Sprites come first because Map's constructor looks up "Apple". The
			// hero comes before the map because LoadMap places it. The panel comes last because it
			// reads the map's hero.
			myGameClass.theSpriteContainer = new JPSpriteContainer();
			myGameClass.theSpriteContainer.Add(new JPSpriteSingle("Graphic/Hero.bmp", JPSprite.TextureSizes.T032, JPSprite.TextureSizes.T032, Color.Black), "Hero");
			myGameClass.theSpriteContainer.Add(new JPSpriteSingle("Graphic/apple.bmp", JPSprite.TextureSizes.T032, JPSprite.TextureSizes.T032, Color.Black), "Apple");
			myGameClass.theMap = new Map();
			myGameClass.theMap.LoadHero("Hero1");
			myGameClass.theMap.LoadMap("Map1");
			myGameClass.thePanel = new Panel(myGameClass.theMap);
			myGameClass.id_backsound = myGameClass.theGameEngine.MP3Juxebox.AddMP3Track("Sounds/wow_legends.mp3");
			myGameClass.theGameEngine.MP3Juxebox.Play(myGameClass.id_backsound, -1000);
		}

		public static void MyCleanUp()
		{
		}

		public static void MyGameLoop(float elapsedTime)
		{
			// Escape ends the engine, but the rest of this call still runs.
			if (myGameClass.theGameEngine.ReadKey(Key.Escape))
			{
				myGameClass.theGameEngine.EndGameEngine();
			}
			if (myGameClass.theGameEngine.ReadKey(Key.E))
			{
				myGameClass.theMap.theHero.EatFruit();
			}
			// The timers advance every frame, so the eating and step delays count real elapsed
			// time.
			myGameClass.theMap.theHero.UpdateHeroTimers(elapsedTime);
			// Keys are read separately, so a horizontal and a vertical key together give a
			// diagonal step. If opposite keys are both held, left beats right and down beats up,
			// because the later check wins.
			if (myGameClass.theGameEngine.ReadKey(Key.RightArrow))
			{
				myGameClass.byNewHeroX = 1;
				myGameClass.bMoveHero = true;
			}
			if (myGameClass.theGameEngine.ReadKey(Key.LeftArrow))
			{
				myGameClass.byNewHeroX = -1;
				myGameClass.bMoveHero = true;
			}
			if (myGameClass.theGameEngine.ReadKey(Key.UpArrow))
			{
				myGameClass.byNewHeroY = -1;
				myGameClass.bMoveHero = true;
			}
			if (myGameClass.theGameEngine.ReadKey(Key.DownArrow))
			{
				myGameClass.byNewHeroY = 1;
				myGameClass.bMoveHero = true;
			}
			if (myGameClass.bMoveHero)
			{
				// Hero.Move may ignore the call while its step timer runs. The direction is reset
				// either way, so the next frame starts from zero.
				myGameClass.theMap.theHero.Move(myGameClass.byNewHeroX, myGameClass.byNewHeroY);
				myGameClass.byNewHeroX = 0;
				myGameClass.byNewHeroY = 0;
				myGameClass.bMoveHero = false;
			}
		}

		public static void MyRenderDX()
		{
			// The map is drawn inside one sprite batch. The panel opens its own batch, so it is
			// called after End.
			JPSprite.Begin();
			myGameClass.theMap.Draw();
			JPSprite.End();
			myGameClass.thePanel.Draw();
		}

		public static void MyRenderGDI(Graphics g)
		{
		}

		public static JPGameEngine theGameEngine;

		public static Map theMap;

		public static Panel thePanel;

		public static JPSpriteContainer theSpriteContainer;

		private static sbyte byNewHeroX;

		private static sbyte byNewHeroY;

		private static bool bMoveHero;

		private static byte id_backsound;
	}
}
