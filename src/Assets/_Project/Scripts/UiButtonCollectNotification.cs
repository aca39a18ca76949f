using UnityEngine;

/// <summary>
/// A notification button on the map whose badge shows while an unlocked gold mine has gold to collect.
/// </summary>
public class UiButtonCollectNotification : MonoBehaviour
{
	[SerializeField]
	private GameObject BadgeRef;

	private void Update()
	{
		bool any = false;
		if (GlobalBehaviour<CollectGoldMgr>.HasInstance)
		{
			CollectGoldMgr mgr = GlobalBehaviour<CollectGoldMgr>.Instance;
			for (int i = 0; i < CollectGoldMgr.MineNum; i++)
			{
				any |= mgr.GetMineButton(i).gameObject.activeSelf && mgr.GetMine(i).AccumulatedGold > 0;
			}
		}

		if (BadgeRef.activeSelf != any)
		{
			BadgeRef.SetActive(any);
		}
	}
}
