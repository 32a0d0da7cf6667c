/*
 * Forwards collision and trigger enter events from this object to the GameController's player
 * handlers.
 */
using UnityEngine;

namespace GiantRun {
	public class PlayerCollider : MonoBehaviour {

		[SerializeField] private GameController _gameCTRL;

		void OnCollisionEnter(Collision collision) {
			_gameCTRL.PlayerOnCollisionEnter(collision);
		}

		void OnTriggerEnter(Collider other) {
			_gameCTRL.PlayerOnTriggerEnter(other);
		}
	
	}
}
