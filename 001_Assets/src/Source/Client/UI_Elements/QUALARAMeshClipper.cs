using UnityEngine;
using System.Collections.Generic;

public class QUALARAMeshClipper
{
	// points near this distance from the clip plane will be considered 
	// "on the plane" to avoid slivers and floating point precision issues
	private const float EPSILON = 0.00001f;
	
	private ClipMesh mesh;
	
	public QUALARAMeshClipper()
	{
	}
	
	/// <summary>
	/// Clip the specified vertices, uvs and indices against the specified rect.
	/// </summary>
	/// <param name='vertices'>
	/// Array of vertices to be clipped.
	/// </param>
	/// <param name='uvs'>
	/// Array of uvs to be clipped.
	/// </param>
	/// <param name='indices'>
	/// Array of indices to be clipped.
	/// </param>
	/// <param name='leftLimit'>
	/// X left coordinate limit in mesh space.
	/// </param>
	/// <param name='topLimit'>
	/// Y top coordinate limit in mesh space.
	/// </param>
	/// <param name='rightLimit'>
	/// X right coordinate limit in mesh space.
	/// </param>
	/// <param name='bottomLimit'>
	/// Y bottom coordinate limit in mesh space.
	/// </param>
	public void Clip(ref Vector3[] vertices, ref Vector2[] uvs, ref int[] indices, float leftLimit, float topLimit, float rightLimit, float bottomLimit)
	{
		// generate custom mesh from input arrays
		mesh = new ClipMesh();
		
		for(int i = 0; i < vertices.Length; i++)
		{
			ClipVert vert = new ClipVert();
			vert.point = vertices[i];
			vert.uv = uvs[i];
			
			mesh.verts.Add(vert);
		}
		
		Dictionary<KeyValuePair<int, int>, ClipEdge> edgeDict = new Dictionary<KeyValuePair<int, int>, ClipEdge>();
		
		int numTris = indices.Length / 3;	// triangles are defined by 3 indices
		for(int i = 0; i < numTris; i++)
		{
			int i0 = indices[(i * 3) + 0];
			int i1 = indices[(i * 3) + 1];
			int i2 = indices[(i * 3) + 2];
			
			ClipVert v0 = mesh.verts[i0];
			ClipVert v1 = mesh.verts[i1];
			ClipVert v2 = mesh.verts[i2];
			
			// pairs of vert indicies that define the 3 edges of the triangle
			KeyValuePair<int, int> edgeKey0 = new KeyValuePair<int, int>(i0, i1);
			KeyValuePair<int, int> edgeKey1 = new KeyValuePair<int, int>(i1, i2);
			KeyValuePair<int, int> edgeKey2 = new KeyValuePair<int, int>(i2, i0);
			
			ClipEdge edge0;
			ClipEdge edge1;
			ClipEdge edge2;
			
			// look for first edge in dictionary..
			if(!edgeDict.TryGetValue(edgeKey0, out edge0))
			{
				// edge not found, create and add it
				edge0 = new ClipEdge();
				edge0.verts[0] = v0;
				edge0.verts[1] = v1;
				
				edgeDict.Add(edgeKey0, edge0);
				edgeDict.Add(new KeyValuePair<int, int>(i1, i0), edge0);
				mesh.edges.Add(edge0);
			}
			
			// look for second edge in dictionary..
			if(!edgeDict.TryGetValue(edgeKey1, out edge1))
			{
				// edge not found, create and add it
				edge1 = new ClipEdge();
				edge1.verts[0] = v1;
				edge1.verts[1] = v2;
				
				edgeDict.Add(edgeKey1, edge1);
				edgeDict.Add(new KeyValuePair<int, int>(i2, i1), edge1);
				mesh.edges.Add(edge1);
			}
			
			// look for third edge in dictionary..
			if(!edgeDict.TryGetValue(edgeKey2, out edge2))
			{
				// edge not found, create and add it
				edge2 = new ClipEdge();
				edge2.verts[0] = v2;
				edge2.verts[1] = v0;
				
				edgeDict.Add(edgeKey2, edge2);
				edgeDict.Add(new KeyValuePair<int, int>(i0, i2), edge2);
				mesh.edges.Add(edge2);
			}
			
			// create face now that we have the three edges
			ClipFace face = new ClipFace();
			face.edges.Add(edge0);
			face.edges.Add(edge1);
			face.edges.Add(edge2);
			
			// update edge reference to face
			edge0.faces.Add(face);
			edge1.faces.Add(face);
			edge2.faces.Add(face);
			
			face.normal = GetNormal(new List<ClipVert>{v0, v1, v2, v0});
			
			mesh.faces.Add(face);
		}
		
		Plane[] clipPlanes = new Plane[4];
		clipPlanes[0] = new Plane(new Vector3(1,0,0), leftLimit);
		clipPlanes[1] = new Plane(new Vector3(-1,0,0), -rightLimit);
		clipPlanes[2] = new Plane(new Vector3(0,1,0), bottomLimit);
		clipPlanes[3] = new Plane(new Vector3(0,-1,0), -topLimit);
		
		
		// loop through and clip by all 4 planes
		for(int i = 0; i < clipPlanes.Length; i++)
		{
			ClipByPlane(clipPlanes[i]);
		}
		
		// generate vertices, uvs, and indices and fill in out params
		List<Vector3> outVertices;
		List<Vector2> outUVs;
		List<int> outIndices;
		ConvertToMesh(out outVertices, out outUVs, out outIndices);
		
		vertices = outVertices.ToArray();
		uvs = outUVs.ToArray();
		indices = outIndices.ToArray();
	}
	
	
	/// <summary>
	/// Clip the current mesh by the specified plane.
	/// </summary>
	/// <returns>0 = mesh clipped, 1 = mesh visible/no intersection, -1 = mesh not visible/no intersection</returns>
	/// <param name='plane'>
	/// Plane.
	/// </param>
	private int ClipByPlane(Plane plane)
	{
		int result = ProcessVertices(plane);
		
		// if we are not intersecting, return the result
		if(result == 1)
			return 1;
		if(result == -1)
			return -1;
		
		ProcessEdges();
		ProcessFaces();
		return 0;
	}
	
	
	/// <summary>
	/// Processes the vertices of the mesh against the specified clipping plane.
	/// </summary>
	/// <returns>
	/// 0 = mesh clipped, 1 = mesh visible/no intersection, -1 = mesh not visible/no intersection
	/// </returns>
	/// <param name='plane'>
	/// Plane.
	/// </param>
	private int ProcessVertices(Plane plane)
	{
		int verticesOnOutside = 0;
		int verticesOnInside = 0;
		
		for(int i = 0; i < mesh.verts.Count; i++)
		{
			// ignore already clipped verts
			if(mesh.verts[i].visible == false)
				continue;
			
			// positive distance if vert is on the kept side of the clipping plane
			mesh.verts[i].distance = Vector3.Dot(plane.normal, mesh.verts[i].point) - plane.distance;
			
			// check the distance value
			if(mesh.verts[i].distance >= EPSILON)
			{
				verticesOnOutside++;
			}
			else if(mesh.verts[i].distance <= -EPSILON)
			{
				verticesOnInside++;
				mesh.verts[i].visible = false;
			}
			else
			{
				// zero out the floating point error
				mesh.verts[i].distance = 0f;
			}
		}
		
		// if no vertices were clipped, the mesh is visible
		if(verticesOnInside == 0)
		{
			return 1;
		}
		
		// if no vertices remain on the kept side, the mesh is not visible
		if(verticesOnOutside == 0)
		{
			return -1;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Processes the edges of the mesh against the specified clipping plane.
	/// </summary>
	private void ProcessEdges()
	{
		for(int i = 0; i < mesh.edges.Count; i++)
		{
			// ignore already clipped edges
			if(mesh.edges[i].visible == false)
				continue;
			
			// check the distance value of both edge verts
			float distanceA = mesh.edges[i].verts[0].distance;
			float distanceB = mesh.edges[i].verts[1].distance;
			
			// if both verts are on the clipped side, hide the edge and hide all faces attached to the edge
			// remove the edge that is being clipped from any faces it is connected to
			if(distanceA <= 0 && distanceB <= 0)
			{
				for(int j = 0; j < mesh.edges[i].faces.Count; j++)
				{
					mesh.edges[i].faces[j].edges.Remove(mesh.edges[i]);
					if(mesh.edges[i].faces[j].edges.Count == 0)
					{
						mesh.edges[i].faces[j].visible = false;
					}
				}
				mesh.edges[i].visible = false;
			}
			else
			{
				// if both verts are on the kept side, no changes
				if(distanceA >= 0 && distanceB >= 0)
					continue;
				
				// we are here if one vertex is positive (kept) and one is negative (clipped)
				
				// clip edge to plane
				// equation of a line segment: x(t)=(1-t)L1 + tL2
				
				float tClipped = distanceA/(distanceA-distanceB);
				Vector3 clippedPoint = (1-tClipped)*mesh.edges[i].verts[0].point + (tClipped)*mesh.edges[i].verts[1].point;
				Vector2 clippedUV = (1-tClipped)*mesh.edges[i].verts[0].uv + (tClipped)*mesh.edges[i].verts[1].uv;
				
				ClipVert clippedVert = new ClipVert();
				clippedVert.point = clippedPoint;
				clippedVert.uv = clippedUV;
				
				mesh.verts.Add(clippedVert);
				
				// replace the vertex that was clipped away
				if(distanceA > 0)
				{
					mesh.edges[i].verts[1] = clippedVert;
				}
				else
				{
					mesh.edges[i].verts[0] = clippedVert;
				}
			}
		}
	}
	
	/// <summary>
	/// Processes the faces of the mesh against the specified clipping plane.
	/// </summary>
	private void ProcessFaces()
	{
		for(int i = 0; i < mesh.faces.Count; i++)
		{
			// reset occurs count on verts of visible faces
			if(mesh.faces[i].visible)
			{
				for(int j = 0; j < mesh.faces[i].edges.Count; j++)
				{
					mesh.faces[i].edges[j].verts[0].occurs = 0;
					mesh.faces[i].edges[j].verts[1].occurs = 0;
				}
			}
			
			ClipVert start;
			ClipVert end;
			
			// if we have an open polyline, add an edge between the open points
			if(GetOpenPolyline(mesh.faces[i], out start, out end))
			{
				ClipEdge generatedEdge = new ClipEdge();
				generatedEdge.verts[0] = start;
				generatedEdge.verts[1] = end;
				generatedEdge.faces.Add(mesh.faces[i]);
				
				mesh.faces[i].edges.Add(generatedEdge);
				mesh.edges.Add(generatedEdge);
			}
		}
	}
	
	/// <summary>
	/// Converts clipped mesh into vertices, uvs, and indices.
	/// </summary>
	/// <param name='vertices'>
	/// Vertices output list.
	/// </param>
	/// <param name='uvs'>
	/// UVs output list.
	/// </param>
	/// <param name='indices'>
	/// Indices output list.
	/// </param>
	private void ConvertToMesh(out List<Vector3> vertices, out List<Vector2> uvs, out List<int> indices)
	{
		vertices = new List<Vector3>();
		uvs = new List<Vector2>();
		Dictionary<ClipVert, int> vertToIndex = new Dictionary<ClipVert, int>();	// used only for fast lookup
		
		for(int i = 0; i < mesh.verts.Count; i++)
		{
			// only interested in visible verts
			if(mesh.verts[i].visible)
			{
				vertToIndex.Add(mesh.verts[i], vertices.Count);
				vertices.Add(mesh.verts[i].point);
				uvs.Add(mesh.verts[i].uv);
			}
		}
		
		List<List<ClipVert>> orderedFaces = GetOrderedFaces();
		List<List<int>> polygonIndices = new List<List<int>>();
		for(int i = 0; i < orderedFaces.Count; i++)
		{
			List<int> indexedPoly = new List<int>();
			bool breakEarly = false;
			for(int j = 0; j < orderedFaces[i].Count; j++)
			{
				int returnedIndex = -1;
				if(vertToIndex.TryGetValue(orderedFaces[i][j], out returnedIndex))
				{
					indexedPoly.Add(returnedIndex);
				}
				else
				{
					breakEarly = true;
					break;
				}
			}
			
			if(!breakEarly)
			{
				polygonIndices.Add(indexedPoly);
			}
		}
		
		indices = Triangulate(polygonIndices);
	}
	
	/// <summary>
	/// Gets the faces with vertices in their proper order.
	/// </summary>
	/// <returns>
	/// Faces contain sorted vertices in clockwise order.
	/// </returns>
	private List<List<ClipVert>> GetOrderedFaces()
	{
		List<List<ClipVert>> orderedFaces = new List<List<ClipVert>>();
		for(int i = 0; i < mesh.faces.Count; i++)
		{
			if(mesh.faces[i].visible)
			{
				List<ClipVert> orderedVertices = GetOrderedVertices(mesh.faces[i]);
				List<ClipVert> finalVertices = new List<ClipVert>();
				
				// if we get a positive dot product, the polygon defined by the sorted vertices is no clockwise, fix it
				// NOTE: in Unity's coordinate system, we are on the positive z-axis, so a normal that is pointing at
				// us is negative, therefore our normal will we negative and we should get a positive dot product
				if(Vector3.Dot(mesh.faces[i].normal, GetNormal(orderedVertices)) < 0)
				{
					for(int j = orderedVertices.Count-2; j >= 0; j--)
					{
						finalVertices.Add(orderedVertices[j]);
					}
				}
				else
				{
					for(int j = 0; j <= orderedVertices.Count-2; j++)
					{
						finalVertices.Add(orderedVertices[j]);
					}
				}
					 
				orderedFaces.Add(finalVertices);
			}
		}
		return orderedFaces;
	}
	
	/// <summary>
	/// Gets the ordered vertices from a face.
	/// </summary>
	/// <returns>
	/// The ordered vertices.
	/// </returns>
	/// <param name='face'>
	/// The face that the vertices will come from.
	/// </param>
	private List<ClipVert> GetOrderedVertices(ClipFace face)
	{
		// sort the edges of the face, put each connected edge next to each other without changing the overall order
		// we need this so we can save verts as a polygon in order - clock wise
		
		List<ClipEdge> sortedEdges = new List<ClipEdge>();
		sortedEdges.AddRange(face.edges);
		
		int compareIndex = 0;
		int searchStartIndex = 1;
		int searchEndIndex = 1;
		while(searchStartIndex < sortedEdges.Count-1)
		{
			ClipVert vert = sortedEdges[compareIndex].verts[searchEndIndex];
			for(int i = searchStartIndex; i < sortedEdges.Count; i++)
			{
				if(sortedEdges[i].verts[0] == vert)
				{
					ClipEdge temp = sortedEdges[searchStartIndex];
					sortedEdges[searchStartIndex] = sortedEdges[i];
					sortedEdges[i] = temp;
					searchEndIndex = 1;
					break;
				}
				else if(sortedEdges[i].verts[1] == vert)
				{
					ClipEdge temp = sortedEdges[searchStartIndex];
					sortedEdges[searchStartIndex] = sortedEdges[i];
					sortedEdges[i] = temp;
					searchEndIndex = 0;
					break;
				}
			}
			
			// re-set compareIndex
			compareIndex = searchStartIndex;
			searchStartIndex++;
		}
		
		// sortedEdges is now ordered vert0 -> vert1 -> vert0 -> vert1..
		List<ClipVert> sortedVertices = new List<ClipVert>();
		
		// fill sortedVerts with first edge
		sortedVertices.Add(sortedEdges[0].verts[0]);
		sortedVertices.Add(sortedEdges[0].verts[1]);
		for(int i = 1; i < sortedEdges.Count; i++)
		{
			if(sortedEdges[i].verts[0] == sortedVertices[i])
			{
				sortedVertices.Add(sortedEdges[i].verts[1]);
			}
			else
			{
				sortedVertices.Add(sortedEdges[i].verts[0]);
			}
		}
		
		return sortedVertices;
	}
	
	/// <summary>
	/// Gets a normal from sorted vertices.
	/// </summary>
	/// <returns>
	/// The normal from sorted vertices.
	/// </returns>
	/// <param name='sortedVertices'>
	/// Sorted vertices - make sure to fully close shape by making first vert and last vert identical.
	/// </param>
	private Vector3 GetNormal(List<ClipVert> sortedVertices)
	{
		// get the average of the cross product of the points of the polygon, 
		// we now have a normal that is pointing toward us if we have a clockwise wound polygon
		
		Vector3 normal = new Vector3();
		for(int j = 0; j <= sortedVertices.Count-2; j++)
		{
			normal += Vector3.Cross(sortedVertices[j].point, sortedVertices[j+1].point);
		}
		normal.Normalize();	// normalize it
		
		return normal;
	}
	
	/// <summary>
	/// Checks if face defines an open polyline, and gives the start and end points.
	/// </summary>
	/// <returns>
	/// true if we have an open polyline, false otherwise.
	/// </returns>
	/// <param name='face'>
	/// Face that might have an open polyline.
	/// </param>
	/// <param name='start'>
	/// Start vert.
	/// </param>
	/// <param name='end'>
	/// End vert.
	/// </param>
	private bool GetOpenPolyline(ClipFace face, out ClipVert start, out ClipVert end)
	{
		for(int i = 0; i < face.edges.Count; i++)
		{
			// update occurs count on verts that are visible
			if(face.edges[i].visible)
			{
				face.edges[i].verts[0].occurs++;
				face.edges[i].verts[1].occurs++;
			}
		}
		
		start = null;
		end = null;
		for(int i = 0; i < face.edges.Count; i++)
		{
			ClipVert vert0 = face.edges[i].verts[0];
			ClipVert vert1 = face.edges[i].verts[1];
			
			// start vert is the first visible vertex that has only one occurrance
			if(vert0.occurs == 1)
			{
				if(start == null)
					start = vert0;
				else if(end == null)
					end = vert0;
			}
			if(vert1.occurs == 1)
			{
				if(start == null)
					start = vert1;
				else if(end == null)
					end = vert1;
			}
		}
		
		return (start != null);
	}
	
	/// <summary>
	/// Triangulate the specified polygons, specified once per size 3+ 2D shape.
	/// </summary>
	/// <param name='polygonIndices'>
	/// List that contains a list of indices defining polygons.
	/// </param>
	private List<int> Triangulate(List<List<int>> polygonIndices)
	{
		// *NOTE* this assume convex surface, concave surfaces will be cut through.
		List<int> indices = new List<int>();
		
		for(int i = 0; i < polygonIndices.Count; i++)
		{
			for(int j = 0; j < polygonIndices[i].Count-2; j++)
			{
				indices.Add(polygonIndices[i][0]);
				indices.Add(polygonIndices[i][j+1]);
				indices.Add(polygonIndices[i][j+2]);
			}
		}
		
		return indices;
	}
	
	#region InsideClasses
	// classes to represent triangle meshes used internally
	
	// point used to define a mesh triangle
	private class ClipVert
	{
		public Vector3 point;
		public Vector2 uv;
		public float distance;
		public int occurs = 0;
		
		// initial value of true, we can then clip away visible verts
		public bool visible = true;
	}
	
	// line used to define a mesh triangle, will be associated with two faces
	private class ClipEdge
	{
		// start and end verts
		public ClipVert[] verts = new ClipVert[2];
		public List<ClipFace> faces = new List<ClipFace>();
		
		// initial value of true, we can then clip away visible edges
		public bool visible = true;
	}
	
	// triangle mesh face
	private class ClipFace
	{
		public Vector3 normal;
		public List<ClipEdge> edges = new List<ClipEdge>();
		
		// initial value of true, we can then clip away visible faces
		public bool visible = true;
	}
	
	// mesh defined by verts, edges, and faces
	private class ClipMesh
	{
		public List<ClipVert> verts = new List<ClipVert>();
		public List<ClipEdge> edges = new List<ClipEdge>();
		public List<ClipFace> faces = new List<ClipFace>();
	}
	
	#endregion
}
