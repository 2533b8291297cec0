using UnityEngine;

public class FTIE01_ScaleMesh : MonoBehaviour
{
	//Set in Inspector how big to scale the Mesh
	public float scaleMeshSize = 1f;

	//Store all these Variables for the Mesh
	Transform myMesh;
	Vector3 origMeshScale;

	//Call from OnEnable 
	public void ScaleMeshOnEnable(){
		//Cache the Transform 
		myMesh = GetComponent<Transform>();
		//And Original Scale of the Transform
		origMeshScale = myMesh.localScale;
	}
	//Call from OnDisable 
	public void ScaleMeshOnDisable(){
		//reset scale to the original scale
		myMesh.localScale = origMeshScale;
	}
	/// <summary>
	/// Scales from the size cached at enable, so repeated calls never compound: scaleMeshSize 2 on
	/// an original (1,1,1) always gives (2,2,2).
	/// </summary>
	public void ScaleMesh(){
		//scale the Mesh depending on the animation time 
		myMesh.localScale = origMeshScale * scaleMeshSize;
	}
}
