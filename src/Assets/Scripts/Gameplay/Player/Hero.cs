/*
 * A hero in a numbered slot that plays attack, walk and victory animations and tracks its spell
 * cooldown through a HeroCooldown display. When the attacking mage id matches its slot, the attack
 * animation is turned on, but only while input is allowed; any other id turns it off. A spell
 * cooldown for its slot starts the shrink animation. When the shrink ends, the expand starts
 * unless the spell is locked, and when the expand ends IsOnCooldown is cleared. SetLocked also
 * shrinks or re-expands the display and, when moving is allowed, walks the hero along x. Update
 * stops the walk and attack animations once the completed screen is on top.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class Hero : MonoBehaviour
{
    [SerializeField] private Animator animRef;
    [SerializeField] private bool MovingAllowed;
    [SerializeField] private HeroCooldown CooldownRef;

    /// <summary>
    /// Compared against the mage id and the spell slot in the event handlers, so it must match the
    /// slot numbering those events use.
    /// </summary>
    [SerializeField] private int Slot = -1;
    private bool won = false;

    private bool isAttacking = false;
    private bool spellLocked = false;
    private bool waitingForExpand = false;
    [SerializeField] private int layer = -1;

    /// <summary>
    /// -1 marks the animator hashes as not yet computed; CheckHashes fills all four before the
    /// first use.
    /// </summary>
    private int hashAttack = -1;
    private int hashAttackAlt = -1;
    private int hashWon = -1;
    private int hashWalk = -1;
    
    private float posUnlocked = 0.75f;
	private float posLocked;

	public bool IsOnCooldown { get; private set; }

	private Tweener tweenMove;

    private void CheckHashes()
    {
        // All four hashes are set together, so any one still at -1 means none are set.
        if(hashAttack == -1 || hashAttackAlt == -1 || hashWon == -1 || hashWalk == -1)
        {
            hashAttack		= Animator.StringToHash("attack");
            hashAttackAlt	= Animator.StringToHash("attackAlt");
            hashWon			= Animator.StringToHash("won");
            hashWalk		= Animator.StringToHash("walk");
        }
    }

    private void Start()
	{
		GlobalBehaviour<PlayerSpells>.Instance.OnSpellCooldown	+= PlayerSpells_OnSpellCooldown;
		CooldownRef.OnAnimShrinkEnded							+= CooldownRef_OnAnimShrinkEnded;
		CooldownRef.OnAnimExpandEnded							+= CooldownRef_OnAnimExpandEnded;

		GlobalBehaviour<PlayerAttack>.Instance.OnMageIdChanged	+= PlayerAttack_OnMageIdChanged;
	}

	private void PlayerAttack_OnMageIdChanged(int mageId)
	{
		if(mageId == Slot) {
			if(GlobalBehaviour<PlayerState>.Instance.InputAllowed)
				AttackOn();
		} else
			AttackOff();
	}

	private void CooldownRef_OnAnimShrinkEnded()
	{
		// While the spell is locked the display stays shrunk; SetLocked(false) starts the expand
		// later through waitingForExpand.
		if(!spellLocked)
			CooldownRef.AnimExpand();
	}

	private void CooldownRef_OnAnimExpandEnded()
	{
		IsOnCooldown = false;
	}

	private void PlayerSpells_OnSpellCooldown(int slot, float duration)
	{
		if(slot == Slot)
		{
			IsOnCooldown		= true;
			CooldownRef.Cooldown= duration;
			CooldownRef.AnimShrink();
		}
	}

	public void Attack()
	{
		CheckHashes();
		animRef.SetTrigger(hashAttackAlt);
	}

	private void AttackOn()
	{
		if(!isAttacking) {
			isAttacking = true;

			CheckHashes();
			animRef.SetBool(hashAttack, isAttacking);
		}
	}

	private void AttackOff()
	{
		if(isAttacking) {
			isAttacking = false;
			if(animRef) {
				animRef.SetBool(hashAttack, isAttacking);
			}
        }
	}

	public void SetLocked(bool locked)
	{
		spellLocked = locked;

		if(spellLocked) {
			CooldownRef.AnimShrink();
			// Records that locking started a shrink, so unlocking expands only in that case.
			waitingForExpand	= true;
			// Locking counts as being on cooldown until the expand finishes.
			IsOnCooldown		= true; 
		} else if(waitingForExpand) {
			CooldownRef.AnimExpand();
			waitingForExpand	= false;
		}

		if(MovingAllowed) {

			// Stops any move still in progress, so two tweens do not drive x at once.
			if(tweenMove != null)
				tweenMove.Kill();

			CheckHashes();
			animRef.SetBool(hashWalk, true);
			
			float posX = locked ? posLocked : posUnlocked;
			
			// SetUpdate(true) runs the tween on unscaled time, so the hero still moves while
			// Time.timeScale is 0.
			tweenMove = transform.DOLocalMoveX(posX, 1f).OnComplete(OnTweenCompleted).SetUpdate(true).Play();
		}
	}

	private void OnTweenCompleted()
	{
		// If the object was deactivated during the move, the walk flag is left as is.
		if(!gameObject.activeSelf)
			return;
		CheckHashes();
		animRef.SetBool(hashWalk, false);
		tweenMove = null;
	}

	void Update()
	{
		// Stop/celebrate if won
		if (!won && GlobalBehaviour<ScreenMgrGame>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrGame>.Instance.ScrCompleted))
        {
            CheckHashes();
            animRef.SetBool(hashWalk, false);
			animRef.SetBool(hashAttack, false);

			// won only becomes true on a win, so otherwise this block runs again every frame while
			// the completed screen stays on top.
			if ((GlobalBehaviour<ScreenMgrGame>.Instance.ScrCompleted as ScreenCompleted).IsWon())
            {
				animRef.SetBool(hashWon, true);
				won = true;
			}
		}
	}
}
