/*
 * On a right click, slides the main camera over the clicked point in the x–z plane, keeping its
 * height, with an eased half-second tween.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	private Camera _cam;
	
	private void Start()
	{
		_cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}
	
	private void Update()
	{
		if(Input.GetMouseButtonDown(1))
		{
			Vector3 vMouse = _cam.ScreenToWorldPoint(Input.mousePosition);
			GoTweenConfig config = new GoTweenConfig();
			Vector3 camPos = new Vector3(vMouse.x, _cam.gameObject.transform.position.y, vMouse.z);
			// The move starts only if a ray from the new position along the camera's forward
			// direction hits some collider.
			if(Physics.Raycast(camPos, _cam.transform.forward))
			{
				config.addTweenProperty(new PositionTweenProperty(camPos, false, false));
				config.setEaseType(GoEaseType.QuartInOut);
				Go.to(_cam.transform, 0.5f, config);
			}
		}
	}
}
