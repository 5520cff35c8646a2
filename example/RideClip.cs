using UnityEngine;

// A blank placeholder for the cart's ride clip: while the cart's Animator has can_move, it carries the cart
// forward down the track at the Animator's speed, in game time.
public class RideClip : MonoBehaviour {

	[SerializeField]
	private float _unitsPerSecond = 2;
	private Animator _anim;

	void Start(){
		_anim = GetComponent<Animator>();
	}

	void Update(){
		if(_anim.GetBool("can_move")){
			transform.position += transform.forward * _anim.speed * _unitsPerSecond * Time.deltaTime;
		}
	}
}
