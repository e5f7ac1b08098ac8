/*
 * Base ScriptableObject holding the fields every mini-game config shares: its type, the day it
 * applies to, completion time with its increment, and push-back force. The buzzsaw and swipe
 * assets derive from it. The defaults of 5 and 500 affect only new assets.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigMiniGameBase : ScriptableObject
    {
		[Space(10)]
		[Header("<<<GENERAL REGION>>>")]
		[Tooltip("MiniGame enum type.")]
		[Space(10)]
		public EMiniGameType miniGameType;
		[Tooltip("Mini Game bude dostupna tento den na zavolanie.")]
		public int dayOfMinigame;
		[Tooltip("Čas na dokončení minihry.")]
		public int timeToComplete = 5;
		[Tooltip("Přírůstek času na dokončení minihry.")]
		public int timeToCompleteIncrement;
		[Tooltip("Síla, kterou bude enemák odhozen při výhře minihry.")]
		public int pushBackForce = 500;

		[Space(10)]
		[Tooltip("Swipe Game 1/ Touch game lvl 60... skor na poznacenie pre nas.")]
		public string optionalMiniGameName = string.Empty;
    }
}
