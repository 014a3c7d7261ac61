/*
 * Inspector-edited data only: an onboarding camera angle, an integer sequence and integers for
 * special blocks.
 */
using UnityEngine;

public class LevelSequence : MonoBehaviour
{

	public int camAngleForOnboardingLevel;

	[Header ("======= Sequence =========")]
	public int[] sequence;

	[Header ("==== Special Blocks ======")]
	public int hardBlock;
	public int hardBlockSymm;
	public int oldHardBlock;
	public int rewardBlock;
	public int rewardBlockSymm;
	public int secondRewardBlock;
	public int secondRewardBlockSymm;
}
