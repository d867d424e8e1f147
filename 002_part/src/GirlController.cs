/*
 * Switches a character between animator-driven and physics-driven motion by toggling the Animator
 * and the isKinematic flag on eleven bone rigidbodies. getGirlPos saves the root pose, which
 * setGirlPos and enableRagdoll restore, so getGirlPos has to run first. transformSkeleton copies
 * the root, Bip, Pelvis and Spine poses onto a scene object named SkeletonGirl.
 */
using UnityEngine;

public class GirlController : MonoBehaviour
{
	public GameObject	Bip;
	public GameObject	Pelvis;
	public GameObject	Spine;
	public GameObject	LThigh;
	public GameObject	LCalf;
	public GameObject	RThigh;
	public GameObject	RCalf;
	public GameObject	Spine1;
	public GameObject	Head;
	public GameObject	LUpperArm;
	public GameObject	LForearm;
	public GameObject	RUpperArm;
	public GameObject	RForearm;
	/// <summary>
	/// These hold default values until getGirlPos has run.
	/// </summary>
	private Vector3	girlPos;
	private Quaternion	girlRot;
	
	void Start ()
	{	
	}

	void Update ()
	{
	}



	public	void getGirlPos()
	{
		girlPos = transform.position;
		girlRot = transform.rotation;
	}

	public	void setGirlPos()
	{
		transform.position = girlPos;
		transform.rotation = girlRot;
	}

	/// <summary>
	/// Re-enables the Animator, when one is present, and makes the bones kinematic so that
	/// animation rather than physics drives them. Bip and Spine are not in this list.
	/// </summary>
	public	void disableRagdoll()
	{
		if(transform.gameObject.GetComponent<Animator>()) {
			transform.gameObject.GetComponent<Animator>().enabled = true;
		}

		Pelvis.GetComponent<Rigidbody>().isKinematic = true;
		LThigh.GetComponent<Rigidbody>().isKinematic = true;
		LCalf.GetComponent<Rigidbody>().isKinematic = true;
		RThigh.GetComponent<Rigidbody>().isKinematic = true;
		RCalf.GetComponent<Rigidbody>().isKinematic = true;
		Spine1.GetComponent<Rigidbody>().isKinematic = true;
		Head.GetComponent<Rigidbody>().isKinematic = true;
		LUpperArm.GetComponent<Rigidbody>().isKinematic = true;
		LForearm.GetComponent<Rigidbody>().isKinematic = true;
		RUpperArm.GetComponent<Rigidbody>().isKinematic = true;
		RForearm.GetComponent<Rigidbody>().isKinematic = true;
	}

	/// <summary>
	/// Restores the saved pose first, so physics starts from the point where getGirlPos was called.
	/// </summary>
	public	void enableRagdoll()
	{
		transform.position = girlPos;
		transform.rotation = girlRot;

		// Guarded because this object may have no Animator.
		if(transform.gameObject.GetComponent<Animator>()) {
			transform.gameObject.GetComponent<Animator>().enabled = false;
		}

		Pelvis.GetComponent<Rigidbody>().isKinematic = false;
		LThigh.GetComponent<Rigidbody>().isKinematic = false;
		LCalf.GetComponent<Rigidbody>().isKinematic = false;
		RThigh.GetComponent<Rigidbody>().isKinematic = false;
		RCalf.GetComponent<Rigidbody>().isKinematic = false;
		Spine1.GetComponent<Rigidbody>().isKinematic = false;
		Head.GetComponent<Rigidbody>().isKinematic = false;
		LUpperArm.GetComponent<Rigidbody>().isKinematic = false;
		LForearm.GetComponent<Rigidbody>().isKinematic = false;
		RUpperArm.GetComponent<Rigidbody>().isKinematic = false;
		RForearm.GetComponent<Rigidbody>().isKinematic = false;
	}

	public	void transformSkeleton()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("transformSkeleton()");
		// Needs an active object named SkeletonGirl with the nested children Bip01, Bip01_Pelvis
		// and Bip01_Spine. Only these three levels get copied, and Find returns null when the
		// object is missing.
		GameObject SkeletonGirl = GameObject.Find("SkeletonGirl");
		SkeletonGirl.transform.position = transform.position;
		SkeletonGirl.transform.rotation = transform.rotation;

		GameObject	skeleBip = SkeletonGirl.transform.FindChild("Bip01").gameObject;
		skeleBip.transform.position = Bip.transform.position;
		skeleBip.transform.rotation = Bip.transform.rotation;

		GameObject	skelePelvis = skeleBip.transform.FindChild("Bip01_Pelvis").gameObject;
		skelePelvis.transform.position = Pelvis.transform.position;
		skelePelvis.transform.rotation = Pelvis.transform.rotation;

		GameObject	skeleSpine = skelePelvis.transform.FindChild("Bip01_Spine").gameObject;
		skeleSpine.transform.position = Spine.transform.position;
		skeleSpine.transform.rotation = Spine.transform.rotation;
	}

}
