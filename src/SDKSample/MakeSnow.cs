using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity.SDKSample
{
	/// <summary>
	/// Shows the first child as snow while a face is seen, and turns it with the device tilt.
	/// </summary>
	public class MakeSnow : MonoBehaviour {
		public bool IsSnowing = false;
		public bool shouldBeSnowing = false;
		public static bool IsSnowSwitchedOff = false;
		public AREffectClient client;
		private GameObject snow;
		private AudioSource audioSrc;
		private float timer;
		private float baseAngle;
		private float targetAngle;

		private float startTime;
		private bool isRotationInFaceModeSet;
	
		// Use this for initialization
		void Start () {
			audioSrc = this.GetComponent <AudioSource>();
			// Needs at least one child, since GetChild(0) throws otherwise.
			snow = transform.GetChild(0).gameObject;
			IsSnowing = false;
			IsSnowSwitchedOff = false;
			baseAngle = transform.rotation.eulerAngles.z;
			startTime = Time.time;
			isRotationInFaceModeSet = false;
		}
	
		// Update is called once per frame
		void Update () {
			AREffectClient.Result result = client.RecognitionResult;
			// Snow is wanted when the target is recognized or any face is counted.
			shouldBeSnowing = result.IsRecognized || result.FaceCount > 0;	

			//you only want to rotate the snow when it could be snowing
			//the snow mustn't get a new rotation required if its switched off
			if (IsSnowSwitchedOff || !shouldBeSnowing) {
				// Switching off alone does not stop snow already falling; only losing the faces
				// does.
				if(shouldBeSnowing != true){
					if(IsSnowing){
						stopSnowing ();
					}
				}

				return;//In case Snow cannot show, end
			}

			// Read from the child each frame so that changes made elsewhere are picked up.
			IsSnowing = snow.activeInHierarchy;
			float elapsedTime = Time.time - startTime;

			//if it is already snowing: timer keeps the information how long the snow is falling and when to update the rotation
			//updating the rotation every frame is too much, only every 0.08 sec is needed
			if (shouldBeSnowing && IsSnowing && elapsedTime > 0.08) {
			
				//Internal : Front/External : Rear
				bool isExternalCamera = Camera.main.GetComponent<AREffectClient> ().CameraId == 0;

			
				// Rotation runs at most once per 0.08 s measured from startTime. The last branch
				// does not reset startTime.
				if (!isExternalCamera) {
					// Guarded by isRotationInFaceModeSet, so the fixed pose is set only when
					// switching between cases.
					ResetRotation();
					//acceleration in x and y
					float accelX = Input.acceleration.x;
					float accelY = Input.acceleration.y;
					//calculate the new angle, set new rotation around relative z axis (snow needs to use baseAngle as its 0 degree reference angle, therefore the adaption)
					//the angle between the ideal view (holding device vertically) and the current gravity vector
					baseAngle = transform.rotation.eulerAngles.z;
					// RotateAround adds this angle to the current rotation rather than setting it.
					float newRotationAngle = baseAngle - (180+Mathf.Rad2Deg*Mathf.Atan2(accelX, accelY));
					transform.RotateAround(Vector3.zero, Vector3.forward, newRotationAngle);
					

					startTime = Time.time;
				}
				else if (result.IsRecognized != true){
					//case: external cam, no target
					SetRotationWhenInFaceMode();
					//acceleration in x and y
					float accelX = Input.acceleration.x;
					float accelY = Input.acceleration.y;
					//calculate the new angle, set new rotation around relative z axis (snow needs to use baseAngle as its 0 degree reference angle, therefore the adaption)
					//the angle between the ideal view (holding device vertically) and the current gravity vector
					baseAngle = transform.rotation.eulerAngles.y;
					// Here the tilt term is subtracted and the turn is about the y axis, matching
					// the -90 x pose set for this case.
					float newRotationAngle = baseAngle - (180-Mathf.Rad2Deg*Mathf.Atan2(accelX, accelY));
					transform.RotateAround(Vector3.zero, Vector3.down, newRotationAngle);
				

					startTime = Time.time;
				}
				else{//and ext cam, target
					ResetRotation();
				}

				return;//End
			}
		
			if (shouldBeSnowing && !IsSnowing && !IsSnowSwitchedOff) {
			
				startSnowing ();

			}
		}

		private void ResetRotation()
		{
			if (isRotationInFaceModeSet) {
				transform.rotation = Quaternion.Euler (0, 180, 0);
				isRotationInFaceModeSet = false;
			}
		}

		private void SetRotationWhenInFaceMode()
		{
			if (!isRotationInFaceModeSet) {
				transform.rotation = Quaternion.Euler (-90, 0, 0);
				isRotationInFaceModeSet = true;
			}
		}
	
		public void startSnowing(){
			snow.SetActive(true);

			IsSnowing = true;
		}

		public void stopSnowing(){
			snow.SetActive(false);

			IsSnowing = false;
		}
	}
}
