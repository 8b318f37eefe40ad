/*
 * Keeps named sprites in a singly linked list so that several classes can share one sprite
 * instance by name. For example, the map's fruits and the panel both use "Apple".
 */
using System;
using JPGameEngineDLL;

namespace JPGameEngineExample
{
	public class JPSpriteContainer
	{
		public JPSpriteContainer()
		{
			this.m_headNode = null;
		}

		public JPSpriteSingle getRefToSprite(string strSpriteName)
		{
			// Linear search by exact, case-sensitive name. Returns null when no name matches.
			for (JPSpriteContainerNode node = this.m_headNode; node != null; node = node.m_nextNode)
			{
				if (node.m_strSpriteName == strSpriteName)
				{
					return node.m_theSprite;
				}
			}
			return null;
		}

		public void Add(JPSpriteSingle inSprite, string strSpriteName)
		{
			// Names must be unique: a repeated name throws before anything is added.
			for (JPSpriteContainerNode node = this.m_headNode; node != null; node = node.m_nextNode)
			{
				if (node.m_strSpriteName == strSpriteName)
				{
					throw new Exception("Double name");
				}
			}
			JPSpriteContainerNode newNode = new JPSpriteContainerNode();
			newNode.m_strSpriteName = strSpriteName;
			newNode.m_theSprite = inSprite;
			if (this.m_headNode == null)
			{
				this.m_headNode = newNode;
				return;
			}
			// New nodes go to the front, so the list holds the most recent addition first.
			newNode.m_nextNode = this.m_headNode;
			this.m_headNode = newNode;
		}

		private JPSpriteContainerNode m_headNode;
	}
}
