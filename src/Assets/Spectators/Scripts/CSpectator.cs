/*
 * Drives a spectator's animator with randomly chosen reactions. Awake wraps the Animator in a
 * CEnemyAnimatorController, sets the standing or sitting state, and starts a self-repeating cycle.
 * In each cycle a roll from 0 to 99 picks a reaction through consecutive probability ranges, the
 * reaction is applied as two blend floats, and a timer schedules the next roll.
 */
namespace ZombieKiller
{
using SolvoTix;
using UnityEngine;

public class CSpectator : MonoBehaviour
{
    public const string FLOAT_REACT_X = "ReactX";
    public const string FLOAT_REACT_Y = "ReactY";
    public const string FLOAT_STATE = "State";

    private const float REACTION_LENGTH = 2.5f;

    /// <summary>
    /// Each range starts at the previous end (end is start plus length): idle1 0–30, idle2 30–60,
    /// clap 60–80, happy 80–90, sad 90–100, roughly 30/30/20/10/10 percent.
    /// </summary>
    private static RangeInt PROB_IDLE1 = new RangeInt(0, 30);
    private static RangeInt PROB_IDLE2 = new RangeInt(PROB_IDLE1.end, 30);
    private static RangeInt PROB_CLAP = new RangeInt(PROB_IDLE2.end, 20);
    private static RangeInt PROB_HAPPY = new RangeInt(PROB_CLAP.end, 10);
    private static RangeInt PROB_SAD = new RangeInt(PROB_HAPPY.end, 10);

    [SerializeField]
    private bool isStanding = true;

    private CEnemyAnimatorController ac;

    private void Awake()
    {
        this.ac = new CEnemyAnimatorController(GetComponent<Animator>(), this, this.transform);

        // The State float is 1 when standing and 0 otherwise.
        this.ac.SetAnimatorFloat(FLOAT_STATE, this.isStanding ? 1 : 0, 0.5f);
        this.SetNextReaction();
    }

    /// <summary>
    /// Ranges are checked in order and include both ends, so a boundary roll such as 30 picks the
    /// earlier reaction, idle1. Every roll from 0 to 99 lands in some range.
    /// </summary>
    private void SetNextReaction()
    {
        int roll = UnityEngine.Random.Range(0, 100);

        if (IsInRange(roll, PROB_IDLE1))
        {
            this.PlayReaction(EReaction.Idle1);
        }
        else if (IsInRange(roll, PROB_IDLE2))
        {
            this.PlayReaction(EReaction.Idle2);
        }
        else if (IsInRange(roll, PROB_CLAP))
        {
            this.PlayReaction(EReaction.Clap);
        }
        else if (IsInRange(roll, PROB_HAPPY))
        {
            this.PlayReaction(EReaction.Happy);
        }
        else if (IsInRange(roll, PROB_SAD))
        {
            this.PlayReaction(EReaction.Sad);
        }
        else
        {
            Debug.Log("Wrong dice roll: " + roll);
        }

        // Reschedules itself after 2.5 to 3.0 seconds through the Timer helper, so reactions keep
        // cycling for the object's lifetime.
        this.Timer(this.SetNextReaction, REACTION_LENGTH + UnityEngine.Random.Range(0.0f, 0.5f), true);
    }

    /// <summary>
    /// Each reaction is a point on the ReactX/ReactY plane: idle1 (0,0), idle2 (0,-1), clap (0,1),
    /// happy (1,0), sad (-1,0), all set with the same 0.5 third argument.
    /// </summary>
    private void PlayReaction(EReaction pReaction)
    {
        switch (pReaction)
        {
            case EReaction.Idle1:
                this.ac.SetAnimatorFloat(FLOAT_REACT_X, 0.0f, 0.5f);
                this.ac.SetAnimatorFloat(FLOAT_REACT_Y, 0.0f, 0.5f);
                break;
            case EReaction.Idle2:
                this.ac.SetAnimatorFloat(FLOAT_REACT_X, 0.0f, 0.5f);
                this.ac.SetAnimatorFloat(FLOAT_REACT_Y, -1.0f, 0.5f);
                break;
            case EReaction.Clap:
                this.ac.SetAnimatorFloat(FLOAT_REACT_X, 0.0f, 0.5f);
                this.ac.SetAnimatorFloat(FLOAT_REACT_Y, 1.0f, 0.5f);
                break;
            case EReaction.Happy:
                this.ac.SetAnimatorFloat(FLOAT_REACT_X, 1.0f, 0.5f);
                this.ac.SetAnimatorFloat(FLOAT_REACT_Y, 0.0f, 0.5f);
                break;
            case EReaction.Sad:
                this.ac.SetAnimatorFloat(FLOAT_REACT_X, -1.0f, 0.5f);
                this.ac.SetAnimatorFloat(FLOAT_REACT_Y, 0.0f, 0.5f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Inclusive on both ends, so shared boundaries match two ranges.
    /// </summary>
    private bool IsInRange(int pValue, RangeInt pRange)
    {
        return pValue >= pRange.start && pValue <= pRange.end;
    }

    private enum EReaction
    {
        Idle1,
        Idle2,
        Clap,
        Happy,
        Sad
    }
}
}
