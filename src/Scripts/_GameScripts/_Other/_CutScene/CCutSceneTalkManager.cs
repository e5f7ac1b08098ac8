/*
 * Runs a hardcoded cutscene dialog. Awake hides both panels, maps each speaker to an avatar and a
 * panel, queues a fixed timeline and starts it. Update accumulates elapsed time and triggers the
 * entry at conversationIterator once its start time is reached. It hides the previous panel and
 * shows the new line, and EndDialog entries hide both panels. Entries must be queued in ascending
 * time order, because only the current entry is checked.
 */
using SolvoTix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CCutSceneTalkManager : CExtendedMonoBehaviour
    {
        [SerializeField]
        CCutSceneTalkPanel talkPanelLeft;

        [SerializeField]
        CCutSceneTalkPanel talkPanelRight;

		[SerializeField]
		Sprite avatarBoris;

		[SerializeField]
		Sprite avatarSergej;

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so each speaker may be added only once.
		/// </summary>
		Dictionary<ECutSceneCharacters, CCutSceneCharacter> charactersDB = new Dictionary<ECutSceneCharacters, CCutSceneCharacter>();
		List<CCutSceneConversation> conversation = new List<CCutSceneConversation>();
		bool firstTalk = true;

		/// <summary>
		/// Advances only while the conversation is running and entries remain, so it stops once the
		/// timeline is exhausted.
		/// </summary>
		float timeCounter = 0f;
		int conversationIterator = 0;
		CCutSceneConversation lastDialog = null;
		CCutSceneTalkPanel lastTalkPanel = null;
		bool startConversation = false;

		private void Awake()
		{
            talkPanelLeft.gameObject.SetActive(false);
            talkPanelRight.gameObject.SetActive(false);

			AddCharacter(ECutSceneCharacters.Boris, avatarBoris, talkPanelRight);
			AddCharacter(ECutSceneCharacters.Sergej, avatarSergej, talkPanelLeft);

            // Offsets every entry; the first Sergej line starts at 44 + 1 = 45 s.
            float delay = 44f;

			AddTalk(delay + 1f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk1", EGamePlayerSounds.TutSergejQuestion);
			AddTalk(delay + 4.3f, ECutSceneCharacters.Boris, "Cutscene1.BorisTalk1", EGamePlayerSounds.TutBorisSurprised);
			AddTalk(delay + 7f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk2", EGamePlayerSounds.TutSergejShort);
			AddTalk(delay + 9.9f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk3", EGamePlayerSounds.TutSergejHappy);
			// EndDialog entry with an empty key: the panel is shown with cleared text, and then
			// both panels are hidden in the same frame.
			AddTalk(delay + 11.7f, ECutSceneCharacters.Boris, "", EGamePlayerSounds.None, ECutSceneControl.EndDialog);

			// The second block adds a further 12 s, starting at 44 + 6 + 12 = 62 s, after the
			// first block ends at 55.7 s, so the order stays ascending.
			AddTalk(delay + 6f + 12f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk4", EGamePlayerSounds.TutSergejNeutral);
			AddTalk(delay + 10.3f + 12f, ECutSceneCharacters.Boris, "Cutscene1.BorisTalk2", EGamePlayerSounds.TutBorisScared);
			AddTalk(delay + 13.7f + 12f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk5", EGamePlayerSounds.TutSergejQuestion);
			AddTalk(delay + 15.0f + 12f, ECutSceneCharacters.Boris, "Cutscene1.BorisTalk3", EGamePlayerSounds.TutBorisAngry);
            AddTalk(delay + 18.3f + 12f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk6", EGamePlayerSounds.TutSergejHappy);
            AddTalk(delay + 21.4f + 12f, ECutSceneCharacters.Boris, "Cutscene1.BorisTalk4", EGamePlayerSounds.TutBorisScared);
            AddTalk(delay + 24f + 12f, ECutSceneCharacters.Boris, "Cutscene1.BorisTalk5", EGamePlayerSounds.TutBorisScaredShort);
            AddTalk(delay + 26.4f + 12f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk7", EGamePlayerSounds.TutSergejNeutral);
            AddTalk(delay + 29f + 12f, ECutSceneCharacters.Boris, "Cutscene1.BorisTalk6", EGamePlayerSounds.None);
            AddTalk(delay + 30f + 12f, ECutSceneCharacters.Sergej, "Cutscene1.SergejTalk8", EGamePlayerSounds.TutSergejHappy);
            AddTalk(delay + 32.8f + 12f, ECutSceneCharacters.Boris, "", EGamePlayerSounds.None, ECutSceneControl.EndDialog);
			
            StartConversation();
		}

		private void Update()
		{
            if (startConversation && conversationIterator < conversation.Count)
			{
				timeCounter += Time.deltaTime;

                CCutSceneConversation conv = conversation[conversationIterator];

				// At most one entry fires per frame; a second entry that is already due waits for
				// the next frame.
				if (timeCounter >= conv.timeStart)
				{
                    CCutSceneTalkPanel t = charactersDB[conv.character].talkPanel;

                    // When the same speaker talks twice in a row, their panel is hidden and then
                    // immediately shown again.
                    if (lastTalkPanel != null)
                    {
                        lastTalkPanel.DisableDialog();
                    }

                    t.ShowDialog(conv.talk, charactersDB[conv.character], conv.sound);
                    lastTalkPanel = t;

                    // Hides both panels, including the one just shown for this entry.
                    if (conv.control == ECutSceneControl.EndDialog)
                    {
                        talkPanelRight.DisableDialog();
                        talkPanelLeft.DisableDialog();
                    }

                    conversationIterator++;
				}
			}
		}

		public void StartConversation()
		{
            startConversation = true;
		}

		void AddCharacter(ECutSceneCharacters pCharacter, Sprite pAvatarSprite, CCutSceneTalkPanel pTalkPanel)
		{
			CCutSceneCharacter character = new CCutSceneCharacter(pAvatarSprite, pTalkPanel);
			charactersDB.Add(pCharacter, character);

		}

		void AddTalk(float pTimeStart, ECutSceneCharacters pCharacter, string pTalk, EGamePlayerSounds pSound, ECutSceneControl pControl = ECutSceneControl.None)
		{
			CCutSceneConversation conv = new CCutSceneConversation(pTimeStart, pCharacter, pTalk, pSound, pControl);
			conversation.Add(conv);
		}

    }
}
