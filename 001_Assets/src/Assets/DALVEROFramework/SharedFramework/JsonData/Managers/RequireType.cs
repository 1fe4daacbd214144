using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

[UseDALVEROPropertyDrawer ("RequireTypeDrawer")]
public class RequireType : PropertyAttribute 
{
	public Type type;

	public RequireType(Type t)
	{
		type = t;
	}
	//Get all the RequireType attributes on this field, there should only be one in most cases
	public static List<Type> GetRequiredTypes(FieldInfo field)
	{
		List<Type> mTypes = new List<Type>();

		var attributes = System.Attribute.GetCustomAttributes (field, true);
		for (int i = 0; i < attributes.Length; ++i) {
			if (attributes[i] is RequireType) {
				var requireType = (RequireType)(attributes[i]);
				mTypes.Add(requireType.type);
			}
		}

		return mTypes;
	}
}
