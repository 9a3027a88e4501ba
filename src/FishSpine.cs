using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

[ExecuteInEditMode]
public class FishSpine : MonoBehaviour {
	
	public GameObject[] spine; //main spine of the fish, first element is the head, descendants go down the hierarchy. 
	public float amplitude = 20; //amplitude of each bone, in degrees.
	public float headAmplitude = 1; //oscillation of the head.
	public float phase = 5; //phase multiplier.
	[Range(-3.14f,3.14f)]
	public float delay = -0.09f;	//delay between each bone.
	
	private float time;
	private List<Vector3> positions = new List<Vector3>(); //recent positions the fish has moved to.
	private Dictionary<GameObject,float> lengths = new Dictionary<GameObject,float>();
	private float length; //path length between the first and the last bone.
	private float maxBoneLength;
	private Vector3 head;

	public bool isAnimated = true;
	[HideInInspector][System.NonSerialized] public Vector3 from = new Vector3(0,0,1); //when looking at the fish (+z being the direction it travels towards), this is the axis of the fish model (z axis usually).
	[HideInInspector][System.NonSerialized] public Vector3 to = new Vector3(-1,0,0); //when looking at the fish, this is the axis the bones currently point to (x axis usually).
	[HideInInspector][System.NonSerialized] public Vector3 wiggle = new Vector3(0,1,0); //when looking at the fish, this is the axis around which the bones wiggle.
	[Range(0,1)] public float snake = 0.66f; //how fast the fish turns.
	
	private float step = 0.1f; //path distance between the sampled positions used to measure turning.
	private Dictionary<GameObject,float> rot = new Dictionary<GameObject,float>();
	private Dictionary<GameObject,Vector3> prevPositions = new Dictionary<GameObject, Vector3>();

	void Start () {

		lengths[spine[0]] = 0;
		maxBoneLength = 0;
		for(int i = 1; i < spine.Length; i++){
			// calculate lengths between points
			float distance = (spine[i].transform.position-spine[i].transform.parent.position).magnitude;
			if (distance > maxBoneLength) maxBoneLength = distance;
			// Parent bones must come before their children in spine, or this lookup finds no entry
			// and throws.
			float distanceFrom = lengths[spine[i].transform.parent.gameObject];
			float distanceTo = distanceFrom + distance;
			lengths[spine[i]] = distanceTo;
			// Length is the longest cumulative chain, e.g. bones of 0.5, 0.4 and 0.3 give lengths
			// 0.5, 0.9 and 1.2, so length = 1.2.
			length = Mathf.Max(distanceTo,length);
		}

		// store rotations
		for (int i = 0; i < spine.Length; i++)
		{
			rot[spine[i]] = spine[i].transform.localRotation.eulerAngles.z;
		}

		//align the model so that its head sits at this object's position.
		Transform model = transform.Find("Fish_Model");
		if (model != null){
			Transform head = model.Find("FishHead");
			if (head != null){
				model.transform.position += transform.position - head.transform.position;
			}

		}
		//get distance between head and next bone.
		head = spine[0].transform.localPosition - spine[1].transform.localPosition;


		// store previous positions.
		if (spine.Length > 1){

			//direction the fish is facing:
			Vector3 facing = spine[1].transform.position - spine[0].transform.position;
			facing.y = transform.position.y;
			facing.Normalize();

			// add previous positions.
			for (int i = 0; i < spine.Length; i++){

				// flatten the positions.
				Vector3 pos = spine[i].transform.position;
				pos.y = transform.position.y;

				if (i > 0){

					//only add positions that are in front of the fish head.
					Vector3 df = spine[i].transform.position - positions[0];
					// Only x and z are compared. A bone is added only if it lies further along
					// facing than the last position inserted.
					if (df.x * facing.x + df.z * facing.z > 0){
						positions.Insert(0,pos);
					}
				}
				else positions.Insert(0,pos);
			}

		}
	}

	/// <summary>
	/// Follows the fixed bone names and stops at the first one missing. Both tails hang off
	/// FishSpine4. spine is left unchanged if no head is found.
	/// </summary>
	void CreateDefaultSpine(){
		List<GameObject> fishBones = new List<GameObject>();
		
		Transform model = transform.Find("Fish_Model");
		if (model != null){
			
			Transform head = model.Find("FishHead");
			if (head != null){
				fishBones.Add(head.gameObject);
				
				Transform spine1 = head.Find("FishSpine1");
				if (spine1 != null){
					fishBones.Add(spine1.gameObject);
					
					Transform spine2 = spine1.Find("FishSpine2");
					if (spine2 != null){
						fishBones.Add(spine2.gameObject);

						Transform spine3 = spine2.Find("FishSpine3");
						if (spine3 != null){
							fishBones.Add(spine3.gameObject);

							Transform spine4 = spine3.Find("FishSpine4");
							if (spine4 != null){
								fishBones.Add(spine4.gameObject);

								Transform tail1 = spine4.Find("FishTail1");
								if (tail1 != null){
									fishBones.Add(tail1.gameObject);
								}	

								Transform tail2 = spine4.Find("FishTail2");
								if (tail2 != null){
									fishBones.Add(tail2.gameObject);
								}	
							}
						}	
					}
				}
			}
		}
		
		if (fishBones.Count > 0){
			spine = fishBones.ToArray();
		}
		
	}
	
	//calculates the total turning of the last few positions.
	float GetTurning(){

		float travelled = 0;
		float oldtravelled = 0;
		Vector3 first = positions[0];
		Vector3 second = Vector3.zero, third = Vector3.zero; 

		// calculate the 3 ends of 2 lines joining the last few points entered in 'positions'
		// this represents how the fish has been swimming recently.
		for(int i = 1; i < positions.Count; i++){
			oldtravelled = travelled;
			travelled += (positions[i]-positions[i-1]).magnitude;
			// second and third are the first samples at path distance step and 2*step from the
			// newest position. If the path is shorter, they stay Vector3.zero.
			if (oldtravelled < 2*step && travelled >= 2*step) third = positions[i];
			if (oldtravelled < step && travelled >= step) second = positions[i];
		}
		
		// calculate the angle between both vectors. 
		// this is used to adjust the animation speed of the fish, making it slower while
		// it's turning more rapidly.
		Vector3 vectorA = second - first;
		Vector3 vectorB = third - second;
		float turning = Vector3.Angle(vectorA,vectorB);

		// normalize based on an angle of 60 degrees (ie if the fish has turned 60 degrees or more in the last few
		// positions, the turning value is one).
		return Mathf.Clamp01(turning/60);
	}
	
	public void Move(float speedModifier){

		//add current position to positions.
		positions.Insert(0,transform.position);
		
		//calculate distance traveled so far by the bones of the fish.
		float distance = 0;
		// The segment to the oldest position is left out, so that position is dropped only once
		// the rest of the path already covers length. At most one is removed per call.
		for(int i = 1; i+1 < positions.Count; i++){
			distance += (positions[i]-positions[i-1]).magnitude;
		}
		
		//if we travelled the maximum distance, erase the oldest position.
		if (distance >= length) positions.RemoveAt(positions.Count-1);
		
		float delay = 0; // offset to be added to the oscillation of each bone.
		float turning = GetTurning(); // how much the fish has turned recently. by default 0 (fish is swimming straight).
		
		// animate the head: tumbling and cascading forward and backward movement.
		// the arc of the head movement is adjusted (reduced) if the fish is turning.
		if (isAnimated){
			// At turning 1 the head swing is zero.
			spine[0].transform.localPosition = spine[1].transform.localPosition
				                             + Quaternion.Euler(wiggle*Mathf.Sin(time + delay*phase)*headAmplitude*speedModifier*(1-turning))*head;
			// Used as the look target for the bone whose parent is the head.
			prevPositions[spine[0]] = spine[0].transform.position;
		}else{
			prevPositions[spine[0]] = positions[0];
		}

		//move each bone.
		for(int i = 1; i < spine.Length; i++){
			
			float distAccum = 0;
			float dist = lengths[spine[i]];
			
			for(int j = 1; j < positions.Count; j++){
				
				float posDist = (positions[j]-positions[j-1]).magnitude;
				distAccum += posDist;
				// Finds the path point at arc length dist. For segments 0.3 and 0.3 with dist 0.5:
				// distAccum is 0.6, rem is 0.1, ratio is 1/3 back from positions[2]. If the path
				// is shorter than dist, the bone is not moved this frame.
				if (distAccum >= dist){
					
					float rem = distAccum-dist;  
					float ratio = rem/posDist;
					
					Vector3 pos = Vector3.Lerp(positions[j],positions[j-1],ratio);

					Quaternion flip = Quaternion.FromToRotation(from,to)
										  * Quaternion.Euler(0,0,rot[spine[i].transform.parent.gameObject]);
					// Reads the parent's point stored earlier in this loop. Bones sharing a parent
					// each overwrite its rotation, and the last one wins.
					Quaternion target = Quaternion.LookRotation(prevPositions[spine[i].transform.parent.gameObject] - pos) * flip;
					Quaternion current = Quaternion.LookRotation(transform.forward) * flip;
					// snake 0 keeps the fish's forward. snake 1 follows the path fully.
					spine[i].transform.parent.rotation = Quaternion.Lerp(current,target,snake);
	
					// Longer bones add more lag. With delay -0.09, a 0.5 bone with maxBoneLength 1
					// adds -0.045.
					delay += this.delay * (spine[i].transform.position - spine[i].transform.parent.position).magnitude/maxBoneLength;

					// The head is skipped here because its swing comes from the localPosition
					// offset above.
					if (isAnimated && i > 1){
						spine[i].transform.parent.rotation *= Quaternion.Euler(wiggle*Mathf.Sin(time + delay*phase)*amplitude*speedModifier*(1-turning));
					}

					// store positions along the path.
					prevPositions[spine[i]] = pos;

					break;

				}
			}
		}
		
		// At turning 1 the animation clock stops.
		time += Time.deltaTime*phase*(1-turning); // makes the tail/fins animation slower if the fish is turning.
		
	}	

	/// <summary>
	/// Copies every public field whose name matches a public field on fishBehaviour. A type
	/// mismatch makes SetValue throw.
	/// </summary>
	public void FillBehaviourModel(FishBehaviourModel fishBehaviour){

		FieldInfo[] fields = this.GetType().GetFields();
		
		foreach (FieldInfo info in fields ){
				FieldInfo infoFish = fishBehaviour.GetType().GetField(info.Name);
				if (infoFish != null)
					info.SetValue(this,fishBehaviour.GetType().GetField(info.Name).GetValue(fishBehaviour));
		}		
		
	}
}
