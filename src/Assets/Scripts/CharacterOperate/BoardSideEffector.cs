/*
 * Each frame, turns the boarding particles on or off according to whether the player is boarding,
 * but only on the side set by _WhichSide.
 */
using UnityEngine;

public class BoardSideEffector : EffectCreator {
	public GameObject			_BoardingEffectType;
	private ParticleSystem		_BoardingEffect;

	public AudioClip			_BoardingEffectAudio; 

	public eDirection			_WhichSide;
	
	private PlayerControl		_PlayerController;

	// Use this for initialization
	private void Start () {
		_PlayerController = SnowboardDefinitions.GetPlayerController();

		_BoardingEffect = CreateEffect( _BoardingEffectType );
	}
	
	// Update is called once per frame
	private void Update () {
		UpdateBoardingEffect();
	}
	
	private void UpdateBoardingEffect()
	{
		// On the matching side the audio call runs even when IsBoarding is false. On the other
		// side the particles are always switched off.
		if( _WhichSide == _PlayerController.GetCurrentDir() ) {
			EnableParticle( _BoardingEffect, _PlayerController.IsBoarding() );
			PlayAudio( _BoardingEffectAudio );
		} else {
			EnableParticle( _BoardingEffect, false );
		}		
	}
}
