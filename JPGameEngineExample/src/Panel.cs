/*
 * Draws the status line at the bottom of the screen: the hero's current and maximum HP, an apple
 * icon, and the fruit count, e.g. "HP: 92 / 100" and " x 3". Text is drawn directly, while the
 * icon is drawn inside its own sprite Begin/End pair. MyRenderDX calls this after closing its own
 * batch.
 */
using System.Drawing;
using JPGameEngineDLL;
using Microsoft.DirectX.DirectInput;

namespace JPGameEngineExample
{
    public class Panel
    {
        public Panel(Map theMap)
        {
            // Uses the container's shared apple sprite, which the map's fruits also draw with.
            // This Draw sets the sprite's position every time it runs.
            m_spriteApple = myGameClass.theSpriteContainer.getRefToSprite("Apple");
            m_theMap = theMap;
        }

        public void Draw()
        {
            myGameClass.theGameEngine.Text_Draw2D("HP: " + m_theMap.theHero.HP_Current.ToString() + " / " + m_theMap.theHero.HP_Max, 10, 680, Color.Beige);
            myGameClass.theGameEngine.Text_Draw2D(" x " + m_theMap.theHero.Fruits, 157, 680, Color.Beige);
            JPSprite.Begin();
            m_spriteApple.PosX = 130f;
            m_spriteApple.PosY = 675f;
            m_spriteApple.Draw();
            JPSprite.End();
        }

        private Map m_theMap;

        private JPSpriteSingle m_spriteApple;
    }
}
