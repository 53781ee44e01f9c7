using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	/// <summary>
	/// Spring that makes a bone trail a point targetDistance along its corrected forward axis,
	/// aiming the bone at that lagging point every frame.
	/// </summary>
	[ExecuteInEditMode]
	public class JiggleBone : MonoBehaviour
	{
		// Variables to be ignored
		Matrix4x4 toCorrectMat;
		Matrix4x4 toBoneMat;
		Quaternion initialOrientation;
		Vector3 dynamicPos = Vector3.zero;

		// Variables which are critical
		public bool debug = false;
		public float targetDistance = 1.0f; // magnitude
		public float bStiffness  = 0.1f;
		public float bMass       = 0.9f;
		public float bDamping    = 0.75f;
		public float bGravity    = 0.75f;
		Vector3 force = Vector3.zero;
		Vector3 acc   = Vector3.zero;
		Vector3 vel   = Vector3.zero;
		// Squash and Stretch
		public bool SquashAndStretch = true;
		public float sideStretch = 0.15f;
		public float frontStretch = 0.2f;
		
		/// <summary>
		/// Captures the rest rotation once and starts dynamicPos at the rest point, so the first
		/// frame begins without a jump.
		/// </summary>
		void Awake()
		{
			// Storing initial orientation
			initialOrientation = transform.localRotation;

			// Initialization of variables
			force	= Vector3.zero;
			acc		= Vector3.zero;
			vel		= Vector3.zero;
			
			// Initial matrix parameters
			toCorrectMat	= CreateDirectMatrix();
			toBoneMat		= CreateIndirectMatrix();
			
			// Initialization of dynamic position
			Vector3 pos = toCorrectMat.MultiplyVector(transform.TransformDirection(Vector3.forward));
			
			// Setting initial value for start position
			dynamicPos = transform.position + (targetDistance * pos);
		}

		/// <summary>
		/// Restoring initialOrientation first makes the spring follow the animated parent rather
		/// than its own last aim; the matrices and axes below read this reset rotation.
		/// </summary>
		void LateUpdate()
		{
			// Setting object to Init
			transform.localRotation = initialOrientation;
			
			// Updating matricies
			toCorrectMat	= CreateLocalDirectMatrix();
			toBoneMat		= CreateIndirectMatrix();

			// Raycasting for visual debug, which must be disables on production
			if(debug)
			{
				Debug.DrawRay(transform.position,transform.TransformDirection(Vector3.up), Color.magenta);
				Debug.DrawRay(transform.position,transform.TransformDirection(Vector3.forward), Color.cyan);
			}
			
			// Variables that control the physical behaviors
			Vector3 pos = toCorrectMat.MultiplyVector(transform.TransformDirection(Vector3.forward));
			Vector3 dir = toCorrectMat.MultiplyVector(transform.TransformDirection(Vector3.up));
			
			// Computing force on point
			Vector3 point = transform.position + (targetDistance * pos);
			// Per axis: force = offset × bStiffness, acc = force / bMass, vel += acc × (1 −
			// bDamping). With defaults, an offset of 1 gives force 0.1, acc ≈ 0.111, vel gain ≈
			// 0.028. A bMass of zero divides by zero.
			force.x = (point.x - dynamicPos.x) * bStiffness;		// f = (p2 - p1) * stifnes
			acc.x = force.x / bMass;								// a = f / m
			vel.x = vel.x + (acc.x * (1.0f - bDamping));			// v = v + (a * (1 - damping))
			
			force.y = (point.y - dynamicPos.y) * bStiffness;		// adding gravity and stifnes
			// Gravity acts only on world y and is scaled by a tenth: 0.75 gives −0.075 each frame.
			force.y = force.y - (bGravity / 10.0f);
			acc.y  = force.y / bMass;								// adding mass
			vel.y  = vel.y + (acc.y * (1.0f - bDamping));			// adding damping
			
			force.z = (point.z - dynamicPos.z) * bStiffness;		// and so on..
			acc.z  = force.z / bMass;
			vel.z  = vel.z + (acc.z * (1.0f - bDamping));
			
			// Velocity and force both move the point once per frame, with no deltaTime, so the
			// motion depends on frame rate.
			dynamicPos += vel + force;
			
			// point to look at
			Vector3 lookAtDirection = transform.position + (toBoneMat.MultiplyVector(dynamicPos - transform.position));
			// toBoneMat turns the spring offset into the bone's axis convention before LookAt.
			transform.LookAt(lookAtDirection, transform.TransformDirection(Vector3.up));
			
			
			if(SquashAndStretch)
			{
				// Squash & stretch
				Vector3 diff = dynamicPos - point;
				float mag = diff.magnitude;
				// Scale follows the distance from the rest point: mag 0.5 with frontStretch 0.2
				// and sideStretch 0.15 gives x 1.1, y 1.075 and z 0.9.
				float front = 1.0f + ((mag * -frontStretch) * -1.0f);
				float side = 1.0f + ((mag * -sideStretch) * -1.0f);
				float up = 1.0f + (mag * -frontStretch);
				transform.localScale = new Vector3(front, side, up);
			}
			
			if(debug)
			{
				// Visual debug
				Debug.DrawRay(transform.position, pos, Color.blue);
				Debug.DrawRay(transform.position, dir, Color.green);
				Debug.DrawRay(dynamicPos, Vector3.up, Color.yellow);
				Debug.DrawRay(lookAtDirection, transform.TransformDirection(Vector3.up), Color.gray);
			}
		}
		
		// Matrix is used to normalize bone relative form animation
		Matrix4x4 CreateLocalDirectMatrix()
		{
			// Rotation only: −90° about the bone's right, applied first, then 90° about its
			// forward.
			Vector3 tempPos 	= new Vector3(0.0f, 0.0f, 0.0f);
			Vector3 tempScale 	= new Vector3(1.0f, 1.0f, 1.0f);
			
			// Creaning initial direction, uses standard Unity Up/Fwd/Lft directions
			Quaternion tempDirectionY = Quaternion.AngleAxis(90.0f, transform.forward);
			
			// Creating matrix
			Matrix4x4 yMat = Matrix4x4.TRS(tempPos, tempDirectionY, tempScale);
			
			// Same as abouve
			Quaternion tempDirectionZ = Quaternion.AngleAxis(-90.0f, transform.right);
			Matrix4x4 zMat = Matrix4x4.TRS(tempPos, tempDirectionZ, tempScale);

			// Building full corrective matrix
			return (yMat * zMat);
		}

		// Matrix is used to normalize bone relative form animation
		Matrix4x4 CreateDirectMatrix()
		{
			// Gives the same matrix as CreateLocalDirectMatrix, since TransformDirection of
			// forward and right equals transform.forward and transform.right.
			Vector3 tempPos 	= new Vector3(0.0f, 0.0f, 0.0f);
			Vector3 tempScale 	= new Vector3(1.0f, 1.0f, 1.0f);
			
			// Creaning initial direction, uses standard Unity Up/Fwd/Lft directions
			Quaternion tempDirectionY = Quaternion.AngleAxis(90.0f, transform.TransformDirection(Vector3.forward));
			
			// Creating matrix
			Matrix4x4 yMat = Matrix4x4.TRS(tempPos, tempDirectionY, tempScale);
			
			// Same as abouve
			Quaternion tempDirectionZ = Quaternion.AngleAxis(-90.0f, transform.TransformDirection(Vector3.right));
			Matrix4x4 zMat = Matrix4x4.TRS(tempPos, tempDirectionZ, tempScale);
			
			// Building full corrective matrix
			return (yMat * zMat);
		}
		
		/// <summary>
		/// A single 90° turn about the bone's up axis.
		/// </summary>
		Matrix4x4 CreateIndirectMatrix()
		{
			Vector3 tempPos = new Vector3(0.0f, 0.0f, 0.0f);
			Vector3 tempScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			// Creaning initial direction, uses standard Unity Up/Fwd/Lft directions
			Quaternion tempDirectionY = Quaternion.AngleAxis(90.0f, transform.TransformDirection(Vector3.up));
			
			Matrix4x4 yMat = Matrix4x4.TRS(tempPos, tempDirectionY, tempScale);
			
			return yMat;
		}
		
		void DrawAxis(Vector3 start, Vector3 x, Vector3 y, Vector3 z)
		{
			Debug.DrawRay(start, x, Color.red);
			Debug.DrawRay(start, y, Color.green);
			Debug.DrawRay(start, z, Color.blue);
		}
		
		void DrawAxisWithDirectTransformApplied(Vector3 start, Vector3 x, Vector3 y, Vector3 z)
		{
			Debug.DrawRay(start, toCorrectMat.MultiplyVector(x), Color.red);
			Debug.DrawRay(start, toCorrectMat.MultiplyVector(y), Color.green);
			Debug.DrawRay(start, toCorrectMat.MultiplyVector(z), Color.blue);
		}

		void DrawAxisWithIndirectTransformApplied(Vector3 start, Vector3 x, Vector3 y, Vector3 z)
		{
			Debug.DrawRay(start, toBoneMat.MultiplyVector(x), Color.red);
			Debug.DrawRay(start, toBoneMat.MultiplyVector(y), Color.green);
			Debug.DrawRay(start, toBoneMat.MultiplyVector(z), Color.blue);
		}
	}
}
