using UnityEngine;

/// <summary>
/// The Wrapper class enables scripts to easily switch between the Tube and Line renderer without changing the calls in your script.
/// Make sure to call Initialize Method before interacting with the other methods to initialize the renderer type. 
/// Most of the methods behave like the ones on the LineRenderer Object. Exceptions are SwitchRendererType, SetRadialSegmentCount
/// and ScaleAlpha, which only exist on this wrapper. ScaleAlpha multiplies the alpha of the given colors (or of the tube's colors)
/// by the given factor.
/// </summary>
public class LineRendererWrapper : MonoBehaviour {

	public enum LineRenderType
	{
		Flat, Tube
	}
	private LineRenderType? selectedRenderType = null;
	
	private LineRenderer lineRenderer;
	private TubeRenderer tubeRenderer;

	public bool castShadows
	{
		get
		{
			if (selectedRenderType == LineRenderType.Flat)
			{
				return lineRenderer.castShadows;
			}	
			else 
			{
				return false;
			}
		}
		set
		{
			if (selectedRenderType == LineRenderType.Flat)
			{
				lineRenderer.castShadows = value;
			}	
		}
	}

	public bool receiveShadows
	{
		get
		{
			if (selectedRenderType == LineRenderType.Flat)
			{
				return lineRenderer.receiveShadows;
			}	
			else 
			{
				return false;
			}
		}
		set
		{
			if (selectedRenderType == LineRenderType.Flat)
			{
				lineRenderer.receiveShadows = value;
			}	
		}
	}

	public Material material
	{
		get
		{
			switch (selectedRenderType) 
			{
				case LineRenderType.Tube:
					return tubeRenderer.material;
				default:
					return lineRenderer.material;
			}
		}
		set
		{
			switch (selectedRenderType) 
			{
				case LineRenderType.Tube:
					tubeRenderer.material = value;
					break;
				default:
					lineRenderer.material = value;
					break;
			}
		}
	}

	public bool useWorldSpace
	{
		get
		{
			switch (selectedRenderType) 
			{
				case LineRenderType.Tube:
					return tubeRenderer.useWorldSpace;
				default:
					return lineRenderer.useWorldSpace;
			}
		}
		set
		{
			switch (selectedRenderType) 
			{
				case LineRenderType.Tube:
					tubeRenderer.useWorldSpace = value;
					break;
				default:
					lineRenderer.useWorldSpace = value;
					break;
			}
		}
	}

	public void Initialize(LineRenderType type)
	{
		SwitchRendererType(type);
	}

	public void SwitchRendererType(LineRenderType type) 
	{
		if (type != selectedRenderType)
		{
			selectedRenderType = type;
			switch (type) 
			{
			case LineRenderType.Flat:
				if (tubeRenderer != null)
				{
					Destroy (tubeRenderer);
					tubeRenderer = null;
				}
				lineRenderer = this.gameObject.AddComponent<LineRenderer>();	
			break;
			case LineRenderType.Tube:
				if (lineRenderer != null)
				{
					Destroy (lineRenderer);
					lineRenderer = null;
				}
				tubeRenderer = this.gameObject.AddComponent<TubeRenderer>();
				break;
			}
		}
	}

	public void SetWidth(float start, float end)
	{
		switch (selectedRenderType) 
		{
			case LineRenderType.Tube:
				tubeRenderer.SetRadius(start, end);
				break;
			default:
				lineRenderer.SetWidth(start, end);
				break;
		}
	}

	public void SetColors(Color start, Color end)
	{
		switch (selectedRenderType) 
		{
		case LineRenderType.Tube:
			tubeRenderer.SetColors(start, end);
			break;
		default:
			lineRenderer.SetColors(start, end);
			break;
		}
	}

	public void ScaleAlpha(float a, Color start, Color end)
	{
		switch (selectedRenderType) 
		{
			case LineRenderType.Tube:
				tubeRenderer.ScaleAlpha(a);
				break;
			default:
				start.a *= a;
				end.a *= a;
				lineRenderer.SetColors(start, end);
				break;
		}
	}

	public void SetVertexCount(int count)
	{
		switch (selectedRenderType) 
		{
			case LineRenderType.Tube:
				tubeRenderer.SetVertexCount(count);
				break;
			default:
				lineRenderer.SetVertexCount(count);
				break;
		}
	}

	public void SetRadialSegmentCount(int count)
	{
		switch (selectedRenderType) 
		{
			case LineRenderType.Tube:
				tubeRenderer.SetRadialSegmentCount(count);
				break;
		}
	}

	public void SetPosition(int index, Vector3 position)
	{
		switch (selectedRenderType) 
		{
			case LineRenderType.Tube:
				tubeRenderer.SetPosition(index, position);
				break;
			default:
				lineRenderer.SetPosition(index, position);
				break;
		}
	}
}
