/*
 * One entry of JPSpriteContainer's list: a name, its sprite, and the next entry, which is null at
 * the end.
 */
using JPGameEngineDLL;

namespace JPGameEngineExample
{
	public class JPSpriteContainerNode
	{
		public string m_strSpriteName;

		public JPSpriteSingle m_theSprite;

		public JPSpriteContainerNode m_nextNode;
	}
}
