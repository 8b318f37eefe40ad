/*
 * One cell of the map grid: its pixel position, its look, and whether the hero may walk on it. The
 * tile code passed in by MapReader picks the type. InitGraphics loads one shared sprite per type,
 * whose array index equals the TileType value. Draw moves that shared sprite to this tile's
 * position before each draw.
 */
using System;
using System.Drawing;
using JPGameEngineDLL;

namespace JPGameEngineExample
{
    internal class Maptile
    {
        public Maptile(uint x, uint y, uint tile)
        {
            m_X = x;
            m_Y = y;
            // Code 0 is walkable dirt, 1 is blocking water, and 2 is walkable grass. Any other
            // code keeps the field defaults, Dirt and not walkable, so it draws as dirt but blocks
            // the hero.
            switch (tile)
            {
                case 0u:
                    m_TileType = Maptile.TileType.Dirt;
                    m_bWalkebale = true;
                    return;
                case 1u:
                    m_TileType = Maptile.TileType.Water;
                    m_bWalkebale = false;
                    return;
                case 2u:
                    m_TileType = Maptile.TileType.Grass;
                    m_bWalkebale = true;
                    return;
                default:
                    return;
            }
        }

        ~Maptile()
        {
        }

        public bool isWalkebal
        {
            get
            {
                return m_bWalkebale;
            }
        }

        public void Draw()
        {
            // Positions are already in pixels, set by MapReader as column and row times 32.
            sprites[(int)m_TileType].PosX = m_X;
            sprites[(int)m_TileType].PosY = m_Y;
            sprites[(int)m_TileType].Draw();
        }

        public static void InitGraphics()
        {
            // Map's constructor calls this before any tile is drawn. Until then, sprites stays
            // null.
            sprites = new JPSpriteSingle[3];
            sprites[0] = new JPSpriteSingle("Graphic/dirt32.jpg", JPSprite.TextureSizes.T032, JPSprite.TextureSizes.T032, Color.Black);
            sprites[1] = new JPSpriteSingle("Graphic/water32.jpg", JPSprite.TextureSizes.T032, JPSprite.TextureSizes.T032, Color.Black);
            sprites[2] = new JPSpriteSingle("Graphic/grass32.jpg", JPSprite.TextureSizes.T032, JPSprite.TextureSizes.T032, Color.Black);
        }

        private uint m_X;

        private uint m_Y;

        protected bool m_bWalkebale;

        private static JPSpriteSingle[] sprites = null;

        private static Random rnd = new Random();

        private Maptile.TileType m_TileType;

        public enum TileType
        {
            Dirt,

            Water,

            Grass
        }
    }
}
