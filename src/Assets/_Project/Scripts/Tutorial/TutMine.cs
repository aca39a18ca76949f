/*
 * Tutorial step shown once the first gold mine is captured. Over level select it lifts that mine's
 * button into the tutorial root with an arrow and pauses it with a fixed prize. A click grants the
 * prize and ends the step. Cleanup reattaches the button, resumes it with the mine's real
 * accumulated gold, marks the step as done, saves and pops the top screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutMine : TutorialEntry
{
	private Profile profile;
	private UiButtonCollectGold mine;
	private RectTransform mineParentOld;
	private TweenPositionCurve arrow;
	private Vector3 posOld = Vector3.zero;
	private int prize = 100;

	public override IEnumerator WaitForShow()
	{
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		bool unlocked = profile.GoldMineUnlocked[0].Value;
		if (!unlocked)
		{
			yield break;
		}

		while (!GlobalBehaviour<ScreenMgrMenu>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect))
		{
			yield return new WaitForSecondsUnscaled(0.33f);
		}

		// Gold is shown on the tutorial screen so the gain is visible; Cleanup turns it off again.
		GlobalBehaviour<ScreenMgrMenu>.Instance.ScrTutorial.ShowCoins = true;

		Open();
	}

	protected override void Prepare(TutorialContext context)
	{
		context.SetText("Well done!\nYou can grab gold from the captured gold mine");

		mine = GlobalBehaviour<CollectGoldMgr>.Instance.GetMineButton(0);
		mineParentOld = mine.Rect.parent as RectTransform;
		posOld = mine.Rect.position;

		mine.Rect.SetParent(context.RootRef, false);
		arrow = context.ArrowRef;
		arrow.Dir = TweenPositionCurve.Direction.Vertical;

		arrow.Rect.SetAsLastSibling();

		// Once the step has been seen, repeat runs pay 1 gold instead of 100.
		if (profile.TutMine.Value)
		{
			prize = 1;
		}

		mine.StartCoroutine(DelayedPosition(context));
		mine.ChangePaused(true, prize);

		mine.OnClicked += Mine_OnClicked;
	}

	private void Mine_OnClicked()
	{
		// The prize goes straight into the profile; Cleanup then resumes the mine with its own
		// accumulated total.
		profile.Gold.Value += prize;
		TutorialClosed();
	}

	private IEnumerator DelayedPosition(TutorialContext context)
	{
		// Waits a tenth of a second after reparenting, then restores the saved world position and
		// places the arrow on the mine.
		yield return new WaitForSecondsUnscaled(0.1f);
		mine.Rect.position = posOld;
		arrow.Rect.position = posOld;
		arrow.Rect.eulerAngles = new Vector3(0, 0, -90);
		arrow.Rect.localScale = new Vector3(1, 1, 1);

		arrow.gameObject.SetActive(true);
	}

	protected override void Cleanup(TutorialContext context)
	{
		mine.OnClicked -= Mine_OnClicked;

		mine.Rect.SetParent(mineParentOld, true);
		mine.Rect.position = posOld;

		mine.ChangePaused(false, GlobalBehaviour<CollectGoldMgr>.Instance.GetMine(0).AccumulatedGold);

		profile.TutMine.Value = true;
		profile.Save();

		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
		GlobalBehaviour<ScreenMgrMenu>.Instance.ScrTutorial.ShowCoins = false;
	}

	protected override void Tick(TutorialContext context)
	{
	}
}
