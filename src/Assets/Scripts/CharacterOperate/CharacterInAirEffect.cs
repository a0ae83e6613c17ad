/*
 * Attaches per-tail hand effects to a character and switches them on and off each frame from the
 * player controller's state. Setup, called with the spawned character, picks the left and right
 * effects for the equipped tail and attaches them to the named hand bones. Update then plays them
 * while the player is jumping up after a successful command, and stops them once boarding.
 */
using UnityEngine;

public class CharacterInAirEffect : MonoBehaviour {
	public string					_LHandName;
	public string					_RHandName;


	public TailEffectPackage		_TailPackage;

	private EffectObjectBase		_ActivatedLHandEffect = null;
	private EffectObjectBase		_ActivatedRHandEffect = null;
	
	private PlayerControl			_PC;

	private void Start () {
        _PC = SnowboardDefinitions.GetPlayerController();
	}

	public void Setup( GameObject character ) {
		// With no effect sets, both effects stay null and Update leaves them alone.
		if (_TailPackage._EffectsSet.Length <= 0) {
            return;
        }

		MyTailItemData equippedTail = DataManager.GetInstance().GetMyInventory().GetEquippedTail();

		int tailID = equippedTail._ItemID;
		// Only the upper end is clamped: an item ID of 7 with 3 sets uses set 2.
		if( tailID > _TailPackage._EffectsSet.Length - 1 )
			tailID = _TailPackage._EffectsSet.Length - 1;

		EffectObjectBase tailLHandEffectObject = _TailPackage.GetLHandEffect(tailID);
		EffectObjectBase tailRHandEffectObject = _TailPackage.GetRHandEffect(tailID);

		// An empty hand name skips that hand, leaving its effect null.
		if (_LHandName.Length > 0)
		{
			_ActivatedLHandEffect = SnowboardUtil.CreateEffectAndAttachToHand(character.transform, _LHandName, tailLHandEffectObject);
		}

		if (_RHandName.Length > 0)
		{
			_ActivatedRHandEffect = SnowboardUtil.CreateEffectAndAttachToHand(character.transform, _RHandName, tailRHandEffectObject);
		}
	}

	private void Update () {
		EnableIfInAir();
	}

	private void EnableIfInAir() {
		if( _PC.IsJumpingUp() && _PC.GetCommandPlayer().IsCommandPlaySuccess() ) {
			if (null != _ActivatedLHandEffect)
			{
				if (!_ActivatedLHandEffect.IsPlaying())
				{
					_ActivatedLHandEffect.Play();
				}
			}
			
			if (null != _ActivatedRHandEffect)
			{
				if (!_ActivatedRHandEffect.IsPlaying())
				{
					_ActivatedRHandEffect.Play();
				}
			}
		} else if( _PC.IsBoarding() ) {
			if (null != _ActivatedLHandEffect)
			{
				if (_ActivatedLHandEffect.IsPlaying())
				{
					_ActivatedLHandEffect.Stop();
				}
			}
			
			if (null != _ActivatedRHandEffect)
			{
				if (_ActivatedRHandEffect.IsPlaying())
				{
					_ActivatedRHandEffect.Stop();
				}
			}
		}
	}
	
	private void AttachEffectToHands() {
    }
}
