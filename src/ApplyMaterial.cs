using UnityEngine;

public class ApplyMaterial : MonoBehaviour {
	public Material[] Mats ;
	public bool Isrot = false;
	public Vector3 r ;
	bool  odd  ; 
	public bool applymesh;
	public bool scale;
	// Use this for initialization
	void Start () {
		
		// Starts at 1, so the first child keeps its own material and transform.
		for (int i = 1 ;i <transform.childCount;i++)
		{
			// Flipping odd alternates children between Mats[1] and Mats[0], so Mats needs at least
			// two entries.
			odd = !odd;
			transform.GetChild(i).GetComponent<MeshRenderer>().material=Mats[odd  ? 1 : 0];
			// r doubles on each child, so the third child is turned by 4 times the start value.
			r+=r;
			if(Isrot)
				transform.GetChild(i).transform.localEulerAngles  =new Vector3(r.x , r.y ,r.z);
			// Random numbers are drawn even when scale is false, which still moves Unity's random
			// sequence.
			float x = Random.Range(0.5f,1.3f);
			float z = Random.Range(0.5f,1.3f);
			if(scale)
			{
				Vector3 xyz = transform.GetChild(i).transform.localScale;
				transform.GetChild(i).transform.localScale = new Vector3(xyz.x *x , xyz.y , xyz.z*z);
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
