/*
 * Moves a CharacterController each physics step from the movement axes, turned to the object's
 * facing; input and jumping apply only while the last move touched something below, and gravity
 * adds to the fall otherwise.
 */
using UnityEngine;

public class FPSWalker : MonoBehaviour {
    private float speed = 6.0f;
    private float jumpSpeed = 8.0f;
    private float gravity = 20.0f;

    private Vector3 moveDirection = Vector3.zero;
	bool grounded = false;
	
    void FixedUpdate() {
        if (grounded) {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;

            if (Input.GetButton("Jump")) 
                moveDirection.y = jumpSpeed;
        }

        // A jump starting at 8 loses 20 per second, so it rises for 0.4 seconds before falling.
        moveDirection.y -= gravity * Time.deltaTime;

        CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));        
        CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
    }
}
