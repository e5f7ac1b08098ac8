/*
 * One timed dialog entry. It holds the start time in seconds of conversation time, the speaker, a
 * translation key, a voice sound, and an optional control such as EndDialog.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
	public class CCutSceneConversation {

		public float timeStart;
		public ECutSceneCharacters character;
		public string talk;
		public ECutSceneControl control;
		public EGamePlayerSounds sound;
		public CCutSceneConversation(float pTimeStart, ECutSceneCharacters pCharacter, string pTalk, EGamePlayerSounds pSound, ECutSceneControl pControl = ECutSceneControl.None)
		{
			this.timeStart = pTimeStart;
			this.character = pCharacter;
			this.talk = pTalk;
			this.control = pControl;
            this.sound = pSound;
		}
	}
}
