/*
 * A first-person controller. Each frame it moves a CharacterController by the vertical and
 * horizontal input axes relative to facing. While the cursor is locked, it turns the body with
 * mouse X and pitches the camera with mouse Y. It adds frame time to the static TTime, which
 * Feedback turns into minutes. At start it resets the shared quiz counter and the Condition flag.
 */
using UnityEngine;
using TMPro;

public class MovementSystem : MonoBehaviour
{
	public Camera playerCamera;
    public float walkSpeed = 6f;
    public float lookSpeed = 2f;
    public float lookXLimit = 45f;
    public float defaultHeight = 2f;
    private Vector3 moveDirection = Vector3.zero;

    private float rotationX = 0;

    private bool canMove = true;

    CharacterController characterController;

    public static bool ok;
    public static float TTime;
    void Start()
    {
		// Starting a scene with this object zeroes the quiz count shared with ButtonSelection,
		// Contor and Feedback.
		ButtonSelection.Ct = 0;
		Camera.main.fieldOfView = 60;
		characterController = GetComponent<CharacterController>();
		Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
		Condition.Cond = false;
    }

    private Vector3 offset;
    void Update()
    {
        Debug.Log(PlayerPrefs.GetInt("NewGame"));
		Movement();
	}

	private void Movement()
	{
		// TTime is static and never reset here, so it keeps growing across every scene where this
		// runs.
		TTime += Time.deltaTime;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 right = transform.TransformDirection(Vector3.right);

		float curSpeedX = canMove ? walkSpeed * Input.GetAxis("Vertical") : 0;
		float curSpeedY = canMove ? walkSpeed * Input.GetAxis("Horizontal") : 0;
		// The vertical component is carried over, so only horizontal movement comes from input.
		float movementDirectionY = moveDirection.y;
		moveDirection = (forward * curSpeedX) + (right * curSpeedY);

		moveDirection.y = movementDirectionY;

		characterController.Move(moveDirection * Time.deltaTime);

		if (Cursor.lockState == CursorLockMode.Locked)
		{
			rotationX += -Input.GetAxis("Mouse Y") * lookSpeed;
			// Pitch stays within plus or minus lookXLimit, which is 45 degrees by default.
			rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
			playerCamera.transform.localRotation = Quaternion.Euler(rotationX, 0, 0);
			transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * lookSpeed, 0);
		}
	}
}
