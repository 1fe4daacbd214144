// Stand-in for the Unity engine: a camera, converting between screen, viewport and world points (perspective or
// orthographic, always the whole screen). It draws nothing.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).tag == "MainCamera"); }
		}

		public static Camera current { get { return null; } }	// set only while drawing, which never happens here

		// Half the view's height at a distance along the view.
		float HalfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0) * z; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(l.z), w = h * aspect;
			return new Vector3(0.5f + l.x / (2f * w), 0.5f + l.y / (2f * h), l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), w = h * aspect;
			return transform.position + transform.rotation * new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		// From the near plane, through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = new Vector3(position.x / pixelWidth, position.y / pixelHeight, nearClipPlane);
			Vector3 origin = ViewportToWorldPoint(v);
			v.z = nearClipPlane + 1f;
			return new Ray(origin, ViewportToWorldPoint(v) - origin);
		}
	}
}
