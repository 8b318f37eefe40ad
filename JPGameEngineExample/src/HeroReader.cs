/*
 * Reads the hero's stats from the [Herodata] section of a text file and builds a Hero from them.
 * Each line has the form name: values; and is handled by its name. HP gives the hit points, STR is
 * parsed for two values that are not stored, and Picture gives a file name. Lines with any other
 * name are passed over, because the next getIdentifier call reads a fresh line.
 */
using System.Drawing;
using JPGameEngineDLL;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;

namespace JPGameEngineExample
{
    internal class HeroReader
        : XFileReader
    {
        public HeroReader(string strFilepath)
          :
          base(strFilepath)
        {
        }

        public Hero CreateHero()
        {
            // Defaults used when the section or a key is missing. With HP 0, the hero gets 0
            // current and 0 maximum HP.
            uint uiHP = 0U;
            string strPicture = "";
            if (FindTAG("[Herodata]"))
            {
                while (true)
                {
                    string identifier = getIdentifier();
                    if (identifier == m_strEndTAG)
                    {
                        break;
                    }
                    if (identifier != null)
                    {
                        if (!(identifier == "HP"))
                        {
                            if (!(identifier == "STR"))
                            {
                                if (identifier == "Picture")
                                {
                                    strPicture = getString();
                                }
                            }
                            else
                            {
                                getValue();
                                getValue();
                            }
                        }
                        else
                        {
                            // Example: "HP: 100;" gives a maximum of 100 and, through the Hero
                            // constructor, a current HP of 92.
                            uiHP = (uint)getValue();
                        }
                    }
                }
            }
            // The picture name gets a Graphic/ prefix, so "Picture: hero.bmp;" becomes
            // Graphic/hero.bmp.
            return new Hero(uiHP, "Graphic/" + strPicture, Color.Black);
        }
    }
}
