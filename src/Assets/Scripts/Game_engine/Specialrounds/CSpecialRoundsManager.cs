/*
 * Holds the special round controllers for other code to reach. Awake asserts the bonus, priest and
 * tutorial references but not the spider one.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CSpecialRoundsManager : MonoBehaviour 
	{
		[SerializeField]
		public CBonusRoundController bonusRound;

		[SerializeField]
		public CPriestRoundController priestRound;

		[SerializeField]
		public CTutorialRoundController tutorialRound;

		[SerializeField]
		public CSpiderRoundController spiderRound;

		void Awake()
		{
			CAssert.IsAssigned(bonusRound);
			CAssert.IsAssigned(priestRound);
			CAssert.IsAssigned(tutorialRound);
		}

	}
}
