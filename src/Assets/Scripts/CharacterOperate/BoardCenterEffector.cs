/*
 * Creates the landing and grinding-boost particle effects through EffectCreator helpers at start.
 * Each frame it asks the shared player controller whether it has landed, and if so turns the
 * landing particles on and plays the landing sound.
 */
using UnityEngine;

public class BoardCenterEffector : EffectCreator {
	// Landing
	public GameObject		_LandingEffectType;
	private ParticleSystem 	_LandingEffect;
	public AudioClip		_LandingAudio;


	// Grinding
	public GameObject		_GrindingEffectType;

	// GrindingBoost
	public GameObject		_GrindingBoostEffectType;
	private ParticleSystem	_GrindingBoostEffect;

	private PlayerControl _PlayerController;

	// Use this for initialization
	private void Start () {
        // Fetched in Start, so Update relies on Start having run first.
        _PlayerController = SnowboardDefinitions.GetPlayerController();

		_LandingEffect = CreateEffect(_LandingEffectType);
		
		_GrindingBoostEffect = CreateEffect( _GrindingBoostEffectType );
		// The boost effect is created but switched off, and nothing here turns it back on.
		EnableParticle( _GrindingBoostEffect, false );
	}

	// Update is called once per frame
	private void Update () {
		UpdateGrindingEffect();
		UpdateLandingEffect();
	}

	private void UpdateGrindingEffect() {
	}

	private void UpdateLandingEffect() {
		// Landing
		if( true == _PlayerController.IsLanded() ) {
			EnableParticle( _LandingEffect, true );
			PlayAudio( _LandingAudio );
		}

		if( null != _LandingEffect && 0 == _LandingEffect.particleCount ) {
		}
	}
}
