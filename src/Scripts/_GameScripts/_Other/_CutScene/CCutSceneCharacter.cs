/*
 * Pairs a speaker's avatar sprite with the talk panel that shows their lines.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
	public class CCutSceneCharacter {

		public Sprite sprite;
		public CCutSceneTalkPanel talkPanel;

		public CCutSceneCharacter(Sprite pSprite, CCutSceneTalkPanel pTalkPanel)
		{
			sprite = pSprite;
			talkPanel = pTalkPanel;
		}
	}
}
