using UnityEngine;

/// <summary>
/// Hit receiver: any trigger whose name contains "Snowball" deals 20 damage and pushes the player.
/// </summary>
public class HurtboxSF : MonoBehaviour {
	PlayerControllerSF playerController;
	private Rigidbody rigidbodyComponent;

	// Use this for initialization
	void Start () {
		playerController = GetComponentInParent<PlayerControllerSF>();
		rigidbodyComponent = GetComponentInParent<Rigidbody>();
	}
	
	void OnTriggerEnter (Collider attack) {
		if (attack.name.Contains("Snowball")){
            playerController.ChangeGettingHit(true);
            if (!playerController.IsRunning()) {
                playerController.PlayWithAnimator("Snowmanrig|GetHit");
            }
            else {
                playerController.PlayWithAnimator("Snowmanrig|RunAndGetHit");
            }
            int damage = 20;
			playerController.UpdateHealth(-damage);

			Vector3 distance = rigidbodyComponent.transform.position - attack.transform.position;
			// Force scales a direction from the ball toward the player by 500, pushing the player away.
			rigidbodyComponent.AddForce (distance.normalized*500);
		}
	}
}
