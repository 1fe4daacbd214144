using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

[AttributeUsage(AttributeTargets.Field)]
public class RequiredField : System.Attribute
{
	public RequiredField() 
	{
	}

	//Get all the Required fields that this prefab declartion has that still need to be assigned for this prefab to be valid
	public static List<FieldInfo> GetUnassignedRequiredFields(GameObject go)
	{
		var unassignedRequiredFields = new List<FieldInfo>();

		Component[] components = go.GetComponents<Component>();
		for (int i = 0; i < components.Length; ++i)
		{
			var script = components[i];
			if (script != null)
			{
				var fieldInfos = script.GetType().GetFields();
				foreach (var fieldInfo in fieldInfos)
				{
					var attribute = System.Attribute.GetCustomAttribute(fieldInfo, typeof(RequiredField));
					if (attribute != null)
					{
						//Instead of relying on normal Ref class behavior we will explicity check for invalid IDs

						//ManagedEntryRef
						if (fieldInfo.FieldType == typeof(ManagedEntryRef))
						{
							var entryRef = (ManagedEntryRef)fieldInfo.GetValue(script);

							if (entryRef == null)
							{
								unassignedRequiredFields.Add(fieldInfo);
								continue;
							}

							if (entryRef.id == 0)
							{
								unassignedRequiredFields.Add(fieldInfo);
								continue;
							}
						}
						else //Regular asset assignment
						{
							var val = fieldInfo.GetValue(script);
							if (val == null)
							{
								unassignedRequiredFields.Add(fieldInfo);
								continue;
							}
						}
					}
				}
			}
		}
		
		return unassignedRequiredFields;
	}
}
