/*
 * Shows survivors saved out of the level's friend count as "saved/total", and keeps the level's
 * star display in step with the score. Start hides the icon until the game starts.
 * Sequencer_OnGameStarted then sets the icon from the level theme, shows the stars stored in the
 * active profile for this level, and unsubscribes itself so it runs once. Each score change
 * updates the label. When at least one survivor is saved it spawns a glow and redraws the stars
 * only if the current star value differs from the last one shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SurvivorsCounter : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI LabelRef;
	[SerializeField] private Image IconRef;
	[SerializeField] private StarsController StarsRef;

	private FxMgr poolGlow;

	private Profile profile;
	private string format = "{0}/{1}";
	/// <summary>
	/// -1 means no star value has been shown yet; it is replaced by the profile's stored stars when
	/// the game starts.
	/// </summary>
	private int starsOld = -1;

    private void Start()
	{
		IconRef.enabled = false;

		GlobalBehaviour<SequenceSpawner>.Instance.OnGameStarted	+= Sequencer_OnGameStarted;

		GlobalBehaviour<PlayerScore>.Instance.OnSurvivorsSavedChanged += Score_OnSurvivorsSavedChanged;
		Score_OnSurvivorsSavedChanged(0);
	}

	private void Sequencer_OnGameStarted()
	{
		profile		= GlobalBehaviour<ProfileLoader>.Instance.Active;
		IconRef.sprite = GlobalBehaviour<LevelMgr>.Instance.Theme.FriendlyIcon;
		IconRef.enabled = true;
		
		Score_OnSurvivorsSavedChanged(0);

		// star
		int levelId	= GlobalBehaviour<LevelMgr>.Instance.Level;

		starsOld	= profile.Stars[levelId].Value;
		StarsRef.ShowInstant(starsOld, starsOld);
		
		GlobalBehaviour<SequenceSpawner>.Instance.OnGameStarted	-= Sequencer_OnGameStarted;
	}

	private void Score_OnSurvivorsSavedChanged(int saved)
	{
		LabelRef.text= string.Format(format, saved, GlobalBehaviour<LevelMgr>.Instance.FriendCount);

		// The label is updated even while inactive, but the star and glow effects are skipped.
		if(!isActiveAndEnabled)
			return;

		if(saved <= 0) {

			// With nothing saved, all three tiers are passed as old and 0 as new, so ShowInstant
			// deactivates every star.
			StarsRef.ShowInstant(StarsHelper.EncodeStars(true, true, true), 0);
		} else {
			
			// The glow pool is fetched on the first save and then reused.
			if(poolGlow == null)
				poolGlow = GlobalBehaviour<FxGuiMetaMgr>.Instance.GetAndAddPool<FxGuiProgressGlow>();

			poolGlow.Spawn(LabelRef.transform.position + new Vector3(0f, 0.2f));

			int starsNew = StarsHelper.GetStarsCurrent();

			// starsOld holds the last value shown, so stars are redrawn only when the value
			// actually changes.
			if(starsNew != starsOld) {
				StarsRef.ShowInstant(starsOld, starsNew);
				starsOld = starsNew;
			}
		}
	}
}
