/*
 * Sets the cart controller's baseSpeed to _speedToSet when something enters.
 */
using UnityEngine;

public class TriggerSpeed : MonoBehaviour {

	[SerializeField]
	CartController _cartController;

	[SerializeField]
	float _speedToSet = 1f;
	void OnTriggerEnter()
	{
		_cartController.baseSpeed = _speedToSet;
	}
}
