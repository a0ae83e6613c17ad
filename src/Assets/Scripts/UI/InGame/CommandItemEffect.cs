using UnityEngine;

public class CommandItemEffect : MonoBehaviour {

	// 이펙트에 대한 공간 애니메이션은 임의로 컨트롤해줄 수 있게 만든 방식.
	// 여러 가지 애니메이션이 있을 수 있기 때문에..
	public GameObject[] _Animations;
	// Use this for initialization
	void Start () {
		PlayAnimations(false);
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < _Animations.Length; i++) {
			if (_Animations[i].GetComponent<UISpriteAnimation>()) {
				if (!_Animations[i].GetComponent<UISpriteAnimation>().isPlaying) {
					NGUITools.SetActive(_Animations[i].gameObject, false);
					NGUITools.SetActiveChildren(_Animations[i].gameObject, false);
				}
			}
		}
	}

	public void PlayAnimations(bool val)
	{
		for (int i = 0; i < _Animations.Length; i++) {
			NGUITools.SetActive(_Animations[i].gameObject, val);
			NGUITools.SetActiveChildren(_Animations[i].gameObject, val);
			// Reset restarts the animation from its first frame each time it is played.
			if (val){
				UISpriteAnimation aniPlayer;
				if (aniPlayer = _Animations[i].GetComponent<UISpriteAnimation>()) {
					aniPlayer.Reset();
				}
			}
		}
	}
}
