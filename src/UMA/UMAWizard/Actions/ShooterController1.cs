/*
 * Drives a character from keyboard and mouse input. Each frame it either searches its children for
 * the Animator and Rigidbody or, once both are found, reads axes and keys, writes them to animator
 * parameters, and turns and moves the body. Update calls Load until loaded is set, then calls
 * DoUI. DoUI clears loaded whenever either component goes missing, and Dirty does the same, so the
 * search runs again on the next frame. Keys listed in triggers hand slot selection to the
 * InventoryManager on the same GameObject. When animationsInPlace is set, movement comes from the
 * axes and a CharacterController instead of root motion.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	[System.Serializable]
	public class ShooterController1 : MonoBehaviour
	{
		public UMA.UMAWizard.Items.InventoryManager inventoryManager;
		public UMA.UMAWizard.Items.SelectorTrigger[] triggers;
		public Camera camera;
		public KeyCode run;
		public bool steerFromMouse = true;
		public string forwardVariable;
		public string lateralVariable;
		public AnimatorAction jump;
		public AnimatorAction crouch;
		public AnimatorAction reload;
		public AnimatorAction fire1;
		public AnimatorAction fire2;
		public AnimatorAction action;
		public float rotateRate;
		public float forwardSpeed;
		public float lateralSpeed;
		public float runFactor;
		public bool crouching;
		public bool animationsInPlace;
		private Animator animator;
		private Rigidbody rigidbody;
		private int lastTrigger;
		public bool loaded;
		private float cameraX;
		private float forwardAxis;
		private float lateralAxis;
		private float movement;
		private float vSpeed;
		private Vector3 dx;

		// Use this for initialization
		void Start ()
		{
			animator = null;
			rigidbody = null;
			inventoryManager = gameObject.GetComponent<UMA.UMAWizard.Items.InventoryManager> ();
			cameraX = 0;
			crouching = false;
			lastTrigger = -1;
			loaded = false;
		}

		// Update is called once per frame
		void Update ()
		{
			if (!loaded) {
				Load ();
			} else {
				DoUI ();
			}
		}

		void DoUI ()
		{ 
			// If either cached component is gone, dropping loaded makes the next Update call Load
			// to search the children again.
			if (animator == null || rigidbody == null) {
				loaded = false;
				return;
			}

			if (steerFromMouse) {
				// cameraX accumulates yaw in degrees across frames. With rotateRate 2 and a mouse
				// delta of 1.5, it grows by 3 this frame.
				cameraX += Input.GetAxis ("Mouse X") * rotateRate;
			}

			forwardAxis = Input.GetAxis ("Vertical");
			lateralAxis = Input.GetAxis ("Horizontal");
			// movement uses the raw axes before any scaling, so it is zero only when both axes are
			// zero, whatever the speeds. For example, axes of 1 and 1 give 2.
			movement = forwardAxis*forwardAxis + lateralAxis*lateralAxis;
			lateralAxis *= lateralSpeed;
			forwardAxis *= forwardSpeed;

			// With forwardSpeed 3 and runFactor 2, a full forward axis becomes 6 while run is
			// held.
			if (Input.GetKey (run)) {
				forwardAxis *= runFactor;
				lateralAxis *= runFactor;
			}

			if (jump != null) {
				if (Input.GetKeyDown (jump.keyCode)) {
					// The bool stays true while the key is held and is cleared on release.
					animator.SetBool (jump.variable, true);
				}

				if (Input.GetKeyUp (jump.keyCode)) {
					animator.SetBool (jump.variable, false);
				}
			}

			if (crouch != null) {
				if (Input.GetKeyDown (crouch.keyCode)) {
					// Crouch toggles on each press instead of following the key, so crouching
					// keeps its value between presses.
					crouching = !crouching;
					animator.SetBool (crouch.variable, crouching);
				}
			}

			if (action != null) {
				if (Input.GetKeyDown (action.keyCode)) {
					animator.SetBool (action.variable, true);
				}

				if (Input.GetKeyUp (action.keyCode)) {
					animator.SetBool (action.variable, false);
				}
			}

			// Reload and both fire actions also require their enabled flag; jump, crouch and
			// action do not.
			if (reload != null && reload.enabled) {
				if (Input.GetKeyDown (reload.keyCode)) {
					animator.SetBool (reload.variable, true);
				}

				if (Input.GetKeyUp (reload.keyCode)) {
					animator.SetBool (reload.variable, false);
				}
			}

			if (fire1 != null && fire1.enabled) {
				if (Input.GetKeyDown (fire1.keyCode)) {
					animator.SetBool (fire1.variable, true);
				}

				if (Input.GetKeyUp (fire1.keyCode)) {
					animator.SetBool (fire1.variable, false);
				}
			}

			if (fire2 != null && fire2.enabled) {
				if (Input.GetKeyDown (fire2.keyCode)) {
					animator.SetBool (fire2.variable, true);
				}

				if (Input.GetKeyUp (fire2.keyCode)) {
					animator.SetBool (fire2.variable, false);
				}
			}

			if (triggers != null) {
				for (int i = 0; i < triggers.Length; i++) {
					// Only the first matching trigger key selects a slot. The early return skips
					// the animator floats and the movement for this frame.
					if (Input.GetKeyDown (triggers [i].keyCode)) {
						inventoryManager.SelectSlot (triggers [i].slotName);
						lastTrigger = i;
						return;
					}
				}
			}

			animator.SetFloat (forwardVariable, forwardAxis);
			animator.SetFloat (lateralVariable, lateralAxis);

			// Load turns root motion off for in-place animations, so OnAvatarMove supplies gravity
			// and collision instead.
			if (animationsInPlace) {
				OnAvatarMove ();
			}

			// Pass the rotation to the UMA avatar and update its position
			if (movement != 0) {
				// The body turns to face cameraX only while moving, so mouse yaw builds up unseen
				// while standing still.
				rigidbody.transform.rotation = Quaternion.Euler (0, cameraX, 0);

				if (animationsInPlace) {
					// Displacement is read back from the animator floats just written. Forward 6
					// and lateral 0 over 0.02 s moves 0.12 units along the body's forward axis.
					dx = Time.deltaTime * (animator.GetFloat (forwardVariable) * rigidbody.transform.TransformDirection (Vector3.forward) + animator.GetFloat (lateralVariable) * rigidbody.transform.TransformDirection (Vector3.right));
					rigidbody.transform.localPosition += dx;
				}
			}
		}

		/// <summary>
		/// Moves a CharacterController on this GameObject by the animator's horizontal
		/// deltaPosition, replacing the vertical part with accumulated gravity. vSpeed grows more
		/// negative each frame until Move reports Below as its only collision flag, which resets
		/// it. Without a CharacterController it does nothing.
		/// </summary>
		private void OnAvatarMove ()
		{
			CharacterController characterController = GetComponent<CharacterController>();

			if (characterController && animator) {
				Vector3 lastPosition = animator.deltaPosition;
				vSpeed += Physics.gravity.y * Time.deltaTime;
				lastPosition.y = vSpeed * Time.deltaTime;
				CollisionFlags flags = characterController.Move (lastPosition);
				if (flags == CollisionFlags.Below) {
					vSpeed = 0;
				}
				transform.rotation = animator.rootRotation;
			}
		}

		// Initialize things
		void Load ()
		{
			// camera is overwritten from the children even if it was set in the inspector.
			animator = gameObject.GetComponentInChildren<Animator> ();
			rigidbody = gameObject.GetComponentInChildren<Rigidbody> ();
			camera = gameObject.GetComponentInChildren<Camera> ();

			if (animator && rigidbody) {
				// Root motion is used only when animations are not in place, matching DoUI's own
				// movement path.
				animator.applyRootMotion = !animationsInPlace;

				Locomotion locomotion = gameObject.GetComponentInChildren<Locomotion> ();
				locomotion.enabled = false;

				// Pushes the current crouch state to the animator, so a reload keeps the toggle.
				animator.SetBool (crouch.variable, crouching);
				loaded = true;
			}
		}

		/// <summary>
		/// Makes the next Update run Load again, re-finding the animator, rigidbody and camera.
		/// </summary>
		public void Dirty() {
			loaded = false;
		}
	}
}
