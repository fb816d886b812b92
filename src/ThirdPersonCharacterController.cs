/*
 * Turns the character with horizontal input and moves it along its facing with vertical input,
 * both scaled by frame time.
 */
using UnityEngine;

using CharacterController = UnityEngine.CharacterController;

public class ThirdPersonCharacterController : MonoBehaviour
{
    private CharacterController characterController;

    public float speed = 1f;
    public float rotationSpeed = 1f;

    // Use this for initialization
    void Start ()
    {
        characterController = GetComponent<CharacterController>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 rotate = new Vector3(0, Input.GetAxis("Horizontal") * rotationSpeed, 0);
        transform.Rotate(rotate * Time.deltaTime);
        Vector3 motion = new Vector3(0, 0, Input.GetAxis("Vertical"));
        // Converts local forward into world space, so the move follows the current facing.
        motion = transform.TransformDirection(motion);

        motion = motion * speed * Time.deltaTime;
        characterController.Move(motion);
    }
}
