/*
 * Info screen whose Close pops it off the menu stack.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenMenuMoreGoldInfo : ScreenMenuBase
{
   public void Close()
   {
      GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
   }
}
