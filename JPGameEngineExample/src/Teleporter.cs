/*
 * A map object that moves the hero to a fixed target tile when the hero steps onto it and plays a
 * sound. It returns DontMove so Hero.Move keeps the new position instead of adding the step. It
 * stays on the map and can be used again.
 */
namespace JPGameEngineExample
{
	public class Teleporter
        : MapObject
    {
        public Teleporter(sbyte x, sbyte y, sbyte tox, sbyte toy)
			: 
			base(x, y)
		{
			m_toX = tox;
			m_toY = toy;
		}

		public static void Initialize()
		{
			// Called once from Map's constructor. All teleporters share this sound.
			m_teleporterSoundID = myGameClass.theGameEngine.SoundFXContainer.AddSoundFX("Sounds/bounce.wav");
		}

		public override MapObject.enumToDoAfterInteract Interact(Hero theHero)
		{
			theHero.XPos = m_toX;
			theHero.YPos = m_toY;
			myGameClass.theGameEngine.SoundFXContainer.PlayFX(m_teleporterSoundID);
			return MapObject.enumToDoAfterInteract.DontMove;
		}

		private sbyte m_toX;

		private sbyte m_toY;

		private static ushort m_teleporterSoundID;
	}
}
