/*
 * Reward screen that shows gold, a spell-charge bonus, or both; SetReward and SetMagic must be
 * called before it opens. The gold animation counts up into labelRewardGold, and the spell bonus
 * reuses that same label for its "+N" text. Without the ad-free setting, a rewarded-ad button
 * appears after a delay, and a completed ad reruns the gold and spell steps when the ad screen
 * closes. With ad-free, gold is doubled at open and an x2 effect is spawned instead. OnClose stops
 * the animation, saves, ends the fade and resets every field to its sentinel.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenMenuReward : ScreenMenuBase
{
   [SerializeField] TextMeshProUGUI labelRewardGold;
   [SerializeField] GameObject chestRef;
   [SerializeField] Image iconSpellRef;
   [SerializeField] GameObject spellRef;

   [SerializeField] GoldAnim goldAnimRef;

   [SerializeField] Button buttonRewardAd;
   [SerializeField] Image buttonClose;
   [SerializeField] UiGlow buttonCloseGlow;
   [SerializeField, SoundGroupAttribute] string sndMagic = "[None]";
   int rewardId;
   int gold = 0;
   /// <summary>
   /// -1 marks the ids and the amount as unset; OnClose restores these values.
   /// </summary>
   int trophyId = -1;
   int spellId = -1;
   int amount = -1;

   FxMgr poolX2;
   Tweener tweenAlpha;
   GlobalSettings settings;

   UnityEngine.UI.Graphic labelGraphic;

   /// <summary>
   /// A negative id means no gold. Otherwise the reward is read from the active profile and cleared
   /// there with null, so the same reward cannot be collected twice.
   /// </summary>
   public void SetReward(int id)
   {
      rewardId = id;
      if (rewardId < 0)
      {
         gold = 0;
      }
      else
      {
         Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
         LevelReward rew = profile.GetReward(rewardId);
         gold = rew.Gold;
         trophyId = rew.TrophyId;
         profile.SetReward(rewardId, null);
      }
   }

   public void SetMagic(int id)
   {
      spellId = id;
   }

   /// <summary>
   /// Lazily caches labelRewardGold as a Graphic, so this and the text reference point to the same
   /// object.
   /// </summary>
   Graphic LabelGraphic
   {
      get
      {
         if (labelGraphic == null)
         {
            labelGraphic = labelRewardGold;
         }
         return labelGraphic;
      }
   }

   public override void OnOpen()
   {
      base.OnOpen();
      if (settings == null)
      {
         settings = GlobalBehaviour<SettingsLoader>.Instance.Active;
      }
      // The doubling runs at every open, so gold must be set again by SetReward before each
      // opening; OnClose resets it to 0.
      if (settings.AdFree.Value == true)
      {
         buttonRewardAd.gameObject.SetActive(false);
         gold *= 2;
      }
      WindowRef.OnBackClicked += Window_OnBackClicked;
      CheckGold(1.5f);
      CheckSpell();
      if (settings.AdFree.Value == false)
      {
         buttonRewardAd.onClick.AddListener(ButtonRewardAd_OnClick);
         // Hides the ad button and the close image at first. RewardAdDelay shows the ad button
         // 0.75 s later.
         SetRewardAdActive(false, true);
         this.StartCoroutine(RewardAdDelay());
      }
   }

   /// <summary>
   /// The close image and its glow are shown only while the ad button is hidden, and never on the
   /// first call. With ads, opening hides both, the delay shows the ad button with the close image
   /// still hidden, and an ad click hides the ad button and shows the close image.
   /// </summary>
   void SetRewardAdActive(bool on, bool first = false)
   {
      DOTween.Kill(buttonRewardAd, false);
      buttonRewardAd.gameObject.SetActive(on);
      bool activeClose = !buttonRewardAd.gameObject.activeSelf;
      if (first)
      {
         activeClose = false;
      }
      buttonClose.enabled = activeClose;
      buttonCloseGlow.enabled = activeClose;
   }

   /// <summary>
   /// With 0 gold, this only hides the chest. The handler subscribed here is removed on ad click or
   /// in OnClose, and both of those use the same gold &gt; 0 test.
   /// </summary>
   void CheckGold(float delay)
   {
      if (gold > 0)
      {
         goldAnimRef.OnEarnedChanged += GoldAnim_OnEarnedChanged;
         goldAnimRef.Earned = gold;
         goldAnimRef.Delay = delay;
         goldAnimRef.AnimCoins();

         // Restores full opacity in case an earlier fade left the label transparent.
         LabelGraphic.color = LabelGraphic.color.WithAlpha(1);
         labelRewardGold.color = labelRewardGold.color.WithAlpha(1);
         chestRef.SetActive(true);

         if (settings.AdFree.Value == true)
         {
            StartCoroutine(AutoX2Delay());
         }
      }
      else
      {
         chestRef.SetActive(false);
      }
   }

   IEnumerator AutoX2Delay()
   {
      yield return new WaitForSecondsUnscaled(0.75f);
      // The x2 effect pool is fetched on first use, and the spawned effect is placed 100 units
      // below the anchor.
      if (poolX2 == null)
      {
         poolX2 = GlobalBehaviour<FxGuiMetaMgr>.Instance.GetAndAddPool<FxGuiX2>();
      }
      FxGuiX2 x2 = poolX2.Spawn(Vector2.zero) as FxGuiX2;
      x2.Rect.localPosition = Vector3.zero;
      x2.Rect.anchoredPosition3D = Vector3.zero.WithY(-100);
   }

   IEnumerator RewardAdDelay()
   {
      yield return new WaitForSecondsUnscaled(0.75f);
      SetRewardAdActive(true, false);
      MasterAudio.PlaySound(sndMagic);
   }

   void CheckSpell()
   {
      if (spellId >= 0)
      {
         spellRef.SetActive(true);

         // The weights fall from 9.62 for 5 charges to 0.29 for 12, so small bonuses carry the
         // most weight.
         RandomTable<int> table = new RandomTable<int>();
         table.Add(5, 9.62f);
         table.Add(6, 8.16f);
         table.Add(7, 6.12f);
         table.Add(8, 4.37f);
         table.Add(9, 2.92f);
         table.Add(10, 1.75f);
         table.Add(11, 0.87f);
         table.Add(12, 0.29f);

         // The amount is rolled only once per opening. When CheckSpell runs again after a rewarded
         // ad, it adds the same amount a second time.
         if (amount == -1)
         {
            amount = table.Get();
         }
         labelRewardGold.text = string.Format("+{0}", amount);

         Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
         int charges = profile.SpellCharges[spellId].Value;
         int maxCharges = SpellBook.CalcMaxCharges(profile.SpellLevels[spellId].Value);
         charges += amount;
         // Charges are capped at the maximum. For example, 3 charges plus a roll of 7 with a
         // maximum of 8 gives 8, not 10.
         if (charges > maxCharges)
         {
            charges = maxCharges;
         }
         profile.SpellCharges[spellId].Value = charges;
         profile.Save();

         LabelGraphic.color = LabelGraphic.color.WithAlpha(1);
         labelRewardGold.color = labelRewardGold.color.WithAlpha(1);

         // The "+N" text fades out after 3 s.
         StartCoroutine(DisableLabelDelayed(3));

         SpellStats spellData = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[spellId];
         iconSpellRef.sprite = spellData.Icon;
      }
      else
      {
         spellRef.SetActive(false);
      }
   }

   /// <summary>
   /// Stops the running gold count and saves before the ad screen covers this one. The
   /// OnScreenClosed subscription carries the ad result back.
   /// </summary>
   void ButtonRewardAd_OnClick()
   {
      if (gold > 0)
      {
         goldAnimRef.OnEarnedChanged -= GoldAnim_OnEarnedChanged;
         goldAnimRef.StopAnim();
      }
      GlobalBehaviour<ProfileLoader>.Instance.Active.Save();

      var mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
      mgr.OnScreenClosed += ScrMgr_OnScreenClosed;
      mgr.Push(mgr.ScrRewardAd);
      SetRewardAdActive(false, false);
   }

   /// <summary>
   /// Other screens closing are ignored. With a reward, the gold count and spell bonus rerun with a
   /// shorter 0.5 s delay. Either way, the outcome is reported to analytics under rewardId and the
   /// handler unsubscribes itself.
   /// </summary>
   void ScrMgr_OnScreenClosed(ScreenBase scr)
   {
      if (scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrRewardAd)
      {
         if (GlobalBehaviour<ScreenMgrMenu>.Instance.ScrRewardAd.GetReward)
         {
            CheckGold(0.5f);
            CheckSpell();
            PrivevioAnalytics.SendAdCompleted(rewardId);
         }
         else
         {
            PrivevioAnalytics.SendAdAborted(rewardId);
         }
         GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScrMgr_OnScreenClosed;
      }
   }

   public override void OnClose()
   {
      WindowRef.OnBackClicked -= Window_OnBackClicked;
      if (gold > 0)
      {
         goldAnimRef.OnEarnedChanged -= GoldAnim_OnEarnedChanged;
         goldAnimRef.StopAnim();
      }
      GlobalBehaviour<ProfileLoader>.Instance.Active.Save();
      gold = 0;
      trophyId = -1;
      spellId = -1;
      amount = -1;
      rewardId = -1;
      if (tweenAlpha != null)
      {
         // Kill(true) completes the fade, leaving the label at its final alpha before the screen
         // is reused.
         tweenAlpha.Kill(true);
         tweenAlpha = null;
      }
      buttonRewardAd.onClick.RemoveListener(ButtonRewardAd_OnClick);

      // Also unsubscribed here in case the screen closes while the ad screen is still pending.
      GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScrMgr_OnScreenClosed;

      base.OnClose();
   }

   void GoldAnim_OnEarnedChanged(int gp)
   {
      // Formats with group separators, so 12500 becomes "12,500" under an English culture. Once
      // the count reaches 0, the label fades after 0.1 s.
      labelRewardGold.text = string.Format("{0:#,0}", gp);
      bool show = gp > 0;
      if (!show)
      {
         StartCoroutine(DisableLabelDelayed(0.1f));
      }
   }

   void Window_OnBackClicked()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }

   /// <summary>
   /// Kills any running fade without completing it, so the new fade starts from the current alpha
   /// and goes to 0 over 0.5 s. TweenAlpha_OnComplete then clears the reference.
   /// </summary>
   IEnumerator DisableLabelDelayed(float delay)
   {
      if (tweenAlpha != null)
      {
         tweenAlpha.Kill(false);
         tweenAlpha = null;
      }
      yield return new WaitForSecondsUnscaled(delay);
      tweenAlpha = labelRewardGold.DOFade(0, 0.5f).OnComplete(TweenAlpha_OnComplete).Play();
   }

   void TweenAlpha_OnComplete()
   {
      tweenAlpha = null;
   }

   void Update()
   {
      // While a fade runs, keeps the text color's alpha in step with the graphic's alpha.
      if (tweenAlpha != null)
      {
         labelRewardGold.color = labelRewardGold.color.WithAlpha(LabelGraphic.color.a);
      }
   }

}
