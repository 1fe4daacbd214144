using UnityEngine;

public class AttachGameObjectToCamera : MonoBehaviour {

	public GameObject ObjToAttach;
	public string Objname;
	
	// Use this for initialization
	void Start () {
		
		ObjToAttach = GameObject.Find(Objname);
		if(Camera.main != null)
		{
			ObjToAttach.transform.parent = Camera.main.transform;	
		}
		ObjToAttach.transform.localPosition = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		
		// With no main camera, the object tracks this component's GameObject in world space
		// instead of being parented.
		if(Camera.main == null)
		{
		ObjToAttach.transform.position = gameObject.transform.position;	
		}
		else
		{
			if(Camera.main != null)
			{
			// Re-parenting every frame means a main camera that appears or changes after Start
			// still picks up the object.
			ObjToAttach.transform.parent = Camera.main.transform;	
			}
		// Zero local position pins the object to the camera's origin.
		ObjToAttach.transform.localPosition = new Vector3(0,0,0);
		}
	}
}
