using System.Drawing;
namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for JPSpriteSingle.
	/// </summary>
	public class JPSpriteSingle : JPSprite
	{
		/// <summary>
		/// Adds nothing to the base; it only makes the abstract sprite constructible.
		/// </summary>
		public JPSpriteSingle(string strPic,TextureSizes width,TextureSizes height,Color TransparentColor)
			:base(strPic,width,height,TransparentColor)
		{
		}
	}
}
