/*
 * Orbits a generated camera around a child transform whose name equals targetBone, driven by mouse
 * movement and the scroll wheel. Update keeps calling Load each frame until that transform is
 * found, the camera object is created and loaded is set. LateUpdate only acts once loaded is true:
 * it adds mouse deltas to yaw and pitch, scales the distance by the scroll wheel, clamps the pitch
 * and places the camera. OnDestroy removes the generated camera object.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions
{
    [System.Serializable]
    public class ThirdPersonCamera1 : MonoBehaviour
    {
        public Camera thirdPersonCamera;
        /// <summary>
        /// Matched by exact name against this object and all its children.
        /// </summary>
        public string targetBone = "Head";
        public bool rotateIfMouseButton;

        public float distance = 1.0f;
        public float heightAdjust;

        public float cameraZoomRate = 16;

        public float rotateXRate = 7;

        public float rotateYRate = 7;
        public float yMinLimit = -40;
        public float yMaxLimit = 80;

        public bool enableCameraZoom;
        public bool invertYAxis;

        /// <summary>
        /// Yaw and pitch in degrees, built up from the mouse axes each frame.
        /// </summary>
        private float cameraX;
        private float cameraY;
        private float tempCameraY;

        private Transform target;
        private Transform rigidbodytransform;
        private GameObject thirdPersonCameraObject;

		/// <summary>
		/// When set and a child Rigidbody exists, yaw follows the body's local yaw instead of
		/// cameraX; pitch still comes from the mouse.
		/// </summary>
		public bool fixXRotation;

		/// <summary>
		/// Gates LateUpdate; only Load sets it, after the bone is found and the camera is made.
		/// </summary>
		public bool loaded = false;

		void Start()
		{
			// Cleared here so that Update calls Load on the first frame.
			loaded = false;
			cameraX = 0;
			cameraY = 0;
		}

        void OnDestroy()
        {
            if (thirdPersonCameraObject != null)
            {
                Destroy(thirdPersonCameraObject);
            }
        }

		// Update is called once per frame
		void Update () 
		{
			if (!loaded)
			{
				Load ();
			}

		}

        void LateUpdate()
        {
            if (loaded)
            {
                if (rotateIfMouseButton) //Rotate the Camera only if left mouse button is held down
                {
                    if (Input.GetMouseButton(0))
                    {
                        cameraX += Input.GetAxis("Mouse X") * rotateXRate;
                        tempCameraY = Input.GetAxis("Mouse Y") * rotateYRate;
                        if (invertYAxis)
                            tempCameraY = -tempCameraY;
                        cameraY -= tempCameraY;
                    }
                }
                else //Rotate with no button press
                {
                    cameraX += Input.GetAxis("Mouse X") * rotateXRate;
                    tempCameraY = Input.GetAxis("Mouse Y") * rotateYRate;
                    if (invertYAxis)
                        tempCameraY = -tempCameraY;
                    cameraY -= tempCameraY;
                }
                // The step is proportional to the current distance: scroll 0.1, deltaTime 0.02,
                // rate 16 and distance 1 give 1 - 0.032 = 0.968.
                distance += -(Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime) * cameraZoomRate * Mathf.Abs(distance);

                // With the default limits, a pitch of 100 becomes 80.
                cameraY = ClampAngle(cameraY, yMinLimit, yMaxLimit);

				Quaternion rotation;
				if (fixXRotation && (rigidbodytransform != null))
				{
					rotation = Quaternion.Euler(cameraY, rigidbodytransform.localRotation.eulerAngles.y, 0); //ignore body pitch
				}
				else
				{
					rotation = Quaternion.Euler(cameraY, cameraX, 0);
				}

				// The offset is rotated with the pitch and yaw, and the target's position is added
				// unrotated. At zero pitch and yaw the camera sits at (x, y + heightAdjust, z -
				// distance) of the target.
				Vector3 position = rotation * new Vector3(0.0f, heightAdjust, -distance) + target.position;

                thirdPersonCamera.transform.rotation = rotation;
                thirdPersonCamera.transform.position = position;
            }
        }

        private void Load()
        {
			// This transform is only read by the fixXRotation branch.
			Rigidbody body = base.gameObject.GetComponentInChildren<Rigidbody>();
			rigidbodytransform = (body != null) ? body.transform : null;
			Transform[] allTransform = base.gameObject.GetComponentsInChildren<Transform>();
			if (allTransform != null)
			{
				target = null;
				// The loop does not stop at a match, so the last transform with that name becomes
				// the target.
				for(int i=0; i<allTransform.Length; i++)
				{
					if (allTransform[i].name == targetBone)
					{
						target = allTransform[i];
					}
				}
				if (target != null)
				{
					thirdPersonCameraObject = new GameObject("PlayerCamera");
					// Parented under this object; OnDestroy also destroys it explicitly.
					thirdPersonCameraObject.transform.parent = base.gameObject.transform;
					thirdPersonCamera = thirdPersonCameraObject.AddComponent<Camera>();

					thirdPersonCamera.fieldOfView = 30;
					thirdPersonCamera.enabled = true;
					loaded = true;

				}
			}
        }

        /// <summary>
        /// Wraps the angle by one turn when it is beyond ±360 and then clamps it, so -370 becomes
        /// -10, which stays inside -40 to 80.
        /// </summary>
        static float ClampAngle(float angle, float min, float max)
        {
            if (angle < -360)
                angle += 360;
            if (angle > 360)
                angle -= 360;
            return Mathf.Clamp(angle, min, max);
        }
    }
}
